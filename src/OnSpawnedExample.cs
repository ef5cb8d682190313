using UnityEngine;
using PathologicalGames;

/// <summary>
/// This example best works with the particle example. 
/// To test it, add it to the particles in the particle pool. 
/// It will happen automatically after the first spawn.
/// </summary>
public class OnSpawnedExample : MonoBehaviour
{
	/// <summary>
	/// Runs on every spawn, not just creation, so per-spawn resets go here.
	/// </summary>
	void OnSpawned( SpawnPool pool )
	{
		Debug.Log(
			string.Format(
				"OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.",
				name,
				pool.poolName
			)
		);
	}
	
	/// <summary>
	/// Runs when the pool takes this instance back.
	/// </summary>
	void OnDespawned( SpawnPool pool )
	{
		Debug.Log(
			string.Format(
				"OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.",
				name,
				pool.poolName
			)
		);
	}
}
