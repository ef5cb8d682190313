using System;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Counts a Text from one number to another on unscaled time. While counting it shows the whole
/// part (or the formatter's text); it ends on headStr + the target, as written without animation.
/// </summary>
public static class TextNumberChangeAnim
{
    public static void ChangeNumber(Text text, float oldNumber, float targetNumber, float duration, string headStr)
    {
        ChangeNumber(null, text, oldNumber, targetNumber, duration, headStr);
    }

    public static void ChangeNumber(Func<float, string> format, Text text, float oldNumber, float targetNumber, float duration, string headStr)
    {
        float value = oldNumber;
        text.text = headStr + (format != null ? format(value) : ((int)value).ToString());
        DOTween.To(() => value, x =>
        {
            value = x;
            text.text = headStr + (format != null ? format(value) : ((int)value).ToString());
        }, targetNumber, duration).SetUpdate(true).OnComplete(() =>
        {
            text.text = headStr + (format != null ? format(targetNumber) : targetNumber.ToString());
        });
    }
}
