using UnityEngine;

/// <summary>
/// One wheel of a Car, made from the car's WheelJoint2D whose connected body it sits on.
/// </summary>
public class Wheel : MonoBehaviour
{
	public WheelJoint2D wheelJoint;
	public CircleCollider2D circleCollider;
	public bool isMoto;
	[Header("Angular speed (degrees/s) that rolls the wheel at the car speed:")]
	public float needMotoSpeed;

	public void GetDataWithWheelJoint(WheelJoint2D joint)
	{
		wheelJoint = joint;
		isMoto = joint.useMotor;
		circleCollider = GetComponent<CircleCollider2D>();
	}

	public void SetFriction(float friction)
	{
		PhysicsMaterial2D material = circleCollider.sharedMaterial;
		if (material == null)
		{
			material = new PhysicsMaterial2D();
		}
		material.friction = friction;
		circleCollider.sharedMaterial = material;
	}

	public void SetMotoBySpeed(float carSpeed)
	{
		// v = ω r, e.g. speed 15 on radius 0.5 gives 30 rad/s, about 1719 degrees/s.
		Vector3 scale = transform.lossyScale;
		float radius = circleCollider.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
		needMotoSpeed = carSpeed / radius * Mathf.Rad2Deg;
	}

	public void SetMoto(float force, float speed)
	{
		JointMotor2D motor = wheelJoint.motor;
		motor.maxMotorTorque = force;
		motor.motorSpeed = speed;
		wheelJoint.motor = motor;
	}
}
