/*
 * Collector pet run by a three-step state machine. Step 0 follows the car, step 1 chases the
 * flying item passed to Attack and hits it when close, and step 2 moves to that item, then returns
 * to step 0. Setting step also plays the animator clip at that index in stateClipName. The most
 * recently started instance is exposed as collectorPet. The steps are checked in order within one
 * Update, so a change can run the next step in the same frame.
 */
using System;
using UnityEngine;

public class Pet2 : MonoBehaviour
{
	public static Pet2 collectorPet;

	public Car target;

	public Vector3 positionOffset;

	public FlyItem attacTarget;

	public Item item;

	public float additionSpeed = 5f;

	public float range = 15f;

	public float startPosition = 5f;

	[SerializeField]
	private int _step;

	public string[] stateClipName;

	private Animator _Animator;

	/// <summary>
	/// The setter plays the matching clip, so assign step rather than _step to keep animation and
	/// state in sync.
	/// </summary>
	public int step
	{
		get
		{
			return this._step;
		}
		set
		{
			this._step = value;
			SetState(value);
		}
	}

	private Animator petAniamtor
	{
		get
		{
			if (this._Animator == null) {
				this._Animator = base.gameObject.GetComponent<Animator>();
			}
			return this._Animator;
		}
	}

	public void SetState(int index)
	{
		// The index is clamped to the array: with three clips, step 5 plays the third.
		this.petAniamtor.Play(this.stateClipName[Mathf.Clamp(index, 0, this.stateClipName.Length - 1)]);
	}

	private void Start()
	{
		this.target = InGame.single.car;
		// The self-assignment runs the setter so the serialized starting step plays its clip.
		this.step = this.step;
		Pet2.collectorPet = this;
	}

	public void Attack(FlyItem itemtarget)
	{
		this.attacTarget = itemtarget;
		// The item is kept separately so step 2 can still reach it after attacTarget is cleared.
		this.item = attacTarget.item;
		Main.Sington().Play2DSound("pet", 1f, 1.3f, 0f, 0f);
		step = 1;
	}

	private void Update()
	{
		if (null == this.target) {
			this.target = InGame.single.car;
		}
		if (null != this.target && !this.target.InShow()) {
			return;
		}
		if (step == 0) {
			FollowPlayer();
		}
		if (step == 1) {
			if (attacTarget != null) {
				// Chases only while the item is more than startPosition ahead of the car;
				// otherwise it stays with the car.
				if (attacTarget.transform.position.x > this.target.transform.position.x + startPosition) {
					base.transform.position = Vector3.MoveTowards(
                        base.transform.position, 
                        attacTarget.transform.position, 
                        (this.target.rigid.velocity.x +
                        additionSpeed) * Time.deltaTime);
                    
					// Gives up once the item is more than range ahead; with the defaults 5 and 15,
					// only items 5 to 15 units ahead are chased. The rest of this block still runs
					// this frame, so a hit can still register.
					if (attacTarget.transform.position.x > this.target.transform.position.x + range) {
						step = 0;
					}
					if (Vector3.Distance(base.transform.position, attacTarget.transform.position) < attacTarget.bulletHitRange) {
						attacTarget.OnHit();
					}
				}
				else {
					FollowPlayer();
				}
				// Once the item is hit, the pet switches to collecting it; a missing target also
				// goes straight to step 2.
				if (attacTarget.ishit) {
					attacTarget = null;
					step = 2;
				}
			}
			else {
				step = 2;
			}
		}
		if (step == 2) {
			if (item != null) {
				// Collecting uses only half the extra speed.
				base.transform.position = Vector3.MoveTowards(base.transform.position, item.transform.position, (this.target.rigid.velocity.x + this.additionSpeed / 2f) * Time.deltaTime);
			}
			else {
				step = 0;
			}
		}
	}

	private void FollowPlayer()
	{
		if (Vector3.Distance(base.transform.position, this.target.transform.position + this.positionOffset) < 4f) {
			base.transform.position = Vector3.Lerp(base.transform.position, this.target.transform.position + this.positionOffset, 10f * Time.deltaTime);
		}
		else {
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + this.positionOffset, (this.target.rigid.velocity.x + 5f) * Time.deltaTime);
		}
	}
}
