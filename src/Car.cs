/*
 * Runs a 2D physics car: Update samples speed, counts down boost timers that override horizontal
 * velocity, integrates the tilt angle and lifts the car when it sinks below the road, while
 * FixedUpdate applies downforce, air-rotation torque with clamping, wheel motor drive, engine
 * pitch and ground detection. Start creates the flame sprites and calls InitCar, which builds
 * Wheel components from the WheelJoint2D list, gathers underground probe points, spawns the aerial
 * and ends with LoadDate, which merges base data with upgrade-level data and pushes friction and
 * speed to the wheels. Boost timers are written by SmallBoost, BigBoost and StartFreeBigBoost and
 * consumed by BoostCtrl, and isground, set at the end of each physics step, steers the next steps.
 * Gun, saws and aerial are shown, hidden or destroyed together through ToggleAdditionItems.
 */
using DG.Tweening;
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;
public class Car : MonoBehaviour
{
	/// <summary>
	/// Backing field for rigid, filled on first access.
	/// </summary>
	private Rigidbody2D _rigid = null;
	#region car setting
	/// <summary>
	/// LoadDate fetches base data with this key and builds upgrade keys from it; SetCarId copies
	/// the object name into it.
	/// </summary>
	public string carid = "carbody1";
	[Header("车子的最大速度:")]
	public float carSpeed = 15;
	[Header("轮胎摩擦力:")]
	public float wheelFriction = 0.3f;
	[Header("旋转的扭矩力:")]
	public float rotatePower = 10;
	[Header("旋转最大速度:")]
	public float rotateMaxSpeed = 500;
	[Header("扭矩的增加速度:")]
	public float motoForceAddSpeed = 10;
	[Header("最高扭矩:")]
	public float motoMaxForce = 50;
	[Header("每次加能量的时间:")]
	public float addBoostSpeed = 0.05f;
	[Header("大加速时间:")]
	public float bigBoostTime = 1;
	[Header("小加速时间:")]
	public float smallBoostTime = 1;
	[Header("大加速度:")]
	public float bigBoostSpeed = 20;
	[Header("小加速度:")]
	public float smallBoostSpeed = 17;

	[Header("幸运值:")]
	public float luck = 30;
	/// <summary>
	/// Scales the slowdown time in SubSpeed; GetSawSubPercent returns it when no saw is attached.
	/// </summary>
	[Header("被撞减速比例:")]
	public float subSpeedScale = 1;



	[Header("Physic Config")]
	public float groundDownForce = 20f;
	/// <summary>
	/// Angular drag used only when useAdditionGroundDrag is set and the car is grounded; otherwise
	/// normalAngularDragValue.
	/// </summary>
	public float additionGroundDragValue = 10;
	public float normalAngularDragValue = 1;

	[ReadOnly]
	public float tutorialFlipAngularVelocity = 0f;

	/// <summary>
	/// 发动机音效
	/// </summary>
	public bool useMotoSound = true;
	[Header("马达声音:")]
	public string motoSound = "carmoto1";

	#endregion
	#region viriable
	/// <summary>
	/// Lazy lookup, so methods called before Start can still reach the body.
	/// </summary>
	public Rigidbody2D rigid
	{
		get
		{
			if (_rigid == null)
			{
				_rigid = GetComponent<Rigidbody2D>();
			}
			return _rigid;
		}
	}
	/// <summary>
	/// Rotation input; torque is -carRotateDir * rotatePower, so 1 and -1 spin opposite ways and 0
	/// means none.
	/// </summary>
	public int carRotateDir;
	/// <summary>
	/// Motor input read in FixedUpdate: 0 coasts, 1 drives; SubSpeed sets 0 and SubSpeedOver sets 1
	/// again.
	/// </summary>
	[SerializeField] private int _carMotoDir = 0;
	public int carMotoDir
	{
		get
		{
			return _carMotoDir;
		}
		set
		{
			_carMotoDir = value;
		}
	}
	public GameDataEditor.GDECarData cardata;
	[Header("虚假升级车速")]
	public float virtualCarSpeed;
	[Header("能量槽:")]
	public float boostBar = 0;
	[Header("重置的时间:")]
	public float resetTime = 0;
	[Header("车的旋转角度:")]
	public float carAngle = 0;
	public AudioSource moto = null; //发动机音效
	#endregion

	
	/// <summary>
	/// Longest downward hit distance from the pivot that still counts as grounded.
	/// </summary>
	public float groundDistance = 1;
	public LayerMask roadHitLayer;
	[ReadOnly]
	[SerializeField]
	private Collider2D currentGroundCollider;
	public bool isground;
	/// <summary>
	/// Distance from the pivot to the last downward road hit.
	/// </summary>
	public float heighOffset;
	public bool detectUnderground;
	/// <summary>
	/// Road slope in degrees above which a lift out of the ground grants a small boost.
	/// </summary>
	public float underGroundSmallBoostAngle = 15;
	/// <summary>
	/// Points probed by CheckUnderGround; InitCar adds the body and every wheel when
	/// detectUnderground is set.
	/// </summary>
	public List<Transform> detectUnderGroundPivots = new List<Transform>();
	/// <summary>
	/// Extra height added to the measured depth when lifting the car.
	/// </summary>
	private float underGroundAdjustUpOffset = 1;
	public bool isUnderGroundFlag = false;
	/// <summary>
	/// Seconds a probe must stay below the road before the car is lifted.
	/// </summary>
	public float underGroundMaxDuration = 0.5f;
	/// <summary>
	/// Negative depth of the first sunken probe, or 0.
	/// </summary>
	public float underGroundOffset = 0f;
	public float nowUnderGroundDuration = 0f;

