using UnityEngine;

/// <summary>
/// Follows the car while in Follow; stands still in GarageStatic.
/// </summary>
public class GameCamera : MonoBehaviour
{
	public enum CameraState
	{
		Follow,
		GarageStatic
	}

	public CameraState cameraState = CameraState.Follow;
	public Vector3 followOffset = new Vector3(5, 0, -10);

	void LateUpdate()
	{
		if (cameraState == CameraState.Follow && InGame.single != null && InGame.single.car != null)
		{
			transform.position = InGame.single.car.transform.position + followOffset;
		}
	}
}
