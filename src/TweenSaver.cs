/*
 * Holds a reference to a UITween, with no behaviour of its own.
 */
using DG.Tweening;
using UnityEngine;
using milaTor.Widget;

public class TweenSaver : MonoBehaviour
{
    public UITween tween;
}