	#region wheel
	public Wheel[] wheelList;
	#endregion



	#region gun
	public Gun gun;
	public Transform gunTransformParent;
	public bool destoryGunWhileCarExplo = false;
	#endregion
	#region saw
	public SawPoint sawPointTransform;
	public bool destorySawWhileCarExplo = false;
	List<Saw> sawList = new List<Saw>();
	#endregion
	#region Aerial
	public CarAerial aerialPrefab;
	public CarAerial aerial;
	public Transform aerialTransform;
	public bool destoryAerialWhileCarExplo = true;
	#endregion
	#region boost
	public float nowBigBoostTime = 0;
	public float nowSmallBoostTime = 0;
	/// <summary>
	/// Starts at -1 so the BigBoost check passes; a positive value is a free boost running, which
	/// also blocks BigBoost.
	/// </summary>
	public float nowFreeBigBoostTime = -1;
	/// <summary>
	/// Ramped toward motoMaxForce while driving and toward 0 while coasting; also sets engine
	/// pitch.
	/// </summary>
	private float nowMotoForce;
	public GameObject bigBoostEffect;
	public GameObject smallBoostEffect;
	private SpriteRenderer boostEffect;
	[SerializeField]
	[ReadOnly]
	private AudioSource boostSoundEffect = null;
	private SpriteRenderer boostEffectBig = null;
	#endregion

	private SpriteRenderer[] bodyImageList;
	private UnityEngine.MeshRenderer[] bodyImageList2;
	#region upgrade event
	/// <summary>
	/// Last step's rotate input; a change of direction zeroes angular velocity.
	/// </summary>
	private int oldRoatteDir;
	public ParticleSystem upgradeEffect;
	#endregion


	/// <summary>
	/// Child named "center" whose local position becomes the center of mass.
	/// </summary>
	private Transform comCenter;
	/// <summary>
	/// Per-frame finite difference of position, in units per second.
	/// </summary>
	public Vector3 realSpeed = Vector3.zero;
	/// <summary>
	/// A zero value means no sample yet.
	/// </summary>
	private Vector3 oldPosition = Vector3.zero;
	public bool useAdditionGroundDrag = false;
	[SerializeField]
	[ReadOnly]
	private bool inBigBoostState;
	[SerializeField]
	[ReadOnly]
	private bool inFreeBigBoostState;
	[SerializeField]
	[ReadOnly]
	private bool inSmallBoostState;
	/// <summary>
	/// True for big or free big boost; drives the big flame and its sound.
	/// </summary>
	public bool inBoostEffect
	{
		get
		{
			return inBigBoostState || inFreeBigBoostState;
		}
	}

	/// <summary>
	/// Stopping also clears live particles so none linger on screen.
	/// </summary>
	public void ToggleUpgradeEffect(bool flag)
	{
		if (upgradeEffect != null)
		{
			if (flag)
			{
				upgradeEffect.Play();
			}
			else
			{
				if (upgradeEffect.isPlaying)
				{
					upgradeEffect.Stop();
					upgradeEffect.Clear();
				}
			}
		}
	}
	/// <summary>
	/// Passes the same flag and destroy option to gun, saws and aerial.
	/// </summary>
	public void ToggleAdditionItems(bool flag, bool forceDestory = false)
	{
		ToggleGuns(flag, forceDestory);
		ToggleSaws(flag, forceDestory);
		ToggleAerial(flag, forceDestory);
	}
	/// <summary>
	/// With flag set and no aerial, spawns one only if prefab and mount both exist; with an
	/// existing aerial, hiding destroys it when forced or when destoryAerialWhileCarExplo is set,
	/// otherwise the aerial's own Toggle runs.
	/// </summary>
	public void ToggleAerial(bool flag, bool forceDestory = false)
	{
		if (flag && aerial == null)
		{
			if ((aerialPrefab != null) && (aerial == null) && aerialTransform != null)
			{
				//Init
				aerial = Instantiate(aerialPrefab, aerialTransform.position, aerialTransform.rotation);
				aerial.transform.parent = aerialTransform;
				// Setting parent keeps the world scale, so the prefab's scale is set again to make
				// it relative to the mount.
				aerial.transform.localScale = aerialPrefab.transform.localScale;
				aerial.Init();
			}
		}
		else if (aerial != null)
		{
			if (!flag)
			{
				if (forceDestory || destoryAerialWhileCarExplo)
				{
					Destroy(aerial.gameObject);
					return;
				}
			}
			aerial.Toggle(flag);
		}
	}
	/// <summary>
	/// Hiding destroys the gun when forced or when destoryGunWhileCarExplo is set; otherwise the
	/// object is only deactivated.
	/// </summary>
	public void ToggleGuns(bool flag, bool forceDestory = false)
	{
		if (gun != null)
		{
			if (!flag)
			{
				if (forceDestory || destoryGunWhileCarExplo)
				{
					Destroy(gun.gameObject);
					return;
				}
			}
			gun.gameObject.SetActive(flag);
		}
	}
	public void ToggleSaws(bool flag, bool forceDestory = false)
	{
		// Drops destroyed saws first so the loop never touches them.
		ExtensityMethod.ClearNullItem(ref sawList);
		for (int i = 0; i < sawList.Count; i++)
		{
			if (!flag)
			{
				if (forceDestory || destorySawWhileCarExplo)
				{
					Destroy(sawList[i].gameObject);
					// Destroyed saws stay listed until the next ClearNullItem pass.
					continue;
				}
			}
			sawList[i].gameObject.SetActive(flag);
			sawList[i].inCustom = false;
		}
	}
	/// <summary>
	/// Adds the saw once, but reassigns its target point on every call.
	/// </summary>
	public void AddSaw(Saw targetSaw)
	{
		ExtensityMethod.ClearNullItem(ref sawList);
		if (!sawList.Contains(targetSaw))
		{
			sawList.Add(targetSaw);
		}
		targetSaw.target = GetSawTarget().GetSawPoint(targetSaw.name, targetSaw);
	}
	/// <summary>
	/// Returns the smallest subPercent among attached saws, e.g. saws at 0.8 and 0.5 give 0.5; with
	/// none, subSpeedScale.
	/// </summary>
	public float GetSawSubPercent()
	{
		ExtensityMethod.ClearNullItem(ref sawList);
		if (sawList.Count == 0)
		{
			return this.subSpeedScale;
		}
		else if (sawList.Count == 1)
		{
			return sawList[0].subPercent;
		}
		else
		{
			float subPercent = float.MaxValue;
			for (int i = 0; i < sawList.Count; i++)
			{
				subPercent = Mathf.Min(sawList[i].subPercent, subPercent);
			}
			return subPercent;
		}
	}

