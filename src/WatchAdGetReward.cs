/*
 * Manages a reward-ad button that, after watchTimes completed ads, gives way to a wait button with
 * a countdown of waitTime seconds. The count and the deadline are kept in PlayerPrefs under keys
 * prefixed by keyWord, so they survive restarts. The deadline is stored as a string of seconds
 * derived from DateTime ticks. Start restores this state, Update counts down and picks the active
 * button, and OnRewardAdCompleted counts each ad and sets the deadline.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using UnityEngine.UI;

/// <summary>
/// Watch ad button.
/// </summary>
public class WatchAdGetReward : SDKComponent
{
	public string analyticsKeyWord = "";
	public bool sendAnalyticsEvnet = true;

	[Header("观看广告的按钮.")]
	public Button watchAdButton;
	[Header("等待广告的按钮.")]
	public Button waitAdButton;
	[Header("没广告的按钮.")]
	public Button noAdButton;
	[Header("剩余时间的文本对象.")]
	public Text text;
	public bool autoAddWatchAdButtonEffect = true;

	public WatchAdEvent OnReward = new WatchAdEvent();

	public string keyWord = "";
	[Header("看多少次隔十分钟.")]
	public int watchTimes = 3;
	[Header("隔多少秒.")]
	public float waitTime = 600;

	private bool nowAdState;
	private bool wait;
	private double lastTime;

	[Serializable]
	public class WatchAdEvent : UnityEvent
	{
	}

	void Start()
	{
		if (autoAddWatchAdButtonEffect)
		{
			if (watchAdButton != null)
			{
				watchAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>();
			}

			if (waitAdButton != null)
			{
				waitAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;
			}

			if (noAdButton != null)
			{
				noAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;
			}
		}
			
		watchAdButton.onClick.AddListener(OnWatchVideo);

		nowAdState = SDKManager.Instance().IsRewardAdReady();


		if (PlayerPrefs.GetInt(keyWord + "CanWatch", 1) == 1)
		{
			wait = false;
		}
		else
		{
			// CanWatch is set to 0 only in OnRewardAdCompleted, right after LastReTime is written.
			lastTime = double.Parse(PlayerPrefs.GetString(keyWord + "LastReTime"));
			wait = true;
		}

		FreshButtonState();

	}

	void Update()
	{
		nowAdState = SDKManager.Instance().IsRewardAdReady();
		if (wait)
		{
			// Time is counted in seconds since 0001-01-01, so it runs on across a new year, and secondsLeft
			// is the seconds left. For example, 125 seconds left shows "02:05".
			float secondsLeft = (float)(lastTime - System.DateTime.Now.Ticks / (double)System.TimeSpan.TicksPerSecond);
			int minutes = (int)(secondsLeft / 60);
			int seconds = (int)(secondsLeft - minutes * 60);


			if (text != null)
				text.text = minutes.ToString("00") + ":" + seconds.ToString("00");
			// When the deadline passes, the watch button is allowed again. CanWatchTimes was
			// already reset to 0 when the wait began.
			if (secondsLeft <= 0)
			{
				wait = false;
				PlayerPrefs.SetInt(keyWord + "CanWatch", 1);
			}
		}

		FreshButtonState();

		// keepTime counts down in unscaled time, so the guard also expires while Time.timeScale is
		// 0.
		if (keepTime > 0)
		{
			keepTime -= Time.unscaledDeltaTime;
		}
	}

	[ContextMenu("FreshButtonState")]
	void FreshButtonState()
	{
		// Exactly one button is active: wait wins over readiness, and otherwise readiness picks
		// the watch button or the no-ad button.
		ToggleButton(watchAdButton, nowAdState && !wait);
		ToggleButton(noAdButton, !nowAdState && !wait);
		ToggleButton(waitAdButton, wait);
	}

	public static void ToggleButton(Button target, bool active)
	{
		if (target != null && target.gameObject.activeSelf != active)
		{
			target.gameObject.SetActive(active);
		}
	}

	#region Button Event

	public void OnWatchVideo()
	{
		if (!string.IsNullOrEmpty(analyticsKeyWord))
		{
			AnalyticsEvent.LogEventCount(analyticsKeyWord + " tap times {0}");
		}
		SDKManager.Instance().WatchRewardAd(this);
	}
	#endregion	button Event
	private float keepTime = 0;
	//Callback From SDK
	public override void OnRewardAdCompleted()
	{
		if (!string.IsNullOrEmpty(analyticsKeyWord))
		{
			AnalyticsEvent.LogEventCount(analyticsKeyWord + " success times {0}");
		}
		UnityEngine.Debug.Log(this.gameObject.name + "OnRewardAdCompleted");
		// A completion that arrives within 0.5 seconds of a counted one is ignored, so a repeated
		// callback counts only once. The analytics above still log it.
		if (keepTime > 0)
		{
			return;
		}
		keepTime = 0.5f;
		// The deadline is now plus waitTime in the same units (seconds since 0001-01-01).
		PlayerPrefs.SetString(keyWord + "LastReTime", (System.DateTime.Now.Ticks / (double)System.TimeSpan.TicksPerSecond + waitTime) + "");
		// Each counted ad advances CanWatchTimes. With watchTimes 3, the third ad resets the count
		// and starts the wait. LastReTime is written on every ad but is read as a deadline only
		// while waiting.
		PlayerPrefs.SetInt(keyWord + "CanWatchTimes", PlayerPrefs.GetInt(keyWord + "CanWatchTimes", 0) + 1);
		if (PlayerPrefs.GetInt(keyWord + "CanWatchTimes", 0) >= watchTimes)
		{
			PlayerPrefs.SetInt(keyWord + "CanWatch", 0);
			PlayerPrefs.SetInt(keyWord + "CanWatchTimes", 0);
			wait = true;
		}
		else
		{
			wait = false;
		}

		nowAdState = SDKManager.Instance().IsRewardAdReady();
		lastTime = double.Parse(PlayerPrefs.GetString(keyWord + "LastReTime"));
		FreshButtonState();

		if (OnReward != null)
		{
			OnReward.Invoke();
		}
	}
}
