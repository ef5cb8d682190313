using System.Collections.Generic;
using UnityEngine;
using GDECarData = GameDataEditor.GDECarData;

/// <summary>
/// The garage scene's car stand. It opens with every car and the stored garage level;
/// GaragePort raises the level when a garage class is bought.
/// </summary>
public class Garage : MonoBehaviour
{
    public static Garage single;
    public List<GDECarData> cars = new List<GDECarData>();
    public int garageLevel;
    public int stationNumber;

    void Awake()
    {
        single = this;
        cars = Main.Sington().GetCarDataList(false);
        garageLevel = Main.Sington().GetUserData().initGarageLevel;
    }
}
