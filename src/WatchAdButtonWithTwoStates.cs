/*
 * A reward-ad button that shows one of two objects, depending on whether SDKManager reports a
 * rewarded ad as ready. It polls every frame and switches the objects only when readiness changes.
 * A click plays the ad when one is ready and otherwise raises onNoAvailable. The completion
 * callback logs analytics, rechecks readiness and raises OnReward.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using UnityEngine.UI;

/// <summary>
/// Watch ad button.
/// </summary>
public class WatchAdButtonWithTwoStates : SDKComponent
{
	public string analyticsKeyWord = "";
	public bool sendAnalyticsEvnet = true;

	public bool adStateFlag;
	public bool preAdStateFalg = true;
	public GameObject availableObject;
	public GameObject noAvailableObject;
	public Action onClickWatchVideoAnalyticsAction;
	#region event
	[Serializable]
	public class WatchAdButton : UnityEvent
	{
	}
	public WatchAdButton onNoAvailable = new WatchAdButton();
	public WatchAdButton OnReward = new WatchAdButton();
	#endregion event

	void Awake()
	{
		if (this.enabled)
		{
			SetAdState();
		}
	}

	void Update()
	{
		CheckVidwoAdPreloadState();
	}

	[ContextMenu("CheckVidwoAdPreloadState")]
	public void CheckVidwoAdPreloadState()
	{
		CheckAdState(false);
	}

	/// <summary>
	/// Passing true forces the objects to refresh even when readiness has not changed.
	/// </summary>
	public void CheckAdState(bool ignorePreState)
	{
		adStateFlag = SDKManager.Instance().IsRewardAdReady();

		//观看状态改变.
		if (ignorePreState || preAdStateFalg != adStateFlag)
		{
			SetAdState();
		}

	}

	[ContextMenu("SetAdState")]
	public void SetAdState()
	{
		ToggleActive(availableObject, adStateFlag);
		ToggleActive(noAvailableObject, !adStateFlag);
		// Recorded so that CheckAdState switches the objects only when readiness differs from the
		// state last shown.
		preAdStateFalg = adStateFlag;
	}

	public static void ToggleActive(GameObject target, bool active)
	{
		// SetActive is skipped when the object already has the wanted state.
		if (target != null && target.activeSelf != active)
		{
			target.SetActive(active);
		}
	}

	#region Button Event	
	public void OnClickWatchVideo()
	{
		if (onClickWatchVideoAnalyticsAction != null)
		{
			onClickWatchVideoAnalyticsAction();
		}
		AnalyticsEvent.LogEventCount(analyticsKeyWord, "tap times {0}");
		if (adStateFlag)
		{
			SDKManager.Instance().WatchRewardAd(this);
		}
		else
		{
			if (onNoAvailable != null)
			{
				onNoAvailable.Invoke();
			}
		}
	}
	#endregion	button Event

	//Callback From SDK
	public override void OnRewardAdCompleted()
	{
		AnalyticsEvent.LogEventCount(analyticsKeyWord, "success times {0}");
		CheckVidwoAdPreloadState();
		if (OnReward != null)
		{
			OnReward.Invoke();
		}
	}
}
