using UnityEngine;

/// <summary>
/// Holds one named mount point per saw under the car's saw point.
/// </summary>
public class SawPoint : MonoBehaviour
{
	public Transform GetSawPoint(string pointName, Saw saw)
	{
		Transform point = transform.Find(pointName);
		if (point == null)
		{
			// A new point is made where the saw is now, so the saw keeps its place.
			point = new GameObject(pointName).transform;
			point.SetParent(transform, false);
			point.position = saw.transform.position;
		}
		return point;
	}
}