	/// <summary>
	/// Only the first car registers itself as InGame.single.car; later ones leave it as is.
	/// </summary>
	void Awake()
	{
		if (InGame.single != null && InGame.single.car == null)
		{
			InGame.single.car = this;
		}
	}
	void Start()
	{
		// Renderer lists used by the flash methods are captured 0.1 s later.
		Invoke("LoadRender", 0.1f);

		// Small flame goes under child SmallBoostPosition with alpha 0; BoostCtrl fades it in and
		// out.
		boostEffect = Instantiate(smallBoostEffect).GetComponent<SpriteRenderer>();
		boostEffect.transform.parent = gameObject.GetObjectWithChild("SmallBoostPosition").transform;
		boostEffect.transform.localPosition = Vector3.zero;
		Color c = boostEffect.color;
		c.a = 0;
		boostEffect.color = c;

		// Big flame goes under child BigBoostPosition, also starting invisible.
		boostEffectBig = Instantiate(bigBoostEffect).GetComponent<SpriteRenderer>();
		boostEffectBig.transform.parent = gameObject.GetObjectWithChild("BigBoostPosition").transform;
		Color c2 = boostEffect.color;
		c2.a = 0;
		boostEffectBig.color = c2;
		boostEffectBig.transform.localPosition = Vector3.zero;

		InitCar();
	}

