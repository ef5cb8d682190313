/*
 * Grows a UI element to scaleTarget while a pointer is held on it, and shrinks it back to oldScale
 * when the pointer is released or leaves, using DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class ButtonScaleTween : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public Vector3 scaleTarget = new Vector3(1.1f, 1.1f, 1.1f);
    public float tweenTime = 0.3f;
    public Ease ease = Ease.OutExpo;
    public Button buttonItem;
    public Vector3 oldScale = Vector3.one;
    public Transform _transform;

    private void Start()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        TweenScale(scaleTarget);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        TweenScale(oldScale);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TweenScale(oldScale);
    }

    private void TweenScale(Vector3 scale)
    {
        // The tween is skipped if a linked button is disabled or not interactable. With no button
        // linked, only this component's own enabled flag is checked.
        if ((this.buttonItem != null) && (!this.buttonItem.enabled || !this.buttonItem.interactable))
        {
            return;
        }
        if (!base.enabled)
        {
            return;
        }
        if (this._transform == null)
        {
            // SetUpdate(true) runs the tween on unscaled time, so it still plays when
            // Time.timeScale is zero.
            base.transform.DOScale(scale, tweenTime).SetEase(ease).SetUpdate(true);
        }
        else
        {
            _transform.DOScale(scale, tweenTime).SetEase(ease).SetUpdate(true);
        }
    }
}
