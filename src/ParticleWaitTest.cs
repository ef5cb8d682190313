/*
 * Loops forever spawning the prefab from a named pool at the prefab's own position and rotation.
 * It waits for each emitter to finish, then spawns a second that is despawned after two seconds,
 * then a third.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour
{
	public float spawnInterval = 0.25f;
	
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	
	
	IEnumerator Start()
	{
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];
		ParticleSystem prefab = particleSystemPrefab;
		Vector3 prefabPos = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;
		
		while( true )
		{
			yield return new WaitForSeconds( spawnInterval );
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// IsAlive(true) also checks child systems, and it is polled every 3 seconds, so the
			// wait can run up to 3 seconds past the end.
			while( emitter.IsAlive(true) )
			{
				yield return new WaitForSeconds(3f);
			}
			// 开始生成粒子2
			ParticleSystem emitter2 = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// 2s后销毁
			particlesPool.Despawn(emitter2.transform, 2f);
			yield return new WaitForSeconds(2f); 
			// 生成粒子3
			particlesPool.Spawn(prefab, prefabPos, prefabRot);
		}
	}
	
	

}