	void LoadRender()
	{
		bodyImageList = transform.GetComponentsInChildren<SpriteRenderer>();
		bodyImageList2 = transform.GetComponentsInChildren<MeshRenderer>();
	}
	/// <summary>
	/// 载入配置数据 与施加给其他零件
	/// </summary>
	public void LoadDate()
	{
		// Upgrade keys join carid, part and level, e.g. "carbody1" at moto level 3 gives
		// "carbody1_moto3"; level 0 skips the lookup, and a per-scene entry uses carid + "_" +
		// nowScene.
		cardata = Main.Sington().GetCarDate(carid);
		carSpeed = cardata.carSpeed;
		wheelFriction = cardata.wheelFriction;
		rotatePower = cardata.rotatePower;
		rotateMaxSpeed = cardata.rotateMaxSpeed;
		motoForceAddSpeed = cardata.motoForceAddSpeed;
		motoMaxForce = cardata.motoMaxForce;
		addBoostSpeed = cardata.addBoostSpeed;
		bigBoostTime = cardata.bigBoostTime;
		smallBoostTime = cardata.smallBoostTime;
		bigBoostSpeed = cardata.bigBoostSpeed;
		smallBoostSpeed = cardata.smallBoostSpeed;
		resetTime = cardata.resetTime;
		subSpeedScale = cardata.subSpeedScale;
		luck = cardata.luck;
		GameDataEditor.GDELevelUpData motoData = cardata.motolevel == 0 ? null : Main.Sington().GetLevelUpDate(carid + "_moto" + cardata.motolevel);
		GameDataEditor.GDELevelUpData wheelData = cardata.wheellevel == 0 ? null : Main.Sington().GetLevelUpDate(carid + "_wheel" + cardata.wheellevel);
		GameDataEditor.GDELevelUpData rotateData = cardata.rotatelevel == 0 ? null : Main.Sington().GetLevelUpDate(carid + "_rotate" + cardata.rotatelevel);
		GameDataEditor.GDELevelUpData noslvlData = cardata.noslevel == 0 ? null : Main.Sington().GetLevelUpDate(carid + "_nos" + cardata.noslevel);
		GameDataEditor.GDELevelUpData lucklvlData = cardata.lucklevel == 0 ? null : Main.Sington().GetLevelUpDate(carid + "_luck" + cardata.lucklevel);
		GameDataEditor.GDELevelUpData thisLevelUpData = Main.Sington().GetLevelUpDate(carid + "_" + Main.Sington().nowScene);
		// Moto raises top speed and max torque, wheel raises friction, rotate raises torque, nos
		// raises boost values, luck raises luck, and the scene entry raises speed and friction.
		if (motoData != null)
		{
			carSpeed += motoData.carSpeed;
			motoMaxForce += motoData.motoMaxForce;
		}
		if (wheelData != null)
		{
			virtualCarSpeed += wheelData.carSpeed;
			wheelFriction += wheelData.wheelFriction;
		}
		if (rotateData != null)
		{
			rotatePower += rotateData.rotatePower;
		}
		if (noslvlData != null)
		{
			virtualCarSpeed += noslvlData.carSpeed;
			addBoostSpeed += noslvlData.addBoostSpeed;
			bigBoostTime += noslvlData.bigBoostTime;
			smallBoostTime += noslvlData.smallBoostTime;
			bigBoostSpeed += noslvlData.bigBoostSpeed;
			smallBoostSpeed += noslvlData.smallBoostSpeed;
		}
		if (lucklvlData != null)
		{
			luck += lucklvlData.luck;
		}
		if (thisLevelUpData != null)
		{
			carSpeed += thisLevelUpData.carSpeed;
			wheelFriction += thisLevelUpData.wheelFriction;
		}

		// Boosts never drop below base speed, e.g. carSpeed 18 with smallBoostSpeed 17 gives a
		// small boost of 18.
		bigBoostSpeed = Mathf.Max(carSpeed, bigBoostSpeed);
		smallBoostSpeed = Mathf.Max(carSpeed, smallBoostSpeed);
		
		gun = GetGunTarget().GetComponentInChildren<Gun>();

		// Friction floor of 0.5 applies after every bonus.
		if (wheelFriction < 0.5f)
		{
			wheelFriction = 0.5f;
		}

		// Hull add-ons run AddData before ApplySpeedPerformance pushes the values to the wheels.
		CarHullAdd[] hullAdds = gameObject.GetComponentsInChildren<CarHullAdd>();
		for (int i = 0; i < hullAdds.Length; i++)
		{
			if (hullAdds[i])
			{
				hullAdds[i].AddData();
			}
		}

		ApplySpeedPerformance();
	}
	[ContextMenu("ApplySpeedPerformance")]
	public void ApplySpeedPerformance()
	{
		for (int i = 0; i < wheelList.Length; i++)
		{
			wheelList[i].SetFriction(this.wheelFriction);
			wheelList[i].SetMotoBySpeed(this.carSpeed);
		}
	}
	/// <summary>
	/// LoadDate runs last because ApplySpeedPerformance loops over the wheelList built here.
	/// </summary>
	public void InitCar()
	{
		FreshCenterOfMass();
		WheelJoint2D[] wheelJoints = GetComponents<WheelJoint2D>();
		wheelList = new Wheel[wheelJoints.Length];
		for (int i = 0; i < wheelList.Length; i++)
		{
			// Each joint's connected body gets a Wheel added, and the first Wheel on it is stored
			// and fed the joint's data.
			wheelJoints[i].connectedBody.gameObject.AddComponent<Wheel>();
			wheelList[i] = wheelJoints[i].connectedBody.GetComponent<Wheel>();
			wheelList[i].GetDataWithWheelJoint(wheelJoints[i]);
		}

		if (detectUnderground)
		{
			ExtensityMethod.AddToListWithUniqueCheck(ref detectUnderGroundPivots, transform);
			for (int i = 0; i < wheelList.Length; i++)
			{
				ExtensityMethod.AddToListWithUniqueCheck(ref detectUnderGroundPivots, wheelList[i].transform);
			}
		}

		this.ToggleAerial(true, false);

		LoadDate();
	}
	/// <summary>
	/// Looks up child "center" once and caches it; Update reapplies it every frame.
	/// </summary>
	void FreshCenterOfMass()
	{
		if (comCenter == null)
		{
			comCenter = transform.Find("center");
		}
		if (comCenter != null)
		{
			rigid.centerOfMass = comCenter.localPosition;
		}
	}
	public void AddBoostBar(int amount)
	{
		// Gain per call is amount * addBoostSpeed * VIP ratio. For example, 2 * 0.05 * 1 = 0.1. The bar
		// is kept in 0..1.
		boostBar += amount * addBoostSpeed * VipSystem.Sington().NowBoostRatioValue();
		boostBar = Mathf.Clamp01(boostBar);
	}

