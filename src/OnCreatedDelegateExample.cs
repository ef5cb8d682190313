/*
 * Asks PoolManager to call RunMe, which logs the pool's name, for the pool named Audio.
 */
using UnityEngine;
using PathologicalGames;

public class OnCreatedDelegateExample : MonoBehaviour
{
	void Awake()
	{

		PoolManager.Pools.AddOnCreatedDelegate(
				"Audio",
				RunMe
			);
	}
	
	public void RunMe( SpawnPool pool )
	{
		Debug.Log("Delegate ran for pool "+pool.poolName);
	}
}
