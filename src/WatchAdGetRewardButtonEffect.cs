/*
 * Makes a UI element pulse in scale between 1 and 1 + animteValue, and grow by the fraction
 * clickvalue while pressed. The real scale eases toward the target at 1 unit per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WatchAdGetRewardButtonEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public bool clickEffect = true;
	public bool IsAnimate = true;
	public float animteValue = 0.1f;
	public float clickvalue = 0.1f;

	float nowValue = 1;
	int nowDir = 1;
	int clickDir = 0;
	// Use this for initialization
	void Start()
	{

	}

	void Update()
	{
		// A press multiplies the pulse by 1 + clickvalue, for example 1.05 × 1.1 = 1.155.
		transform.localScale = Vector3.MoveTowards(
			transform.localScale,
			(nowValue + clickvalue * clickDir * nowValue) * Vector3.one,
			1f * Time.deltaTime);

		if (IsAnimate)
		{
			nowValue += nowDir * Time.deltaTime * 0.2f;
			if (nowValue > 1 + animteValue)
			{
				nowDir = -1;
			}
			if (nowValue < 1)
			{
				nowDir = 1;
			}
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		if (clickEffect)
			clickDir = 1;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (clickEffect)
			clickDir = 0;
	}
}
