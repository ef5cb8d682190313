/*
 * Sets a value equal to the distance from itemRoot to targetConnect, measured through
 * itemRoot.InverseTransformPoint and LocalScalePositionToNormalScale, divided by unitLength.
 * SetCurrentValue then copies actionCurrentValue into itemRoot.localScale and refreshes connected
 * items.
 */
using JointItems;
using UnityEngine;

public class ScaleLocalItem : JointItem
{
	public Transform targetConnect;
	public float unitLength = 1;

    public Vector3 targetPointLocalPosition;

    public override void Reset()
    {
        base.Reset();
        AutoFindTarget();
    }

	[ContextMenu("AutoFindTarget")]
	void AutoFindTarget()
	{
		// For an object named Arm, this looks for ArmTarget among its children, then among its
		// siblings.
		targetConnect = transform.Find(gameObject.name + "Target");
		if (targetConnect == null && transform.parent!= null)
		{
			targetConnect = transform.parent.Find(gameObject.name + "Target");
		}
	}

	[ContextMenu("FreshItem")]
	public override void FreshItem()
	{
        if (GetCurrentValue() == 0)
        {
            SetCurrentValue(1);
        }
		float distance = GetDistance();
		// A distance of 3 with unitLength 1.5 sets the value 2; CaculateUnitLength computes the
		// inverse ratio from the current scale.
		SetCurrentValue(distance / unitLength);
    }

	float GetDistance()
	{
        targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
        LocalScalePositionToNormalScale(ref targetPointLocalPosition);
        return targetPointLocalPosition.magnitude;
	}

	public override void Init()
	{
		actionCurrentValue = itemRoot.localScale;
	}

	public override void SetCurrentValue(float value)
	{
		base.SetCurrentValue(value);
		itemRoot.localScale = actionCurrentValue;
        FreshConnectedItem();
    }

	[ContextMenu("CaculateUnitLength")]
	public void CaculateUnitLength()
	{
		actionCurrentValue = itemRoot.localScale;
		// Skipped when the value is near zero, to avoid dividing by it.
		if (Mathf.Abs(GetCurrentValue())> float.Epsilon)
		{
			unitLength = GetDistance() / GetCurrentValue();
		}
	}
}
