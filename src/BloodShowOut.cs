using UnityEngine;

/// <summary>
/// A blood effect: showing it activates the object and plays its particle systems.
/// </summary>
public class BloodShowOut : MonoBehaviour
{
	public void ShowBlood()
	{
		gameObject.SetActive(true);
		ParticleSystem[] effects = GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < effects.Length; i++)
		{
			effects[i].Play();
		}
	}
}