	/// <summary>
	/// Only while InShow; a negative remainder is reset to 0 and time is then added, so boosts
	/// stack, e.g. 0.3 s left plus 1 * 2 gives 2.3 s.
	/// </summary>
	public bool SmallBoost(float durationScale = 1)
	{
		if (InShow())
		{
			Main.Sington().Play2DSound("nosSamll");
			if (nowSmallBoostTime < 0)
			{
				nowSmallBoostTime = 0;
			}
			nowSmallBoostTime += smallBoostTime * durationScale;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts a waiting fade image in any case; the boost itself needs InShow and no free boost
	/// running, empties the bar and sets (not adds) bigBoostTime.
	/// </summary>
	public bool BigBoost()
	{
		if (InGame.single.ui.fadeImageDisplay.waitForDisplay)
		{
			InGame.single.ui.fadeImageDisplay.StartShow();
		}
		if (InShow() && (nowFreeBigBoostTime <= 0))
		{
			boostBar = 0;
			nowBigBoostTime = bigBoostTime;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Free boost lasting a whole multiple of bigBoostTime.
	/// </summary>
	public void FreeBigBoost(int durationScale = 1)
	{
		StartFreeBigBoost(bigBoostTime * durationScale);
	}
	/// <summary>
	/// 用于诸如羽毛的效果
	/// </summary>
	public void StartFreeBigBoost(float targetFreeBoostTime)
	{
		if (InShow())
		{
			nowFreeBigBoostTime = targetFreeBoostTime;
		}
	}
	/// <summary>
	/// Order per frame: center of mass, speed sample, boosts, tilt angle, underground check.
	/// </summary>
	void Update()
	{
		FreshCenterOfMass();
		CarCtrl();
		BoostCtrl();
		CarAngleCtrl();
		CheckUnderGround();
	}

	[ContextMenu("CheckUnderGround")]
	public void CheckUnderGround()
	{
		underGroundOffset = 0;

		if (detectUnderground)
		{
			// Cleared only inside this branch, so with detectUnderground off the flag keeps its
			// last value.
			isUnderGroundFlag = false;
			for (int i = 0; i < detectUnderGroundPivots.Count; i++)
			{
				underGroundOffset = IsUnderGround(detectUnderGroundPivots[i].transform.position);
				if (underGroundOffset < 0)
				{
					isUnderGroundFlag = true;
					break;
				}
			}
		}

		if (isUnderGroundFlag)
		{
			nowUnderGroundDuration += Time.deltaTime;
			if (nowUnderGroundDuration >= underGroundMaxDuration)
			{
				nowUnderGroundDuration = 0;
				FreshUnderGround(Mathf.Abs(underGroundOffset) + underGroundAdjustUpOffset);
			}
		}
		else
		{
			if (nowUnderGroundDuration > 0)
			{
				InGame.single.tempPreUnderGroundTime = nowUnderGroundDuration;
			}
			nowUnderGroundDuration = 0;
		}
	}
	/// <summary>
	/// Velocity becomes purely rightward with x at least 1, e.g. -3 becomes 1 and 6 stays 6; a
	/// steep road at the new spot adds a double small boost.
	/// </summary>
	private void FreshUnderGround(float adjustUpOffset)
	{
		Vector3 newPosition = transform.position + Vector3.up * adjustUpOffset;
		rigid.velocity = Vector2.right * Mathf.Max(Mathf.Max(rigid.velocity.x, 0), 1);
		transform.position = newPosition;
		if (DetectRoadAngle(newPosition) > underGroundSmallBoostAngle)
		{
			SmallBoost(2);
		}
	}
	public void TestDetectRoadAngle()
	{
		float angle = DetectRoadAngle(transform.position);
		Debug.LogError("TestDetectRoadAngle : " + angle + " -> " + Time.realtimeSinceStartup);
	}
	[ContextMenu("SetCarId")]
	public void SetCarId()
	{
		carid = gameObject.name;
	}
	private void CarAngleCtrl()
	{
		carAngle += Time.deltaTime * rigid.angularVelocity;
	}
	/// <summary>
	/// Folds the real rotation into -180..180, e.g. z 350 gives Repeat(530, 360) - 180 = -10.
	/// </summary>
	public void CarAngleReset()
	{
		carAngle = Mathf.Repeat(transform.eulerAngles.z + 180, 360) - 180;
	}
	void FixedUpdate()
	{
		if (isground)
		{
			rigid.AddForce(-transform.up * groundDownForce);
		}
		rigid.angularDrag = (useAdditionGroundDrag && isground) ? additionGroundDragValue : normalAngularDragValue;

		// Reversing input zeroes spin so the new torque does not fight the old one.
		if (carRotateDir != 0 && oldRoatteDir != carRotateDir)
		{
			rigid.angularVelocity = 0;
		}
		if (carRotateDir == 0 && !isground)
		{
			// Eases toward the target spin with factor 10 * deltaTime, e.g. 0.02 s closes 20% of
			// the gap per step.
			rigid.angularVelocity = Mathf.Lerp(rigid.angularVelocity, tutorialFlipAngularVelocity, 10 * Time.deltaTime);
		}
		if (carRotateDir != 0 && tutorialFlipAngularVelocity == 0)
		{
			rigid.AddTorque(-carRotateDir * rotatePower);
		}
		oldRoatteDir = carRotateDir;


		// Clamps spin to rotateMaxSpeed keeping its sign.
		if (Mathf.Abs(rigid.angularVelocity) > rotateMaxSpeed && tutorialFlipAngularVelocity == 0)
		{
			if (rigid.angularVelocity > 0)
			{
				rigid.angularVelocity = rotateMaxSpeed;
			}
			else
			{
				rigid.angularVelocity = -rotateMaxSpeed;
			}
		}

		// Coasting sets motor wheels to speed 0 with half the max torque while the stored force
		// ramps down.
		if (carMotoDir == 0)
		{
			for (int i = 0; i < wheelList.Length; i++)
			{
				if (wheelList[i].isMoto)
				{
					wheelList[i].SetMoto(motoMaxForce / 2, 0);
				}
			}
			nowMotoForce = Mathf.MoveTowards(nowMotoForce, 0, motoForceAddSpeed * Time.deltaTime);
		}
		if (carMotoDir == 1)
		{
			// Ramps at motoForceAddSpeed per second, e.g. 10 per second reaches 50 in 5 s; each
			// motor wheel runs at its negated needMotoSpeed.
			nowMotoForce = Mathf.MoveTowards(nowMotoForce, motoMaxForce, motoForceAddSpeed * Time.deltaTime);
			for (int i = 0; i < wheelList.Length; i++)
			{
				if (wheelList[i].isMoto)
				{
					wheelList[i].SetMoto(nowMotoForce, -wheelList[i].needMotoSpeed);
				}
			}
		}
		if (moto != null) //发动机音效处理
		{
			// Pitch fades to 0 on unscaled time so it still falls when time scale is near 0;
			// otherwise it targets force ratio * 1.2 grounded or * 1.5 airborne, e.g. 25/50 gives
			// 0.6 or 0.75.
			if ((InGame.single != null && ((InGame.single.gamestate == InGame.GameState.InGarage && rigid.velocity.x < 1) || InGame.single.gamestate == InGame.GameState.GameOver)) || !InShow() || TimeManager.scale <= 0.1f)
			{
				moto.pitch = Mathf.MoveTowards(moto.pitch, 0, 1 * Time.unscaledDeltaTime);
			}
			else
			{
				if (isground)
				{
					moto.pitch = Mathf.MoveTowards(moto.pitch, nowMotoForce / motoMaxForce * 1.2f, 1 * Time.deltaTime);
				}
				else
				{
					moto.pitch = Mathf.MoveTowards(moto.pitch, nowMotoForce / motoMaxForce * 1.5f, 1 * Time.deltaTime);
				}
			}
		}
		else if (useMotoSound)
		{
			// Starts a looped engine sound on the car; if none comes back, stops that sound by
			// name and tries once more.
			moto = Main.Sington().PlaySound(motoSound, transform.position, transform, true, 1);
			if (moto == null)
			{
				SoundSetting.StopSound(motoSound);
				moto = Main.Sington().PlaySound(motoSound, transform.position, transform, true, 1);
			}
			SoundSetting.AdditionSoundAudio(moto, true);
		}
		// Ground state found here is read by the next steps.
		IsGroundDetect();
	}
	void CarCtrl()
	{
		if (Input.GetKeyDown(KeyCode.F))
		{
			nowFreeBigBoostTime = bigBoostTime;
		}
		// First sample seeds the old position, so speed reads zero on that frame.
		if (oldPosition == Vector3.zero)
		{
			oldPosition = transform.position;
		}
		realSpeed = (transform.position - oldPosition) / Time.deltaTime;
		oldPosition = transform.position;
	}
	/// <summary>
	/// States are read before timers drop, so a timer crossing 0 ends its state next frame; big or
	/// free boost sets x velocity to bigBoostSpeed, otherwise a small boost sets smallBoostSpeed,
	/// keeping y.
	/// </summary>
	public void BoostCtrl()
	{
		if (InShow())
		{
			inBigBoostState = nowBigBoostTime > 0;
			inFreeBigBoostState = nowFreeBigBoostTime > 0;
			inSmallBoostState = nowSmallBoostTime > 0;
			if (inBigBoostState)
			{
				nowBigBoostTime -= Time.deltaTime;
			}
			if (inFreeBigBoostState)
			{
				nowFreeBigBoostTime -= Time.deltaTime;
			}
			if (nowSmallBoostTime > 0)
			{
				nowSmallBoostTime -= Time.deltaTime;
			}
			if (inBigBoostState || inFreeBigBoostState)
			{
				rigid.velocity = new Vector2(bigBoostSpeed, rigid.velocity.y);
			}
			else if (inSmallBoostState)
			{
				rigid.velocity = new Vector2(smallBoostSpeed, rigid.velocity.y);
			}
		}
		else
		{
			// Outside InShow the states clear while timers stay frozen.
			inBigBoostState = false;
			inFreeBigBoostState = false;
			inSmallBoostState = false;
		}

		//特效显示
		if (boostEffect)
		{
			if (InShow() && (inBoostEffect || inSmallBoostState))
			{
				if (boostEffect.color.a < 1)
				{
					boostEffect.color = new Color(1, 1, 1, boostEffect.color.a + 2 * Time.deltaTime);
				}
			}
			else
			{
				if (boostEffect.color.a > 0)
				{
					boostEffect.color = new Color(1, 1, 1, boostEffect.color.a - 2 * Time.deltaTime);
				}
			}
		}
		else
		{
			Debug.Log("noEffect");
		}
		if (boostEffectBig)
		{
			if (InShow() && inBoostEffect)
			{
				ToggleBoostSoundEffect(true);
				if (boostEffectBig.color.a < 1)
				{
					boostEffectBig.color = new Color(1, 1, 1, boostEffectBig.color.a + 4 * Time.deltaTime);
				}
			}
			else
			{
				ToggleBoostSoundEffect(false);
				if (boostEffectBig.color.a > 0)
				{
					boostEffectBig.color = new Color(1, 1, 1, boostEffectBig.color.a - 4 * Time.deltaTime);
				}
			}
		}
		else
		{
			Debug.Log("noEffect");
		}
	}
	/// <summary>
	/// Fetches the sound on first use, then plays or stops it only when its state differs.
	/// </summary>
	public void ToggleBoostSoundEffect(bool flag)
	{
		if (flag && boostSoundEffect == null)
		{
			boostSoundEffect = SoundSetting.PlaySoundWithReturn("nosBig");
			SoundSetting.AdditionSoundAudio(boostSoundEffect, true);
		}
		if (boostSoundEffect == null)
		{
			return;
		}
		if (flag && !boostSoundEffect.isPlaying)
		{
			boostSoundEffect.Play();
		}
		else if (!flag && boostSoundEffect.isPlaying)
		{
			boostSoundEffect.Stop();
		}
	}
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(transform.position, transform.position - transform.up * groundDistance);
	}
	/// <summary>
	/// Casts down from the pivot up to groundDistance + 1000 and counts grounded only within
	/// groundDistance, treating a hit point at the origin as a miss; otherwise the first wheel
	/// whose road hit lies above its bottom minus 0.1 counts.
	/// </summary>
	void IsGroundDetect()
	{
		float headHeightOffset = 1000f;
		RaycastHit2D raycast = Physics2D.Raycast(transform.position, -Vector3.up, groundDistance + headHeightOffset, roadHitLayer);
		heighOffset = Vector3.Distance(transform.position, raycast.point);
		
		if (((raycast.point == Vector2.zero) || (heighOffset > groundDistance)))
		{
			isground = false;
			Debug.DrawLine(transform.position, transform.position - transform.up * groundDistance, Color.yellow);
		}
		else
		{
			isground = true;
			currentGroundCollider = raycast.collider;
			Debug.DrawLine(transform.position, raycast.point, Color.red);
		}
		if (!isground)
		{
			for (int i = 0; i < wheelList.Length; i++)
			{
				RaycastHit2D raycast2 = Physics2D.Raycast(wheelList[i].transform.position, -Vector3.up, groundDistance + headHeightOffset, roadHitLayer);
				if ((raycast2.collider!=null)&&(raycast2.point.y > wheelList[i].transform.position.y - wheelList[i].circleCollider.radius - 0.1f))
				{
					isground = true;
					currentGroundCollider = raycast2.collider;
					return;
				}
			}
		}
	}
	/// <summary>
	/// Casts from 100 above down through 200 to find the road top; returns a negative depth when
	/// that top is above the position, e.g. y 2 under a surface at 2.5 gives -0.5, else 0.
	/// </summary>
	public float IsUnderGround(Vector3 position)
	{
		float heightOffset = 0;
		RaycastHit2D raycast = Physics2D.Raycast(position + Vector3.up * 100, -Vector3.up, 200, roadHitLayer);
		if ((raycast.point != Vector2.zero) && (raycast.point.y > position.y))
		{
			// underground
			heightOffset = position.y - raycast.point.y;
		}
		return heightOffset;
	}
	/// <summary>
	/// 探测地形角度 获得角度
	/// </summary>
	/// <param name="position"></param>
	/// <returns></returns>
	public float DetectRoadAngle(Vector3 position)
	{
		// 角度有正负
		float detectOffset = 1;
		float angleResult = 0;
		RaycastHit2D raycast1 = Physics2D.Raycast(position + Vector3.up * 100 + Vector3.left * detectOffset * 0.25f, -Vector3.up, 200, roadHitLayer);
		RaycastHit2D raycast2 = Physics2D.Raycast(position + Vector3.up * 100 + Vector3.right * detectOffset * 0.75f, -Vector3.up, 200, roadHitLayer);	
		if ((raycast1.collider != null) && (raycast2.collider != null))
		{
			angleResult = Mathf.Asin((raycast2.point.y-raycast1.point.y)/Vector3.Distance(raycast1.point,raycast2.point)) * 57.29578f; // Mathf.Asin转换为角度
			angleResult = Mathf.Abs(angleResult);
			if(raycast2.point.y<raycast1.point.y)
			{
				angleResult = -angleResult;
			}
		}
		return angleResult;
	}
    #region Flash Body

    /// <summary>
    /// Restarts a 2 s blink that flips each renderer every 0.1 s; FlashOver then enables all.
    /// </summary>
    public void FlashBody()
    {
        CancelInvoke("Flash");
        CancelInvoke("FlashOver");
        InvokeRepeating("Flash", 0.0001f, 0.1f);
        Invoke("FlashOver", 2);
    }

    /// <summary>
    /// Each renderer flips on its own, so ones already hidden blink out of phase.
    /// </summary>
    void Flash()
    {
        for (int i = 0; i < bodyImageList.Length; i++)
        {
            if (bodyImageList[i] != null)
            {
                if (bodyImageList[i].enabled)
                {
                    bodyImageList[i].enabled = false;
                }
                else
                {
                    bodyImageList[i].enabled = true;
                }
            }
        }
        for (int i = 0; i < bodyImageList2.Length; i++)
        {
            if (bodyImageList2[i] != null)
            {
                if (bodyImageList2[i].enabled)
                {
                    bodyImageList2[i].enabled = false;
                }
                else
                {
                    bodyImageList2[i].enabled = true;
                }
            }
        }
    }

    void FlashOver()
    {
        CancelInvoke("Flash");
        for (int i = 0; i < bodyImageList.Length; i++)
        {
            if (bodyImageList[i] != null)
            {
                bodyImageList[i].enabled = true;
            }
        }
        for (int i = 0; i < bodyImageList2.Length; i++)
        {
            if (bodyImageList2[i] != null)
            {
                bodyImageList2[i].enabled = true;
            }
        }
    }
    #endregion
    /// <summary>
    /// Uses the first CarHull found among the children.
    /// </summary>
    public void AddBlood()
    {
        transform.GetComponentInChildren<CarHull>().blood.ShowBlood();
    }
    /// <summary>
    /// Cuts the motor for subTime * subSpeedScale, e.g. 2 * 0.5 = 1 s, restarting any pending
    /// restore; a running small boost loses 0.2 s, floored at 0.
    /// </summary>
    public void SubSpeed(float subTime)
    {
        carMotoDir = 0;
        CancelInvoke("SubSpeedOver");
        Invoke("SubSpeedOver", subTime * subSpeedScale);
        if (nowSmallBoostTime > 0)
        {
            nowSmallBoostTime -= 0.2f;
            if (nowSmallBoostTime < 0)
            {
                nowSmallBoostTime = 0;
            }
        }
    }

    /// <summary>
    /// Same cut without scaling or boost loss.
    /// </summary>
    public void SubNomarlSpeed(float subTime)
    {
        carMotoDir = 0;
        CancelInvoke("SubSpeedOver");
        Invoke("SubSpeedOver", subTime);
    }

    void SubSpeedOver()
    {
        carMotoDir = 1;
    }

    /// <summary>
    /// 暂时减小最大速度 持续一定时间后恢复
    /// 暂时仅用在水雷上
    /// </summary>
    /// <param name="subTime"></param>
    public void SubMaxSpeed(float subTime, float speedOffset = 1)
    {
        // Each call restores its own offset after subTime on scaled time, so overlapping calls
        // undo one another in turn.
        carSpeed -= speedOffset;
        ApplySpeedPerformance();
        DOVirtual.DelayedCall(subTime, () => {
            SubMaxSpeedOver(speedOffset);
        }, false);
    }

    public void SubMaxSpeedOver(float speedOffset)
    {
        carSpeed += speedOffset;
        ApplySpeedPerformance();
    }

    /// <summary>
    /// Finds the sawPoint child once, adding a SawPoint if it lacks one, and caches it.
    /// </summary>
    public SawPoint GetSawTarget()
    {
        if (sawPointTransform == null)
        {
            Transform sawPointTransformTemp = null;
            GetTargetChildTransform(ref sawPointTransformTemp, "sawPoint");
            sawPointTransform = sawPointTransformTemp.GetComponent<SawPoint>();
            if (sawPointTransform == null)
            {
                sawPointTransform = sawPointTransformTemp.gameObject.AddComponent<SawPoint>();
            }
        }
        return sawPointTransform;
    }

    /// <summary>
    /// True while the car has nonzero scale, is active in the hierarchy and the game is neither
    /// over nor in the garage.
    /// </summary>
    public bool InShow()
    {
        if (transform.localScale.magnitude > 0 && gameObject.activeInHierarchy &&
            InGame.single.gamestate != InGame.GameState.GameOver && InGame.single.gamestate != InGame.GameState.InGarage)
        {
            return true;
        }
        return false;
    }

    public Transform GetGunTarget()
    {
        return GetTargetChildTransform(ref gunTransformParent, "gunPoint");
    }

    /// <summary>
    /// Tries the cached value, then a direct child, then a nested search, storing the result
    /// through ref; falls back to the car itself.
    /// </summary>
    public Transform GetTargetChildTransform(ref Transform targetTransform, string pointName)
    {
        if (targetTransform == null)
        {
            targetTransform = transform.Find(pointName);
        }
        if (targetTransform == null)
        {
            targetTransform = gameObject.GetObjectWithChild(pointName).transform;
        }
        if (targetTransform != null)
        {
            return targetTransform;
        }
        return transform;
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        // Explodes when the car's "carTop" collider hits the Road layer while tilted over 60
        // degrees and not flagged underground.
        if (coll.contacts[0].otherCollider.gameObject.name == "carTop" &&
            LayerMask.LayerToName(coll.gameObject.layer) == "Road" &&
            !isUnderGroundFlag && Vector3.Angle(transform.up, Vector3.up) > 60)
        {
            InGame.single.CarExplo();
        }
    }
    public static bool isCarLayer(Collider2D other)
    {
        return IsTargetLayer(other, "Car");
    }

    public static bool isCarBodyLayer(Collider2D other)
    {
        return IsTargetLayer(other, "CarBody");
    }

    /// <summary>
    /// Compares layer names; a null collider gives false.
    /// </summary>
    public static bool IsTargetLayer(Collider2D other, string layerName)
    {
        if (other == null)
        {
            return false;
        }
        return LayerMask.LayerToName(other.gameObject.layer) == layerName;
    }

    /// <summary>
    /// Matches by object name containing "Bullet" or "bullet".
    /// </summary>
    public static bool isBulletItem(Collider2D other)
    {
        return other.gameObject.name.Contains("Bullet") || other.gameObject.name.Contains("bullet");
    }
}
