/*
 * Spawns the prefab at this transform from the pool named poolName every spawnInterval seconds,
 * starting at once. The pool is looked up by name on each spawn.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public float spawnInterval = 1f;
	
	public string poolName;
	public ParticleSystem prefab;
	
	
	void Start ()
	{
		StartCoroutine( ParticleSpawner() );
	}
	
	IEnumerator ParticleSpawner()
	{
		while (true)
		{
			PoolManager.Pools[ poolName ].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
	
}
