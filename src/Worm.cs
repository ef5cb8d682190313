using UnityEngine;

/// <summary>
/// The worm chasing the car. It is an emergency when it is within emergencyDistance behind the car
/// (or already past it).
/// </summary>
public class Worm : MonoBehaviour
{
	public float emergencyDistance = 10;
	[Header("Free emergency rescues left:")]
	public int freeEmergencyCount;

	public bool InEmergencyState()
	{
		return InGame.single.car.transform.position.x - transform.position.x < emergencyDistance;
	}

	public int GetFreeEmergencyCount()
	{
		return freeEmergencyCount;
	}
}
