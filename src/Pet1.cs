/*
 * Pet that trails the car. Every timeDis seconds it picks the zombie nearest the car as its target
 * and plays a sound. Without an active target it follows the car plus positionOffset. With one, it
 * flies to a point one unit above the target until the car has passed it.
 */
using UnityEngine;

public class Pet1 : MonoBehaviour
{
	public Car target;

	public Vector3 positionOffset;

	public BloodShowOut bloodshow;

	public GameObject attacTarget;

	public float timeDis = 5f;

	private void Start()
	{
		this.target = InGame.single.car;
		// Starts at once and repeats every timeDis seconds, using the value read here.
		base.InvokeRepeating("Attack", 0f, this.timeDis);
	}

	private void Attack()
	{
		this.attacTarget = InGame.single.sceneCtrl.GetNearestzombieWithCar();
		if (this.attacTarget) {
			Main.Sington().Play2DSound("pet", 1f, 1.3f, 0f, 0f);
		}
	}

	private void Update()
	{
		if (this.target == null) {
			this.target = InGame.single.car;
		}
		// The pet stays still while the car reports it is not in show.
		if (null != this.target && !this.target.InShow()) {
			return;
		}
		if (this.attacTarget == null || !this.attacTarget.activeSelf) {
			// Within 4 units it eases in by Lerp; farther away it moves at the car's x speed plus
			// 5 so it can catch up.
			if (Vector3.Distance(base.transform.position, this.target.transform.position + this.positionOffset) < 4f) {
				base.transform.position = Vector3.Lerp(base.transform.position, this.target.transform.position + this.positionOffset, 10f * Time.deltaTime);
			}
			else {
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + this.positionOffset, (this.target.rigid.velocity.x + 5f) * Time.deltaTime);
			}
		}
		else {
			// The target is now behind the car, so it is dropped and the pet goes back to
			// following.
			if (this.attacTarget.transform.position.x < this.target.transform.position.x) {
				this.attacTarget = null;
			}
			else {
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.attacTarget.transform.position + new Vector3(0, 1, 0), (this.target.rigid.velocity.x + 5f) * Time.deltaTime);
			}
		}
	}
}
