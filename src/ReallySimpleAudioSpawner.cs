/*
 * Uses the SpawnPool on this object to spawn the audio prefab at this transform every
 * spawnInterval seconds, each with a random pitch from 0.7 to 1.4.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;


public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public float spawnInterval = 2f;
	
	public AudioSource prefab;
	
	private SpawnPool pool;
	
	void Start()
	{
		pool = GetComponent<SpawnPool>();
		StartCoroutine( Spawner() );
	}
	
	IEnumerator Spawner()
	{
		while (true)
		{
			pool.Spawn(prefab, transform.position, transform.rotation).pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}

}
