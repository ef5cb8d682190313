using UnityEngine;

/// <summary>
/// The aerial a Car creates on its aerial point.
/// </summary>
public class CarAerial : MonoBehaviour
{
	public void Init()
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		Toggle(true);
	}

	public void Toggle(bool flag)
	{
		gameObject.SetActive(flag);
	}
}
