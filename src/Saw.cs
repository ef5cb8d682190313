using UnityEngine;

/// <summary>
/// A saw fixed to a car. subPercent replaces the car's slow-down scale while mounted; the saw
/// stays on its target point unless it is being placed in customization.
/// </summary>
public class Saw : MonoBehaviour
{
	public float subPercent = 1;
	public bool inCustom;
	public Transform target;

	void LateUpdate()
	{
		if (target != null && !inCustom)
		{
			transform.position = target.position;
		}
	}
}
