/*
 * One row of a results screen showing a count, a ratio and the reward they give, plus an icon, a
 * label, a check flag and state tweens. ShowInfo stores the values and, if autoPlayNumAnim is set,
 * StartNumAnim runs. That counts the count and reward up from zero over numberAnimDuration with a
 * looping sound, then shows or hides the state tweens by isCheck. Rows of type TimeSeperateInfo
 * print numbers as minutes and seconds. The static overloads apply the same call to every row in a
 * list whose infoType matches, so several rows can share a type.
 */
using System.Collections.Generic;
using DG.Tweening;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public class ResultInfoDetail : MonoBehaviour
{
    /// <summary>
    /// Selects which rows the static helpers reach, and whether numbers are shown as time.
    /// </summary>
    public ResultInfoDetailType infoType;
    public float numberAnimDuration;
    public bool autoPlayNumAnim;
    public ImageSpriteSizeSetter iconImage;
    public Text labelInfo;
    /// <summary>
    /// The head strings are put in front of each number; the ratio gets "x" by default.
    /// </summary>
    public string countInfoHead;
    public float countInfoValue;
    public Text countInfo;
    public float ratioInfoValue;
    public Text ratioInfo;
    public string ratioInfoHead = "x";
    public float rewardInfoValue;
    public Text rewardInfo;
    public string rewardInfoHead = "";
    public bool isCheck;
    public UITween checkFlagTween;
    public List<UITween> stateTweens = new List<UITween>();
    /// <summary>
    /// Sound played while the numbers count; an empty name turns the sound off.
    /// </summary>
    public string numbeAnimSound = "ScoreLoop";

    public void SetIcon(string iconPath)
    {
        if (iconImage != null)
        {
            iconImage.SetSprite(UnlockTypePanel.GetIcon(iconPath));
        }
    }

    public void SetIcon(Sprite iconSprite)
    {
        if (iconImage != null)
        {
            iconImage.SetSprite(iconSprite);
        }
    }

    public void Init()
    {
        // Count and reward are reset to zero, while the ratio already shows its stored value.
        ChangeNumber(countInfo, 0, 0, countInfoHead, 0);
        ChangeNumber(ratioInfo, 0, ratioInfoValue, ratioInfoHead, 0);
        ChangeNumber(rewardInfo, 0, 0, rewardInfoHead, 0);
        if (checkFlagTween != null)
        {
            checkFlagTween.SetShow();
        }
        UITween.SetTweenShow(stateTweens);
    }

    public void ShowInfo(string label)
    {
        if (labelInfo != null)
        {
            labelInfo.text = label;
        }
    }

    public void ShowInfo(float countValue, float ratioValue, int multi = 1)
    {
        countInfoValue = countValue;
        // The multiplier scales the ratio and the reward but not the count. Example: count 37,
        // ratio 1.5 and multi 2 give ratio 3 and reward (int)55.5 = 55, times 2 = 110.
        ratioInfoValue = ratioValue * multi;
        // The product is truncated to a whole number before the multiplier is applied.
        rewardInfoValue = (int)(countValue * ratioValue) * multi;
        if (autoPlayNumAnim)
        {
            StartNumAnim();
        }
    }

    public void SetCheckFlag(bool flag)
    {
        isCheck = flag;
        UnlockTypePanel.ToggleOjectActive(checkFlagTween, isCheck);
    }

    public void PlayTargetStateTween(float delay)
    {
        // Passing true makes the delay ignore Unity's time scale.
        DOVirtual.DelayedCall(delay, () => { PlayTargetStateTween(); }, true);
    }

    public void PlayTargetStateTween()
    {
        if (isCheck)
        {
            UITween.ShowTween(stateTweens, true);
        }
        else
        {
            UITween.HideTween(stateTweens, true);
        }
    }

    public void StartNumAnim()
    {
        // The ratio is written straight away; only the count and the reward are animated.
        ChangeNumber(countInfo, 0, countInfoValue, countInfoHead, numberAnimDuration);
        ChangeNumber(ratioInfo, 0, ratioInfoValue, ratioInfoHead, 0);
        ChangeNumber(rewardInfo, 0, rewardInfoValue, rewardInfoHead, numberAnimDuration);
        if (numberAnimDuration > 0 && !string.IsNullOrEmpty(numbeAnimSound))
        {
            // The sound starts now and is stopped after the same duration the numbers take.
            PlayNumberChangeSound(0);
            DOVirtual.DelayedCall(numberAnimDuration, () => { StopNumberChangeSound(); }, true);
        }
        // The state tweens start once counting has finished.
        PlayTargetStateTween(numberAnimDuration);
    }

    public void PlayNumberChangeSound(float delay = 0.5f)
    {
        SoundSetting.PlaySound(numbeAnimSound, 1.0f, 1.0f, delay);
    }

    public void StopNumberChangeSound()
    {
        SoundSetting.StopSound(numbeAnimSound);
    }

    public void ChangeNumber(Text text, float oldNumber, float targetNumber, string headStr, float duration)
    {
        if (text == null)
        {
            return;
        }
        // With no positive duration or an inactive text, the final value is written at once and
        // oldNumber is ignored.
        if (duration <= 0 || !text.gameObject.activeSelf || !text.gameObject.activeInHierarchy)
        {
            if (infoType == ResultInfoDetailType.TimeSeperateInfo)
            {
                text.text = headStr + GetTimeText(targetNumber);
            }
            else
            {
                text.text = headStr + targetNumber;
            }
            return;
        }
        if (infoType == ResultInfoDetailType.TimeSeperateInfo)
        {
            // GetTimeText is passed in so every animated value is formatted as time.
            TextNumberChangeAnim.ChangeNumber(GetTimeText, text, oldNumber, targetNumber, duration, headStr);
        }
        else
        {
            TextNumberChangeAnim.ChangeNumber(text, oldNumber, targetNumber, duration, headStr);
        }
    }

    public static string GetTimeText(float value)
    {
        // Example: 125.7 gives 2 minutes and 5 seconds, shown as "02:05"; 6000 or more gives
        // three-digit minutes.
        int minutes = (int)(value / 60);
        int seconds = (int)(value - minutes * 60);
        return minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    /// <summary>
    /// This and the following static helpers loop over the whole list and act only on rows of the
    /// given type; they do nothing if none match.
    /// </summary>
    public static void SetIcon(List<ResultInfoDetail> infoDetails, ResultInfoDetailType infoType, string iconPath)
    {
        for (int index = 0; index < infoDetails.Count; index++)
        {
            if (infoDetails[index].infoType == infoType)
            {
                infoDetails[index].SetIcon(iconPath);
            }
        }
    }

    public static void SetIcon(List<ResultInfoDetail> infoDetails, ResultInfoDetailType infoType, Sprite iconSprite)
    {
        for (int index = 0; index < infoDetails.Count; index++)
        {
            if (infoDetails[index].infoType == infoType)
            {
                infoDetails[index].SetIcon(iconSprite);
            }
        }
    }

    /// <summary>
    /// Resets every row in the list, whatever its type.
    /// </summary>
    public static void Init(List<ResultInfoDetail> infoDetails)
    {
        for (int index = 0; index < infoDetails.Count; index++)
        {
            infoDetails[index].Init();
        }
    }

    public static void ShowInfo(List<ResultInfoDetail> infoDetails, ResultInfoDetailType infoType, string label)
    {
        for (int index = 0; index < infoDetails.Count; index++)
        {
            if (infoDetails[index].infoType == infoType)
            {
                infoDetails[index].ShowInfo(label);
            }
        }
    }

    /// <summary>
    /// Each matching row gets the same values, so each computes the same reward.
    /// </summary>
    public static void ShowInfo(List<ResultInfoDetail> infoDetails, ResultInfoDetailType infoType, float countValue, float ratioValue, int multi = 1)
    {
        for (int index = 0; index < infoDetails.Count; index++)
        {
            if (infoDetails[index].infoType == infoType)
            {
                infoDetails[index].ShowInfo(countValue, ratioValue, multi);
            }
        }
    }

    public static void SetCheckFlag(List<ResultInfoDetail> infoDetails, ResultInfoDetailType infoType, bool flag)
    {
        for (int index = 0; index < infoDetails.Count; index++)
        {
            if (infoDetails[index].infoType == infoType)
            {
                infoDetails[index].SetCheckFlag(flag);
            }
        }
    }
}
