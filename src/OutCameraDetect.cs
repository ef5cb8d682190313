/*
 * Once the game camera is more than 50 units to the right of this object, destroys or deactivates
 * it, and can also despawn it through the named pool.
 */
using PathologicalGames;
using UnityEngine;

public class OutCameraDetect : MonoBehaviour
{
	private Transform gameCamera;

	public bool isDestory;

	public bool isDespawn;

	public string poolName = "Pool";

	private float maxDistance = 50f;

	private void Start()
	{
		this.gameCamera = InGame.single.gameCamera.transform;
	}

	private void FixedUpdate()
	{
		if (this.gameCamera.position.x - base.transform.position.x > this.maxDistance)
		{
			if (this.isDestory)
			{
				Object.Destroy(base.gameObject);
			}
			else
			{
				base.gameObject.SetActive(false);
			}
			// Checked separately from isDestory, so despawning follows either destroying or
			// deactivating.
			if (this.isDespawn)
			{
				PoolManager.Pools[this.poolName].Despawn(base.transform);
			}
		}
	}
}
