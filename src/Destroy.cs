using UnityEngine;

public class Destroy : MonoBehaviour {
	
	public float lifetime = 2f;
	
	// Use this for initialization
	void Awake () {
		// Scheduled once in Awake, so changing lifetime afterwards has no effect.
		Destroy(gameObject, lifetime);
	}
}
