using System.Collections.Generic;
using UnityEngine;

namespace JointItems
{
	/// <summary>
	/// A piece whose itemRoot is driven by one value along actionAxis (e.g. a scale along x).
	/// Changing it refreshes the joint items connected to it.
	/// </summary>
	public abstract class JointItem : MonoBehaviour
	{
		public Transform itemRoot;
		public Vector3 actionAxis = Vector3.right;
		public Vector3 actionCurrentValue;
		public List<JointItem> connectedItems = new List<JointItem>();

		protected virtual void Awake()
		{
			if (itemRoot == null)
			{
				itemRoot = transform;
			}
			Init();
		}

		public virtual void Reset()
		{
			itemRoot = transform;
			Init();
		}

		/// <summary>Reads actionCurrentValue from itemRoot.</summary>
		public abstract void Init();

		public abstract void FreshItem();

		public virtual void SetCurrentValue(float value)
		{
			actionCurrentValue += actionAxis.normalized * (value - GetCurrentValue());
		}

		public float GetCurrentValue()
		{
			return Vector3.Dot(actionCurrentValue, actionAxis.normalized);
		}

		public void FreshConnectedItem()
		{
			for (int i = 0; i < connectedItems.Count; i++)
			{
				if (connectedItems[i] != null && connectedItems[i] != this)
				{
					connectedItems[i].FreshItem();
				}
			}
		}

		/// <summary>
		/// A point local to itemRoot is measured in its scaled units; this gives it in unscaled units.
		/// </summary>
		public void LocalScalePositionToNormalScale(ref Vector3 localPosition)
		{
			localPosition = Vector3.Scale(localPosition, itemRoot.localScale);
		}
	}
}
