/*
 * Pulls the car into a parking spot after it enters the trigger. OnTriggerEnter2D records the gap
 * to the spot and the car's speed and calls CarInPark. Each frame, Update then either sets the
 * car's velocity from the remaining gap (forceCarFlag) or slides its position toward the spot.
 * OnTriggerExit2D clears isCarin and calls CarExitParkFaraway. Only car-layer colliders that are
 * neither bullet items nor circle colliders count.
 */
using System;
using UnityEngine;

public class ParkStage : MonoBehaviour
{
	public bool isCarin;

	private Vector3 targetPosition = Vector3.zero;

	private BoxCollider2D _triggerCollider;
	[ReadOnly]
	[SerializeField]
	private bool _forceCarFlag;
	private float parkInDistanceOffset;
	private float parkInSpeed;
	private float nowOffset;
	private float minSpeed = 4f;

	/// <summary>
	/// Fetched on first use and cached.
	/// </summary>
	public BoxCollider2D triggerCollider
	{
		get
		{
			if (this._triggerCollider == null) {
				this._triggerCollider = base.gameObject.GetComponent<BoxCollider2D>();
			}
			return this._triggerCollider;
		}
    }

	public bool forceCarFlag
	{
		get
		{
			return this._forceCarFlag;
		}
		set
		{
			this._forceCarFlag = value;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		Car car = CheckCarPosition();
		if (car != null) {
            Vector3 carposition = car.transform.position;
            // Positive while the spot is still ahead of the car.
            nowOffset = base.transform.position.x - carposition.x;

            if (forceCarFlag) {
				// The car has reached or passed the spot, so it is handed to ForceCar.
				if (nowOffset <= 0) {
					InGame.single.ForceCar();
				}
				else {
					// Speed follows the share of the entry gap still left, with minSpeed as the
					// floor. Example: entry gap 10, entry speed 20 and 5 units left give Lerp 10,
					// so the speed is 10.
					car.rigid.velocity = new Vector2(Mathf.Max(this.minSpeed, Mathf.Lerp(0, parkInSpeed,nowOffset/parkInDistanceOffset)), car.rigid.velocity.y);
				}
				return;
			}
			// Motor input is cleared while the car is placed.
			if (car.carMotoDir != 0) {
				car.carMotoDir = 0;
			}
            // The step is proportional to the remaining gap, so the car slows as it nears the
            // spot.
            car.transform.position = Vector3.MoveTowards(carposition, new Vector3(base.transform.position.x, carposition.y, carposition.z),Mathf.Abs(nowOffset) * Time.deltaTime);

        }
	}

	public Car CheckCarPosition()
	{
		// No car is returned before it has entered or while the game state is Run.
		if (!this.isCarin || InGame.single == null || InGame.single.gamestate == InGame.GameState.Run) {
			return null;
		}
		if (InGame.single.gameCamera.cameraState != GameCamera.CameraState.GarageStatic) {
			return InGame.single.car;
		}
		return null;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (this.isCarin) {
			return;
		}
		if (this.CheckTriggerItemCondition(other) && 
                InGame.single != null) {
                
                if((!this.isCarin || InGame.single.gameCamera.cameraState !=
                GameCamera.CameraState.GarageStatic)) {
                    InGame.single.CarInPark(3f);
                    this.isCarin = true;

                    this.parkInDistanceOffset = base.transform.position.x - InGame.single.car.transform.position.x ;
                    // Clamped so that a car already past the spot gives a zero gap.
                    if (parkInDistanceOffset < 0) {
                        parkInDistanceOffset = 0;
                    }
                this.parkInSpeed = InGame.single.car.realSpeed.x;
               }
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (!this.isCarin) {
			return;
		}
		if (CheckTriggerItemCondition(other)) {
			this.isCarin = false;
			if (InGame.single != null) {
				InGame.single.CarExitParkFaraway();
			}
		}
	}

	private bool CheckTriggerItemCondition(Collider2D other)
	{
		// Circle colliders are excluded, so only the car's other colliders start or end parking.
		return Car.isCarLayer(other) && !Car.isBulletItem(other) && !(other is CircleCollider2D);
	}
}
