using UnityEngine;

/// <summary>
/// Entry point to the garage from the shop.
/// </summary>
public class GaragePort : MonoBehaviour
{
    public static GaragePort single;
    public Garage garage;

    void Awake()
    {
        single = this;
    }

    public void SetGarageLevel(int level, int stationNumber)
    {
        garage.garageLevel = level;
        garage.stationNumber = stationNumber;
    }
}
