/*
 * Places a distance marker for the next station ahead of the car. For a given target scale
 * position it steps through a list of distance offsets, puts the marker at the real-world x for
 * target minus offset, and shows that offset as text. Update moves on to the next offset once the
 * car is more than forwardDistanceMin past the marker. While the car is still that far behind, it
 * raycasts down to drop the marker onto ground in the chosen layer.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NestStation : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so this refers to the most recently awakened instance.
	/// </summary>
	public static NestStation nextStation;
	private InfoParamsLocalize distanceParms;
	public Text distance;
	public LayerMask layer;
	public bool startDetect = false;

	public bool iscanset = true;
	public List<int> scaleDistanceOffset = new List<int>();
	public int offsetIndex;
	public bool recordPreScalePosition = true;
	[SerializeField]
	[ReadOnly]
	public float preScalePosition;
	[SerializeField]
	[ReadOnly]
	public float targetScalePosition;
	public float forwardDistanceMin = 50f;

	private void Awake()
	{
		nextStation = this;
	}

	public void SetDistance(int dis)
	{
		InfoParamsLocalize.SetParamsInfo<Text>(ref distanceParms, distance, dis.ToString());
		startDetect = false;
		iscanset = true;
		// Example: targetScalePosition 1000 and dis 200 put the marker at the real position for
		// 800, at height 30 until the ground raycast moves it.
		transform.position = new Vector3(InGame.single.GetRealPosition(this.targetScalePosition - dis), 30f, 0f);
	}

	public void SetNextDistanceOffset()
	{
		offsetIndex++;
		// Once the index passes the end of the list, iscanset stops Update from advancing or
		// detecting; an empty list disables it at once.
		if (offsetIndex < this.scaleDistanceOffset.Count)
		{
			SetDistance(this.scaleDistanceOffset[offsetIndex]);
		}
		else
		{
			this.iscanset = false;
		}
	}

	public void SetStationPosition(float scalePosition)
	{
		// The old target is kept as preScalePosition only when the new target lies farther on.
		if (recordPreScalePosition && scalePosition > targetScalePosition)
		{
			preScalePosition = targetScalePosition;
		}
		targetScalePosition = scalePosition;
		// Reset to -1 so the increment in SetNextDistanceOffset lands on the first offset.
		this.offsetIndex = -1;
		SetNextDistanceOffset();
	}

	private void Update() {
       
		if (this.startDetect) {
			RaycastHit2D hit = Physics2D.Raycast(this.transform.position, -Vector2.up, 100, this.layer);
			// A hit exactly at the world origin is treated as no hit.
			if (hit.point != Vector2.zero) {
				this.startDetect = false;
				this.transform.position = hit.point;
			}
		}
		if (this.iscanset) {
			if (InGame.single.car.transform.position.x - this.transform.position.x > this.forwardDistanceMin) {
				this.SetNextDistanceOffset();
			}
			if (InGame.single.car.transform.position.x - this.transform.position.x < -this.forwardDistanceMin)
			{
				this.startDetect = true;
			}
		}
	}
}
