using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the zombies of the level.
/// </summary>
public class SceneCtrl : MonoBehaviour
{
	public List<GameObject> zombies = new List<GameObject>();

	/// <summary>
	/// The active zombie nearest ahead of the car (by x), or null.
	/// </summary>
	public GameObject GetNearestzombieWithCar()
	{
		float carX = InGame.single.car.transform.position.x;
		GameObject nearest = null;
		float nearestOffset = float.MaxValue;
		for (int i = 0; i < zombies.Count; i++)
		{
			if (zombies[i] == null || !zombies[i].activeInHierarchy)
			{
				continue;
			}
			float offset = zombies[i].transform.position.x - carX;
			if (offset > 0 && offset < nearestOffset)
			{
				nearestOffset = offset;
				nearest = zombies[i];
			}
		}
		return nearest;
	}
}
