/*
 * Runs a repeating limited-time offer cycle on Unix-second timestamps kept in PlayerPrefs: a wait
 * of waitTime, then an offer shown for showTime. On first launch it seeds both timestamps. Each
 * Update then does one of two things. While SpecialOfferTimerShowFlag is not 1, it keeps the offer
 * hidden and counts down to the next start. Otherwise it shows the offer and counts down to its
 * end. The flag and timestamps persist, so the cycle continues across sessions, and everything
 * stays hidden while PurchaseAllowableControl.allowable is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

public class SpecialOfferTime : MonoBehaviour {

    public const string menuAnalyticsName = "limited-time offers";

    // 距离上一次计算出显示限时优惠的倒数服的剩余时间。
    [SerializeField]
    double _lastRemainTime;

    double futureTime_24Hour;
    //剩余全局计时
    public const string lastRemainTime = "lastRemainTime";
    //显示中的活动结束时间
    public const string futureTime_30min = "futureTime_30min";

    //开启计时器
    public const string SpecialOfferTimerShowFlag = "SpecialOfferTimerShowFlag";

    public Text remainTime;
    public Text remainTime2;
    public Text remainShowTime;
    public GameObject special;

    public float waitTime = 3600f;//等待时间（秒）
    public float showTime = 1800f;//显示时间（秒）

    public static SpecialOfferTime single;

    [SerializeField]
    bool _isShowSpecialOffsetPanel;

    public bool hasChange = false;

    void Awake() {
        single = this;
    }

    private void Start() {

        special.GetComponent<UITween>().SetHide();

        // Hiding scales the object to zero and closes the panel, so the offer starts hidden before
        // any timer is read.
        hideSpecialOffer();

        if (PlayerPrefs.GetInt("fristStart_SpecialOffer", 0) == 0) {
            PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);

            PlayerPrefs.SetInt(SpecialOfferTimerShowFlag, 0);// 0 代表未启用特价倒数计时
            // Seeds the first offer start at now + waitTime and a provisional end at now +
            // showTime; the end is rewritten when that offer actually starts.
            PlayerPrefs.SetString(lastRemainTime, ((double)TotalSecondFormTimeStart() + waitTime).ToString());
            PlayerPrefs.SetString(futureTime_30min, ((double)TotalSecondFormTimeStart() + showTime).ToString());
        }

        // Caches the absolute start time of the next offer; Update reads it every frame and
        // rewrites it only when an offer starts.
        _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
    }

    void Update() {
        if (single == null) {
            single = this;
        }
        if (!PurchaseAllowableControl.allowable) {
            hideSpecialOffer();
            return;
        }
        //未启动显示计数器
        if (CanUpdateTime()) {
            hideSpecialOffer();

            // The difference gives the seconds left before the offer starts. For example, a start
            // stored as 4600 read at time 1010 gives 3590, shown as 59:50.
            float curRemainTime = (float)(_lastRemainTime - TotalSecondFormTimeStart());
            //显示倒数计时
            if (remainShowTime != null) {
                SetTime(remainShowTime, curRemainTime);
            }
            if (curRemainTime <= 0) {
                PlayerPrefs.SetInt(SpecialOfferTimerShowFlag, 1);// 1 代表开启特价倒数计时
                // The next start becomes now + showTime + waitTime, so the wait only counts after
                // this offer ends; with the defaults that is 5400 seconds away.
                PlayerPrefs.SetString(lastRemainTime, ((double)TotalSecondFormTimeStart() + showTime + waitTime).ToString());
                _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
                PlayerPrefs.SetString(futureTime_30min, ((double)TotalSecondFormTimeStart() + showTime).ToString());//新生成30分钟限时活动时间
            }
        }
        else//开启了计时器
        {
            showSpecialOffer();
            // The end time is parsed from PlayerPrefs every frame rather than cached.
            float endCountdown = (float)(double.Parse(PlayerPrefs.GetString(futureTime_30min)) - TotalSecondFormTimeStart());
            SetTime(remainTime, endCountdown);
            SetTime(remainTime2, endCountdown);
            if (endCountdown <= 0) {
                // Resetting the flag returns the next Update to the waiting branch, which counts
                // toward the start time stored when this offer began.
                PlayerPrefs.SetInt(SpecialOfferTimerShowFlag, 0);// 0 代表关闭特价倒数计时
                hideSpecialOffer();
            }
        }
    }

    public bool isShowSpecialOffsetPanel { get { return _isShowSpecialOffsetPanel; } private set { _isShowSpecialOffsetPanel = value; } }
    public void OnShow() {
        // Logs an open count under the analytics menu name before playing the show tween.
        AnalyticsEvent.LogEventCount(menuAnalyticsName, "open times {0}");
        isShowSpecialOffsetPanel = true;
        special.GetComponent<UITween>().ShowAllThisName();
    }
    public void OnClose() {
        isShowSpecialOffsetPanel = false;
        special.GetComponent<UITween>().HideAllThisName();
    }

    //检查是否启动计时器
    public bool CanUpdateTime() {
        // Any other value, including the default 0 when the key is missing, means the waiting
        // countdown is active.
        if (PlayerPrefs.GetInt(SpecialOfferTimerShowFlag) == 1) { return false; }

        return true;
    }
    //启动限时优惠
    public void showSpecialOffer() {
        // Visibility is handled by scale rather than SetActive, which keeps Update running while
        // the offer is hidden.
        if (transform.localScale != Vector3.one) {
            transform.localScale = Vector3.one;
        }
        // hasChange lets the offer switch to the next entry once per showing; hideSpecialOffer
        // clears it for the next cycle.
        if (!hasChange) {
            hasChange = true;
            SpecialChangeInTurn changeInTurn = special.GetComponent<SpecialChangeInTurn>();// 运行特惠车的切换类
            if (changeInTurn != null) {
                changeInTurn.ChangeNext();
            }
        }
    }
    /// <summary>
    /// 关闭限时优惠
    /// </summary>
    public void hideSpecialOffer() {
        isShowSpecialOffsetPanel = false;
        hasChange = false;
        // OnClose runs only when the object goes from shown to hidden, so calling this every frame
        // does not replay the hide tween.
        if (transform.localScale != Vector3.zero) {
            transform.localScale = Vector3.zero;
            OnClose();
        }
    }

    /// <summary>
    /// UI
    /// </summary>
    /// <param name="text">text item</param>
    /// <param name="time">second</param>
    public static void SetTime(Text text, float time) {
        if (text != null) {
            text.text = GetTimeString(time);
        }
    }

    /// <summary>
    /// Formats the time once, writes it to each non-null Text and logs the index of each null
    /// element.
    /// </summary>
    public static void SetTime(List<Text> timeText, float time) {
        string curTime = GetTimeString(time);
        for (int i = 0; i < timeText.Count; i++) {
            if (timeText[i] != null) {
                timeText[i].text = curTime;
            } else {
                Debug.LogError("timeText list has Null object in element index " + i);
            }
        }
    }

    private static string GetTimeString(float time) {
        // Negative times display as zero. Under an hour the format is MM:SS, so 125.7 becomes
        // 02:05. From an hour up it is HH:MM:SS, so 3725 becomes 01:02:05. The TimeSpan Hours
        // value drops whole days, so 90000 shows as 01:00:00.
        if (time < 0) {
            time = 0;
        }
        string thisTime = "";
        if (time < 3600) {
            int minutes = (int)(time / 60);
            int seconds = (int)(time - minutes * 60);
            thisTime = string.Format("{0:D2}:{1:D2}", minutes, seconds);
        } else {
            TimeSpan span = System.TimeSpan.FromSeconds(time);
            thisTime = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        }
        return thisTime;
    }

    static bool hasInitEpochStart = false;
    static DateTime epochStart;
    /// <summary>
    /// Returns whole seconds since the Unix epoch in UTC, truncated to int; the epoch DateTime is
    /// built on the first call and reused.
    /// </summary>
    public static int TotalSecondFormTimeStart() {
        if (!hasInitEpochStart) {
            epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            hasInitEpochStart = true;
        }

        return (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
    }
}
