/*
 * Emergency boost pet that follows the car until CheckEmergencyBoost reports danger. It then flies
 * to carFixPoint on the car, parents itself there, fires the speedUp animation and starts a free
 * big boost lasting speedUpTime. When that boost time runs out, it releases its body parts as free
 * physics pieces and destroys itself. Update does nothing until CanUse fires canUseDelay seconds
 * after Start, and also during game over or in the garage.
 */
using UnityEngine;

public class Pet3 : MonoBehaviour
{
	public static Pet3 emergencyBoostPet;

	public Car target;

	public Vector3 positionOffset;

	public Vector3 carFixPoint;

	public BloodShowOut bloodshow;

	public GameObject attacTarget;

	public bool isdanger;

	public bool speedUp;

	public Animator animator;

	public GameObject[] bodylist;

	[SerializeField]
	private bool canuse;

	public int speedUpTime = 5;

	public float canUseDelay = 0.01f;

	public float dangerMoveSpeed = 20f;

	private void Start()
	{
		emergencyBoostPet = this;
		target = InGame.single.car;
		Invoke("CanUse", canUseDelay);
	}

	private void CanUse()
	{
		this.canuse = true;
	}

	private void Update()
	{
		if (!this.canuse)
			return;
		if (this.target == null)
			this.target = InGame.single.car;
        if (InGame.single.gamestate == InGame.GameState.GameOver || InGame.single.gamestate == InGame.GameState.InGarage) {
            return;
        }


		// Danger stays set; it is cleared only if the car enters a boost effect before the pet
		// attaches.
		if (!this.isdanger && CheckEmergencyBoost()) {
			this.isdanger = true;
		}
		if (this.speedUp) {
			// Waits until the free boost started when the pet attached has run out.
			if (InGame.single.car.nowFreeBigBoostTime <= 0f) {
				for (int i = 0; i < this.bodylist.Length; i++) {
					this.bodylist[i].SetActive(true);
					// Each piece gets the car's x speed minus one and a negative random spin.
					this.bodylist[i].GetComponent<Rigidbody2D>().velocity = new Vector2(this.target.rigid.velocity.x - 1f, 0f);
					this.bodylist[i].GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-500, -600);
					// Moved under the pet's parent, which is the car once attached, so the pieces
					// outlive the Destroy below.
					this.bodylist[i].transform.parent = base.transform.parent;
				}
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		else if (!this.isdanger) {
			if (Vector3.Distance(base.transform.position, this.target.transform.position + this.positionOffset) < 4f) {
				base.transform.position = Vector3.Lerp(base.transform.position, this.target.transform.position + this.positionOffset, 10f * Time.deltaTime);
			}
			else {
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + this.positionOffset, (this.target.rigid.velocity.x + 5f) * Time.deltaTime);
			}
		}
		else {
			// A boost effect already running cancels the pet's rescue run.
			if (InGame.single.car.inBoostEffect) {
				this.isdanger = false;
			}
			if (this.isdanger && Vector3.Distance(base.transform.position, this.target.transform.position + this.carFixPoint) > 0.5f) {
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + this.carFixPoint, (this.target.rigid.velocity.x + this.dangerMoveSpeed) * Time.deltaTime);
				// Checked again after the move, so the pet attaches in the same frame it comes
				// within 0.5 units.
				if (Vector3.Distance(base.transform.position, this.target.transform.position + this.carFixPoint) < 0.5f) {
					this.speedUp = true;
					base.transform.parent = this.target.transform;
					base.transform.localEulerAngles = Vector3.zero;
					this.animator.SetTrigger("speedUp");
					InGame.single.StartFreeBigBoost(this.speedUpTime);
				}
			}
		}
	}

	public static bool CheckEmergencyBoost()
	{
		// True only while running, with the worm in its emergency state and no free emergency uses
		// left.
		return InGame.single.gamestate == InGame.GameState.Run && InGame.single.worm.InEmergencyState() && InGame.single.worm.GetFreeEmergencyCount() <= 0;
	}


    void OnCollisionEnter2D(Collision2D coll)
    {
    }
}
