/*
 * Drives a single UI or sprite property (anchored or local position, rotation, scale, size delta,
 * color, canvas-group alpha, image fill, or a position along a color gradient) between a
 * show-start value, a show-target value and a hide value, using DOTween. Show and Hide animate
 * toward the target or hide value, while SetShow, SetTarget and SetHide jump there at once and
 * kill the running tween. Enabled instances register in a static list, so static methods can reach
 * every component that shares a tweenName. When a tween completes, TweenOver raises the events,
 * applies the configured active state, and can start a further named tween.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace milaTor.Widget
{
    /// <summary>
    /// Each instance animates only the property chosen by tweenType, so the GameObject must carry
    /// the component that property needs, such as a RectTransform, a Graphic, an Image, a
    /// CanvasGroup or a SpriteRenderer.
    /// </summary>
    public class UITween : MonoBehaviour
    {
        #region Parameter
        /// <summary>
        /// Selects the switch branch taken by Show, Hide, SetShow, SetTarget, SetHide and the
        /// Update*Value methods, and with it which start, target and hide fields are read or
        /// written.
        /// </summary>
        public UITweenType tweenType;
        /// <summary>
        /// Group key for the static by-name methods, which match components whose tweenName equals
        /// the id exactly; any number of components may share one name and act together.
        /// </summary>
        public string tweenName;
        /// <summary>
        /// Duration in seconds of a single loop; with showLoopTime 2 and showTime 0.5 the tween
        /// runs for one second after its delay.
        /// </summary>
        public float showTime = 0.5f;
        public float hideTime = 0.5f;
        /// <summary>
        /// Applied to the tween through SetDelay and to the delayed start message and start event,
        /// so those fire as the motion begins rather than when Show is called.
        /// </summary>
        public float showDelayTime;
        public float hideDelayTime;
        public Ease showEase = Ease.Linear;
        /// <summary>
        /// When true, Show eases with showAnimationCurve and showEase is ignored; useHideAnmation
        /// does the same for Hide with hideAnimationgCurve.
        /// </summary>
        public bool useShowAnmation = false;
        public bool useHideAnmation = false;
        public AnimationCurve showAnimationCurve = new AnimationCurve();
        public AnimationCurve hideAnimationgCurve = new AnimationCurve();
        public Ease hideEase = Ease.Linear;
        /// <summary>
        /// Passed to SetUpdate and to the delayed calls; when true they advance on unscaled time
        /// and keep running while Time.timeScale is 0.
        /// </summary>
        public bool ignoreTimeScale = true;
        public LoopType showLoopType;
        public LoopType hideLoopType;
        /// <summary>
        /// Loop count handed to SetLoops; with -1 the tween repeats forever and never completes, so
        /// TweenOver, the over event and any chained tween never run.
        /// </summary>
        public int showLoopTime = 1;
        public int hideLoopTime = 1;
        /// <summary>
        /// Checked once in Start: autoPlay runs Show on this component only, while autoPlayThisID
        /// runs the static ShowTween for every registered component with the same tweenName.
        /// </summary>
        public bool autoPlay = false;
        public bool autoPlayThisID = false;
        /// <summary>
        /// Set when Show or Hide builds a tween and cleared by TweenOver or by any Set* method;
        /// GetIsTweening reads it across the registry.
        /// </summary>
        public bool isTweening = false;
        /// <summary>
        /// When true, the start value is not forced before tweening and SetRelative makes the end
        /// value an offset from the current one: a position of (10,0,0) with showTargetPosition
        /// (0,50,0) ends at (10,50,0).
        /// </summary>
        public bool isRelated = false;
        /// <summary>
        /// Chooses between RectTransform.anchoredPosition3D (false) and Transform.localPosition
        /// (true) for the uiPosition type and the GetPositionValue property.
        /// </summary>
        public bool isTransfromPosition = false;
        /// <summary>
        /// Routes every color read and write to the SpriteRenderer when true and to the Graphic
        /// when false.
        /// </summary>
        public bool isSprite = false;
        /// <summary>
        /// Set as a pair by the play methods; SetActive reads them to choose showActive or
        /// hideActive, and the static methods with ingorePreState false read them to skip
        /// components already in the requested state.
        /// </summary>
        public bool isShow = false;
        public bool isHide = false;
        /// <summary>
        /// When true and not relative, Hide first snaps the property to the show-target value, so
        /// the hide motion always starts from the shown end.
        /// </summary>
        public bool isHideFromTarget = true;
        /// <summary>
        /// Enables the follow-up step in TweenOver; without it the next-ID fields below are never
        /// read.
        /// </summary>
        public bool useTweenOverCall = false;
        /// <summary>
        /// Name passed to the static ShowTween or HideTween after a show completes; an empty string
        /// disables the step, and naming this component's own tweenName replays it each time it
        /// completes.
        /// </summary>
        public string ShowOverNextIDToPlayer = "";
        public string HideOverNextIDToPlayer = "";
        /// <summary>
        /// Seconds to wait before the follow-up; exactly 0 runs it synchronously inside TweenOver.
        /// </summary>
        public float ShowOverNextIDToPlayerDelay;
        public float HideOverNextIDToPlayerDelay;
        /// <summary>
        /// Chooses whether the follow-up after a completed show plays Show (true) or Hide (false)
        /// on the named group; HideOverIsUseShow does the same after a completed hide.
        /// </summary>
        public bool showOverIsUseShow = true;
        public bool HideOverIsUseShow = true;
        /// <summary>
        /// Each property kind keeps a trio: the show-start value, which Show begins from; the
        /// show-target value, where Show ends and from which Hide starts; and the hide value, where
        /// Hide ends.
        /// </summary>
        public Vector3 showStartPosition;
        public Vector3 showTargetPosition;
        public Vector3 hidePosition;
        public Vector3 showStartAngle;
        public Vector3 showTargetAngle;
        public Vector3 hideAngle;
        public Vector3 showStartScale;
        public Vector3 showTargetScale;
        public Vector3 hideScale;
        public Vector2 showStartSize;
        public Vector2 showTargetSize;
        public Vector2 hideSize;
        public Color showStartColor;
        public Color showTargetColor;
        public Color hideColor;
        /// <summary>
        /// CanvasGroup alpha trio, used only when a CanvasGroup is present on the GameObject.
        /// </summary>
        public float startAlpha, showTargetAlpha, hideAlpha;
        /// <summary>
        /// Image.fillAmount trio for the FillAmount type.
        /// </summary>
        public float startFillAmont, showTargetFillAmont, hideFillAmont;
        /// <summary>
        /// Position in [0,1] at which colorGradient is evaluated; the uiColorGradient tween
        /// animates this float and writes the evaluated color on every update.
        /// </summary>
        [Range(0f, 1f)]
        public float currentGradient;
        [SerializeField]
        public Gradient colorGradient = new Gradient();
        [Range(0f, 1f)]
        public float showStartColorGradient;
        [Range(0f, 1f)]
        public float showTargetColorGradient;
        [Range(0f, 1f)]
        public float hideColorGradient;
        /// <summary>
        /// Active state given to rootTarget by SetActive when the component ends in the hidden
        /// state (hideActive) or the shown state (showActive).
        /// </summary>
        public bool hideActive;
        public bool showActive = true;
        /// <summary>
        /// GameObject whose active flag Show, Hide and SetActive control; when it is unassigned, no
        /// activation changes happen.
        /// </summary>
        public GameObject rootTarget;
        private UITween m_handler;
        /// <summary>
        /// Values of tweenType; each one maps to one case in every switch of this class.
        /// </summary>
        public enum UITweenType
        {
            uiPosition,
            uiScale,
            uiRotate,
            uiRectTransfrom,
            uiColor,
            CanvasGroupAlpha,
            FillAmount,
            uiColorGradient
        }

        public UITween GetTweenHandler()
        {
            return m_handler;
        }
        /// <summary>
        /// One-shot callback run by TweenOver; after it runs the field is set to null, which also
        /// drops any callback assigned while it was running.
        /// </summary>
        public Action OverCallBack = null;
        [SerializeField]
        public UnityEvent TweenStartEvent = new UnityEvent();
        [SerializeField]
        public UnityEvent TweenOverEvent = new UnityEvent();
        #endregion
        #region Unity_Method
        /// <summary>
        /// Holds only the tween most recently built by Show or Hide, so that OnDestroy can kill it;
        /// earlier tweens are not tracked here.
        /// </summary>
        private Tweener waitForDestroyTweener;
        /// <summary>
        /// Applies the serialized isShow or isHide state to rootTarget before any tween runs, so a
        /// component saved in the hidden state starts with hideActive applied.
        /// </summary>
        private void Awake()
        {
            isTweening = false;
            SetActive();
        }
        /// <summary>
        /// Runs after Awake and after OnEnable has registered this component, so the by-name call
        /// in the autoPlayThisID branch can already find it.
        /// </summary>
        void Start()
        {
            if (autoPlay)
            {
                Show();
            }
            if(autoPlayThisID)
            {
                ShowTween(tweenName);
            }              
        }
        /// <summary>
        /// Kills the last tween so it stops touching this component's properties once the component
        /// is destroyed; the delayed calls are guarded instead by their own this != null checks.
        /// </summary>
        private void OnDestroy()
        {
            LogInfo(OnDestroy);
            if (waitForDestroyTweener != null)
                waitForDestroyTweener.Kill();
        }
        /// <summary>
        /// Deregistering on disable means the play-mode by-name methods reach only enabled
        /// components.
        /// </summary>
        private void OnDisable()
        {
            RemoveTweenFromList(this);
        }
        private void OnEnable()
        {
            AddTweenToList(this);
        }
        /// <summary>
        /// Leaves rootTarget unchanged when neither flag is set; when both are set, the isHide
        /// branch runs last and hideActive wins.
        /// </summary>
        void SetActive()
        {
            if (rootTarget)
            {
                if (isShow)
                {
                    rootTarget.SetActive(showActive);
                }
                if(isHide)
                {
                    rootTarget.SetActive(hideActive);
                }
            }
        }
        #endregion
        #region UI Component
        /// <summary>
        /// Lazily filled caches; each getter runs GetComponent again while the cached reference
        /// compares equal to null, which in Unity includes a destroyed component.
        /// </summary>
        private RectTransform rectTransform;
        private Graphic graphic;
        private Image _uiImage;
        private CanvasGroup canvasGroup;
        private SpriteRenderer spriteRenderer;
        /// <summary>
        /// Returns null when no RectTransform exists, so callers for the RectTransform-based types
        /// need one on the GameObject.
        /// </summary>
        public RectTransform GetRectTrandform()
        {
            if (rectTransform == null)
                rectTransform = GetComponent<RectTransform>();
            return rectTransform;
        }
        public Graphic GetImage()
        {
            if (graphic == null)
                graphic = GetComponent<Graphic>();
            return graphic;
        }
        public Image GetUIImage()
        {
            if (_uiImage == null)
                _uiImage = GetComponent<Image>();
            return _uiImage;
        }
        /// <summary>
        /// Same routing as GetColorValue: the SpriteRenderer color when isSprite is set, the
        /// Graphic color otherwise.
        /// </summary>
        public Color uIComponentColor
        {
            get {
                if (!isSprite)
                    return GetImage().color;
                else
                    return GetSpriteRender().color;
            }
            set
            {
                if (!isSprite)
                    GetImage().color = value;
                else
                    GetSpriteRender().color = value;
            }
        }
        /// <summary>
        /// Pushes colorGradient sampled at currentGradient onto the color target; it is used as the
        /// OnUpdate handler of gradient tweens and by the GradientValue setter.
        /// </summary>
        public void UpdateCurrentGradientColorValue()
        {
            uIComponentColor = colorGradient.Evaluate(currentGradient);
        }
        public CanvasGroup GetCanvasGroup()
        {
            if (canvasGroup == null)
                canvasGroup = GetComponent<CanvasGroup>();
            return canvasGroup;
        }
        /// <summary>
        /// Ensures a CanvasGroup exists before the Update*Value methods read AlphaValue; the new
        /// component is picked up by the next GetCanvasGroup call because the cache is still null.
        /// </summary>
        public void CheckAndAddCanvasGroup()
        {
            if (GetCanvasGroup() == null)
                gameObject.AddComponent<CanvasGroup>();
        }
        public SpriteRenderer GetSpriteRender()
        {
            if (spriteRenderer == null)
                spriteRenderer = GetComponent<SpriteRenderer>();
            return spriteRenderer;
        }
        #endregion
        #region Play_Method
        /// <summary>
        /// Activates rootTarget, marks the shown state, schedules the show message and start event
        /// after showDelayTime, then builds a tween from the show-start value (unless relative)
        /// toward the show-target value; the tween ends in TweenOver.
        /// </summary>
        public void Show()
        {
            LogInfo(Show);
            // rootTarget is switched on so the motion is visible; TweenOver later calls SetActive,
            // which applies showActive.
            if (rootTarget)
                rootTarget.SetActive(true);
            isShow = true;
            isHide = false;
            // The delayed call outlives a destroyed component, so the this != null check, which
            // uses Unity's overloaded null comparison, stops SendMessage on a destroyed object;
            // DontRequireReceiver keeps it silent when no script handles the message.
            DOVirtual.DelayedCall(showDelayTime, () =>
            {
                if (this != null)
                {
                    SendMessage("YILIUIShow", SendMessageOptions.DontRequireReceiver);
                }
            }, ignoreTimeScale);
            DOVirtual.DelayedCall(showDelayTime, () => { if (this != null) DoTweenStartEvent(); }, ignoreTimeScale);
            // Stays null when a case builds nothing, for example CanvasGroupAlpha without a
            // CanvasGroup; then no ease is set, TweenOver never runs and isTweening is not set.
            Tweener currentTween = null;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        // Snapping to the start value first makes each Show replay the full
                        // motion, even if an earlier tween left the property midway.
                        if(!isRelated)
                            GetRectTrandform().anchoredPosition3D = showStartPosition;
                        currentTween = GetRectTrandform().DOAnchorPos3D(showTargetPosition, showTime, false)
                        .SetDelay(showDelayTime)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if(!isRelated)
                            transform.localPosition = showStartPosition;
                        currentTween = transform.DOLocalMove(showTargetPosition, showTime, false)
                        .SetDelay(showDelayTime)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiRotate:
                    if(!isRelated)
                        transform.localEulerAngles = showStartAngle;
                    // RotateMode.Fast takes the shortest way, so going from 0 to 270 degrees on an
                    // axis turns 90 degrees backward rather than 270 forward.
                    currentTween = transform.DOLocalRotate(showTargetAngle, showTime, RotateMode.Fast)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetDelay(showDelayTime)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiScale:
                    if(!isRelated)
                        transform.localScale = showStartScale;
                    currentTween = transform.DOScale(showTargetScale, showTime)
                        .SetDelay(showDelayTime)
                        .SetUpdate(ignoreTimeScale)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiRectTransfrom:
                    if(!isRelated)
                        GetRectTrandform().sizeDelta = showStartSize;
                    currentTween = GetRectTrandform().DOSizeDelta(showTargetSize, showTime, false)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetDelay(showDelayTime)
                        .SetRelative(isRelated)
                        .SetUpdate(ignoreTimeScale)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiColor:
                    // isSprite picks the SpriteRenderer; otherwise any Graphic, such as an Image
                    // or a Text, is tinted.
                    if (!isSprite)
                    {
                        if (!isRelated)
                            GetImage().color = showStartColor;
                        currentTween = GetImage().DOColor(showTargetColor, showTime)
                        .SetDelay(showDelayTime)
                        .SetUpdate(ignoreTimeScale)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                            GetSpriteRender().color = showStartColor;
                        currentTween = GetSpriteRender().DOColor(showTargetColor, showTime)
                        .SetDelay(showDelayTime)
                        .SetUpdate(ignoreTimeScale)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    // Without a CanvasGroup this type builds no tween; UpdateShowStartValue,
                    // UpdateTargetValue and UpdateHideValue add one.
                    if (GetCanvasGroup())
                    {

                        if(!isRelated)
                            GetCanvasGroup().alpha = startAlpha;
                        currentTween = GetCanvasGroup().DOFade(showTargetAlpha, showTime)
                      .SetDelay(showDelayTime)
                      .SetUpdate(ignoreTimeScale)
                      .SetLoops(showLoopTime, showLoopType)
                      .SetRelative(isRelated)
                      .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.FillAmount:
                    if (!isRelated)
                        GetUIImage().fillAmount = startFillAmont;
                    currentTween = GetUIImage().DOFillAmount(showTargetFillAmont, showTime)
                  .SetDelay(showDelayTime)
                  .SetUpdate(ignoreTimeScale)
                  .SetLoops(showLoopTime, showLoopType)
                  .SetRelative(isRelated)
                  .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiColorGradient:
                    // GradientValue both stores the start position and applies its color right
                    // away, so the first frame already shows the start color.
                    if(!isRelated)
                        GradientValue = showStartColorGradient;
                    // DOTween.To animates the plain float currentGradient through a getter and a
                    // setter, and OnUpdate turns each new value into a color; SetId(this) gives
                    // the tween an id that DOTween.Kill(this) in the Set* methods can find,
                    // because it has no component target for DOKill.
                    currentTween = DOTween.To(() => currentGradient, x => currentGradient = x, showTargetColorGradient, showTime)
                     .SetDelay(showDelayTime)
                     .OnUpdate(UpdateCurrentGradientColorValue)
                     .SetId(this)
                     .SetUpdate(ignoreTimeScale)
                     .SetLoops(showLoopTime, showLoopType)
                     .SetRelative(isRelated)
                     .OnComplete(TweenOver);
                    isTweening = true;
                    break;
            }
            // The ease is set after the chain is built; an AnimationCurve replaces the Ease value
            // when useShowAnmation is true.
            if (currentTween != null)
            {
                if (useShowAnmation)
                    currentTween.SetEase(showAnimationCurve);
                else
                    currentTween.SetEase(showEase);
            }
            // Overwrites the previous reference; an older tween still running is no longer tracked
            // for OnDestroy.
            waitForDestroyTweener = currentTween;
        }
        public void PerformOnHideTweens(Action callBack = null)
        {
            Hide();
        }

        /// <summary>
        /// Mirror of Show using the hide fields and hide timing; it sends the hide message after
        /// hideDelayTime but raises no start event, and isHideFromTarget decides whether the motion
        /// starts from the show-target value.
        /// </summary>
        public void Hide()
        {
            LogInfo(Hide);
            // Switched on even when hiding, so the outgoing motion is visible; SetActive in
            // TweenOver then applies hideActive, for example switching the root off once the hide
            // finishes.
            if (rootTarget)
                rootTarget.SetActive(true);
            isShow = false;
            isHide = true;
            DOVirtual.DelayedCall(hideDelayTime, () =>
            {
                if (this != null)
                {
                    SendMessage("YILIUIHide", SendMessageOptions.DontRequireReceiver);
                }
            }, ignoreTimeScale);
            Tweener currentTween = null;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        // Both conditions are needed: with isRelated set, the hide value is an
                        // offset from wherever the property currently is, so a snap first would
                        // change where it ends.
                        if (!isRelated && isHideFromTarget)
                            GetRectTrandform().anchoredPosition3D = showTargetPosition;
                        currentTween = GetRectTrandform().DOAnchorPos3D(hidePosition, hideTime, false)
                        .SetDelay(hideDelayTime)
                        .SetLoops(hideLoopTime, hideLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated && isHideFromTarget)
                            transform.localPosition = showTargetPosition;
                        currentTween = transform.DOLocalMove(hidePosition, hideTime, false)
                         .SetDelay(hideDelayTime)
                         .SetLoops(hideLoopTime, hideLoopType)
                         .SetUpdate(ignoreTimeScale)
                         .SetRelative(isRelated)
                         .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiRotate:
                    if (!isRelated && isHideFromTarget)
                        transform.localEulerAngles = showTargetAngle;
                    currentTween = transform.DOLocalRotate(hideAngle, hideTime, RotateMode.Fast)
                        .SetLoops(hideLoopTime, hideLoopType)
                        .SetDelay(hideDelayTime)
                        .SetRelative(isRelated)
                        .SetUpdate(ignoreTimeScale)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiScale:
                    if (!isRelated && isHideFromTarget)
                        transform.localScale = showTargetScale;
                    currentTween = transform.DOScale(hideScale, hideTime)
                        .SetDelay(hideDelayTime)
                        .SetLoops(hideLoopTime, hideLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiRectTransfrom:
                    if (!isRelated && isHideFromTarget)
                        GetRectTrandform().sizeDelta = showTargetSize;
                    currentTween = GetRectTrandform().DOSizeDelta(hideSize, hideTime, false)
                        .SetLoops(hideLoopTime, hideLoopType)
                        .SetDelay(hideDelayTime)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        if (!isRelated && isHideFromTarget)
                            GetImage().color = showTargetColor;
                        currentTween = GetImage().DOColor(hideColor, hideTime)
                        .SetDelay(hideDelayTime)
                        .SetLoops(hideLoopTime, hideLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated && isHideFromTarget)
                            GetSpriteRender().color = showTargetColor;
                        currentTween = GetSpriteRender().DOColor(hideColor, hideTime)
                        .SetDelay(hideDelayTime)
                        .SetLoops(hideLoopTime, hideLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    // With no CanvasGroup nothing is tweened and TweenOver is not called.
                    if (GetCanvasGroup())
                    {
                        if (!isRelated && isHideFromTarget)
                            GetCanvasGroup().alpha = showTargetAlpha;
                        currentTween = GetCanvasGroup().DOFade(hideAlpha, hideTime)
                             .SetDelay(hideDelayTime)
                             .SetLoops(hideLoopTime, hideLoopType)
                             .SetUpdate(ignoreTimeScale)
                             .SetRelative(isRelated)
                             .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.FillAmount:
                    // With no Image component this case builds no tween.
                    if (GetUIImage())
                    {
                        if (!isRelated && isHideFromTarget)
                            GetUIImage().fillAmount = showTargetFillAmont;
                        currentTween = GetUIImage().DOFillAmount(hideFillAmont, hideTime)
                             .SetDelay(hideDelayTime)
                             .SetLoops(hideLoopTime, hideLoopType)
                             .SetUpdate(ignoreTimeScale)
                             .SetRelative(isRelated)
                             .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiColorGradient:
                    if (!isRelated && isHideFromTarget)
                        GradientValue = showTargetColorGradient;
                    currentTween = DOTween.To(() => currentGradient, x => currentGradient = x, hideColorGradient, hideTime)
                     .SetDelay(hideDelayTime)
                     .OnUpdate(UpdateCurrentGradientColorValue)
                     .SetId(this)
                     .SetLoops(hideLoopTime, hideLoopType)
                     .SetUpdate(ignoreTimeScale)
                     .SetRelative(isRelated)
                     .OnComplete(TweenOver);
                    isTweening = true;
                    break;
            }
            if (currentTween != null)
            {
                if (useHideAnmation)
                    currentTween.SetEase(hideAnimationgCurve);
                else
                    currentTween.SetEase(hideEase);
            }
            waitForDestroyTweener = currentTween;
        }

        /// <summary>
        /// Snaps the property to its show-start value and kills its tween; the flags are set to the
        /// hidden state, so the SetActive call at the end applies hideActive to rootTarget.
        /// </summary>
        public void SetShow()
        {
            LogInfo(SetShow);
            isHide = true;
            isShow = false;
            // Raised at once and before the snap, whereas Show delays its start event by
            // showDelayTime.
            DoTweenStartEvent();
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        // DOKill stops every tween targeting this RectTransform, including any
                        // started by other code, before the value is written.
                        GetRectTrandform().DOKill();
                        GetRectTrandform().anchoredPosition3D = showStartPosition;
                    }
                    else
                    {
                        transform.DOKill();
                        transform.localPosition = showStartPosition;
                    }
                    isTweening = false;
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill();
                    transform.localEulerAngles = showStartAngle;
                    isTweening = false;
                    break;
                case UITweenType.uiScale:
                    transform.DOKill();
                    transform.localScale = showStartScale;
                    isTweening = false;
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill();
                    GetRectTrandform().sizeDelta = showStartSize;
                    isTweening = false;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill();
                        GetImage().color = showStartColor;
                        isTweening = false;
                    }
                    else
                    {
                        GetSpriteRender().DOKill();
                        GetSpriteRender().color = showStartColor;
                        isTweening = false;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill();
                        GetCanvasGroup().alpha = startAlpha;
                        isTweening = false;
                    }
                    break;
                case UITweenType.FillAmount:
                    if (GetUIImage())
                    {
                        GetUIImage().DOKill();
                        GetUIImage().fillAmount = startFillAmont;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColorGradient:
                    // Gradient tweens target no component, so they are killed by the id set in
                    // Show and Hide.
                    DOTween.Kill(this);
                    GradientValue = showStartColorGradient;
                    isTweening = false;
                    break;
            }
            // Runs after the flags are updated so the active state matches the new state.
            SetActive();
        }
        /// <summary>
        /// Snaps to the show-target value and marks the shown state without raising any event, then
        /// SetActive applies showActive; ToggleToState uses it for showing without a tween.
        /// </summary>
        public void SetTarget()
        {
            LogInfo(SetTarget);
            isShow = true;
            isHide = false;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        GetRectTrandform().DOKill();
                        GetRectTrandform().anchoredPosition3D = showTargetPosition;
                    }
                    else
                    {
                        transform.DOKill();
                        transform.localPosition = showTargetPosition;
                    }
                    isTweening = false;
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill();
                    transform.localEulerAngles = showTargetAngle;
                    isTweening = false;
                    break;
                case UITweenType.uiScale:
                    transform.DOKill();
                    transform.localScale = showTargetScale;
                    isTweening = false;
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill();
                    GetRectTrandform().sizeDelta = showTargetSize;
                    isTweening = false;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill();
                        GetImage().color = showTargetColor;
                        isTweening = false;
                    }
                    else
                    {
                        GetSpriteRender().DOKill();
                        GetSpriteRender().color = showTargetColor;
                        isTweening = false;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill();
                        GetCanvasGroup().alpha = showTargetAlpha;
                        isTweening = false;
                    }
                    break;
                case UITweenType.FillAmount:
                    if (GetUIImage())
                    {
                        GetUIImage().DOKill();
                        GetUIImage().fillAmount = showTargetFillAmont;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColorGradient:
                    DOTween.Kill(this);
                    GradientValue = showTargetColorGradient;
                    isTweening = false;
                    break;
            }
            SetActive();
        }
        /// <summary>
        /// Snaps to the hide value, marks the hidden state and raises TweenOverEvent before writing
        /// the value; SetActive then applies hideActive.
        /// </summary>
        public void SetHide()
        {
            LogInfo(SetHide);
            isShow = false;
            isHide = true;
            DoTweenOverEvent();
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        GetRectTrandform().DOKill();
                        GetRectTrandform().anchoredPosition3D = hidePosition;
                    }
                    else
                    {
                        transform.DOKill();
                        transform.localPosition = hidePosition;
                    }
                    isTweening = false;
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill();
                    transform.localEulerAngles = hideAngle;
                    isTweening = false;
                    break;
                case UITweenType.uiScale:
                    transform.DOKill();
                    transform.localScale = hideScale;
                    isTweening = false;
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill();
                    GetRectTrandform().sizeDelta = hideSize;
                    isTweening = false;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill();
                        GetImage().color = hideColor;
                        isTweening = false;
                    }
                    else
                    {
                        GetSpriteRender().DOKill();
                        GetSpriteRender().color = hideColor;
                        isTweening = false;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill();
                        GetCanvasGroup().alpha = hideAlpha;
                        isTweening = false;
                    }
                    break;
                case UITweenType.FillAmount:
                    if (GetUIImage())
                    {
                        GetUIImage().DOKill();
                        GetUIImage().fillAmount = hideFillAmont;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColorGradient:
                    DOTween.Kill(this);
                    GradientValue = hideColorGradient;
                    isTweening = false;
                    break;
            }
            SetActive();
        }
        #endregion
        #region Related
        /// <summary>
        /// Runs the group show only when this component is not already shown; members of the group
        /// are all shown again regardless of their own state, since ShowTween is called with
        /// ingorePreState true.
        /// </summary>
        public void ShowAllThisName()
        {
            if (!isShow)
                ShowTween(tweenName);
        }
        public void HideAllThisName()
        {
            if (!isHide)
                HideTween(tweenName);
        }
        /// <summary>
        /// Parameterless wrappers around the static by-name methods using this component's
        /// tweenName, in a form a UnityEvent can call from the Inspector.
        /// </summary>
        public void ShowUIByName()
        {
            ShowTween(tweenName);
        }
        public void HideUIByName()
        {
            HideTween(tweenName);
        }
        public void SetUIShowByName()
        {
            SetTweenShow(tweenName);
        }
        public void SetUITargetByName()
        {
            SetTweenTarget(tweenName);
        }
        public void SetUIHideByName()
        {
            SetTweenHide(tweenName);
        }
        /// <summary>
        /// Completion handler for every tween from Show and Hide; with loops it fires once after
        /// the last loop. Order matters: the callback runs first, then the over event, then the
        /// state is cleared and rootTarget's active state applied, then any follow-up starts.
        /// </summary>
        public void TweenOver()
        {
            if (OverCallBack != null)
            {
                OverCallBack();
                OverCallBack = null;
            }
            DoTweenOverEvent();
            isTweening = false;
            // Reads isShow and isHide as they stand at completion, so if Hide was called after
            // Show, the completed hide applies hideActive.
            SetActive();
            if (useTweenOverCall)
            {
                // isShow and isHide are set as a pair, so at most one of these two follow-up
                // branches runs per completion.
                if (isShow && ShowOverNextIDToPlayer != "")
                {
                    // The delayed call uses the same time-scale setting as the tweens.
                    if (ShowOverNextIDToPlayerDelay != 0)
                        DOVirtual.DelayedCall(ShowOverNextIDToPlayerDelay, ShowOverPlayNextTween, ignoreTimeScale);
                    else
                        ShowOverPlayNextTween();
                }
                if (isHide && HideOverNextIDToPlayer != "")
                {
                    if (HideOverNextIDToPlayerDelay != 0)
                        DOVirtual.DelayedCall(HideOverNextIDToPlayerDelay, HideOverPlayNextTween, ignoreTimeScale);
                    else
                        HideOverPlayNextTween();
                }
            }
        }
        /// <summary>
        /// The null checks cover events that were set to null; the serialized fields start out as
        /// new instances.
        /// </summary>
        public void DoTweenStartEvent()
        {
            LogInfo(DoTweenStartEvent);
            if (TweenStartEvent != null)
                TweenStartEvent.Invoke();
        }
        public void DoTweenOverEvent()
        {
            LogInfo(DoTweenOverEvent);
            if (TweenOverEvent != null)
                TweenOverEvent.Invoke();
        }
        /// <summary>
        /// Runs the static by-name ShowTween or HideTween, so every registered component with that
        /// name plays, with ingorePreState left at true.
        /// </summary>
        void ShowOverPlayNextTween()
        {
            if (showOverIsUseShow)
                ShowTween(ShowOverNextIDToPlayer);
            else
                HideTween(ShowOverNextIDToPlayer);
        }
        void HideOverPlayNextTween()
        {
            if (HideOverIsUseShow)
                ShowTween(HideOverNextIDToPlayer);
            else
                HideTween(HideOverNextIDToPlayer);
        }
        #endregion
        #region Parater
        /// <summary>
        /// Copies configuration from prefab onto target field by field; the fill-amount and
        /// gradient fields and colorGradient are not among them, so target keeps its own values
        /// there.
        /// </summary>
        public static void PaterConfigureFromPrefabTween(UITween target, UITween prefab)
        {
            target.tweenType = prefab.tweenType;
            target.tweenName = prefab.tweenName;
            target.showTime = prefab.showTime;
            target.hideTime = prefab.hideTime;
            target.showDelayTime = prefab.showDelayTime;
            target.hideDelayTime = prefab.hideDelayTime;
            target.showEase = prefab.showEase;
            target.useShowAnmation = prefab.useShowAnmation;
            target.useHideAnmation = prefab.useHideAnmation;
            target.showAnimationCurve = prefab.showAnimationCurve;
            target.hideAnimationgCurve= prefab.hideAnimationgCurve;
            target.hideEase = prefab.hideEase;
            target.ignoreTimeScale = prefab.ignoreTimeScale;
            target.showLoopTime = prefab.showLoopTime;
            target.showLoopType = prefab.showLoopType;
            target.hideLoopTime = prefab.hideLoopTime;
            target.hideLoopType = prefab.hideLoopType;
            target.autoPlay = prefab.autoPlay;
            target.autoPlayThisID = prefab.autoPlayThisID;
            target.isTweening = prefab.isTweening;
            target.isRelated = prefab.isRelated;
            target.isTransfromPosition = prefab.isTransfromPosition;
            target.isSprite = prefab.isSprite;
            target.isShow = prefab.isShow;
            target.isHide = prefab.isHide;
            target.useTweenOverCall = prefab.useTweenOverCall;
            target.ShowOverNextIDToPlayer = prefab.ShowOverNextIDToPlayer;
            target.HideOverNextIDToPlayer = prefab.HideOverNextIDToPlayer;
            target.ShowOverNextIDToPlayerDelay = prefab.ShowOverNextIDToPlayerDelay;
            target.HideOverNextIDToPlayerDelay = prefab.HideOverNextIDToPlayerDelay;
            target.showOverIsUseShow= prefab.showOverIsUseShow;
            target.HideOverIsUseShow = prefab.HideOverIsUseShow;
            target.showStartPosition= prefab.showStartPosition;
            target.showTargetPosition= prefab.showTargetPosition;
            target.hidePosition= prefab.hidePosition;
            target.showStartAngle= prefab.showStartAngle;
            target.showTargetAngle= prefab.showTargetAngle;
            target.hideAngle= prefab.hideAngle;
            target.showStartScale= prefab.showStartScale;
            target.showTargetScale= prefab.showTargetScale;
            target.hideScale= prefab.hideScale;
            target.showStartSize= prefab.showStartSize;
            target.showTargetSize= prefab.showTargetSize;
            target.hideSize= prefab.hideSize;
            target.showStartColor = prefab.showStartColor;
            target.showTargetColor = prefab.showTargetColor;
            target.hideColor = prefab.hideColor;
            target.startAlpha= prefab.startAlpha;
            target.showTargetAlpha= prefab.showTargetAlpha;
            target.hideAlpha = prefab.hideAlpha;
            target.hideActive= prefab.hideActive;
            target.showActive= prefab.showActive;
            // A prefab whose rootTarget is its own GameObject maps to target's own GameObject; any
            // other root is shared as the same reference, and an unassigned root clears target's.
            if (prefab.rootTarget != null)
                if (prefab.rootTarget != prefab.gameObject)
            {
                target.rootTarget = prefab.rootTarget;
            }
                else
                {
                    target.rootTarget = target.gameObject;
                }
            else
                target.rootTarget = null;
            // Delegates and UnityEvent objects are reference types, so after this target and
            // prefab share the same event instances, and a listener added to one is seen by both.
            target.OverCallBack = prefab.OverCallBack;
            target.TweenStartEvent = prefab.TweenStartEvent;
            target.TweenOverEvent = prefab.TweenOverEvent;
        }
        #endregion
        #region storage_Method
        /// <summary>
        /// Registry of currently enabled instances, filled by OnEnable and emptied by OnDisable;
        /// the static play-mode lookups scan it in order.
        /// </summary>
        private static List<UITween> totalTweenList = new List<UITween>();
        /// <summary>
        /// The Contains checks keep each instance in the list at most once, even if enable and
        /// disable calls repeat.
        /// </summary>
        private static void AddTweenToList(UITween item)
        {
            if (!totalTweenList.Contains(item))
            {
                totalTweenList.Add(item);
            }
        }
        private static void RemoveTweenFromList(UITween item)
        {
            if (totalTweenList.Contains(item))
            {
                totalTweenList.Remove(item);
            }
        }
        /// <summary>
        /// Returns true as soon as any registered component with this name is mid-tween; a null or
        /// empty id gives false.
        /// </summary>
        public static bool GetIsTweening(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return false;
            }
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId && totalTweenList[i].isTweening)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region Static_Method
        #region Static_Show
        /// <summary>
        /// Routes to the four by-name operations: with showFlag true it plays Show or snaps with
        /// SetTweenTarget; with false it plays Hide or snaps with SetTweenHide. ingorePreState
        /// matters only on the tweened paths.
        /// </summary>
        public static void ToggleToState(string tweenName, bool showFlag, bool ingorePreState = true, bool withoutTween = false)
        {
            if (showFlag)
            {
                if (!withoutTween)
                    ShowTween(tweenName, ingorePreState);
                else
                    SetTweenTarget(tweenName);
            }
            else
            {
                if (!withoutTween)
                    HideTween(tweenName, ingorePreState);
                else
                    SetTweenHide(tweenName);
            }
        }
        /// <summary>
        /// Copies the list to an array and passes it to the params overload below.
        /// </summary>
        public static void ToggleToState(List<UITween> list, bool showFlag, bool ingorePreState = true, bool withoutTween = false)
        {
            ToggleToState(showFlag, ingorePreState, withoutTween, list.ToArray());
        }
        public static void ToggleToState(bool showFlag, bool ingorePreState, bool withoutTween, params UITween[] tweens)
        {
            if (showFlag)
            {
                if (!withoutTween)
                    ShowTween(ingorePreState, tweens);
                else
                    SetTweenTarget(tweens);
            }
            else
            {
                if (!withoutTween)
                    HideTween(ingorePreState, tweens);
                else
                    SetTweenHide(tweens);
            }
        }
        /// <summary>
        /// With ingorePreState false, a component whose isShow is already true is left alone; a
        /// null item is logged rather than thrown.
        /// </summary>
        public static void ShowTween(UITween item, bool ingorePreState = true)
        {
            if (item != null)
            {
                if (ingorePreState || !item.isShow)
                {
                    item.Show();
                }
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }
        public static void ShowTween(List<string> list, bool ingorePreState = true)
        {
            ShowTween(ingorePreState, list.ToArray());
        }
        public static void ShowTween(bool ingorePreState, params string[] tweenIds)
        {
            for (int i = 0; i < tweenIds.Length; i++)
            {
                ShowTween(tweenIds[i], ingorePreState);
            }
        }
        /// <summary>
        /// A null or empty id does nothing. Outside play mode the registry is not used: the scene
        /// is searched and every match is shown, ignoring ingorePreState.
        /// </summary>
        public static void ShowTween(string tweenId, bool ingorePreState = true)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                var uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].Show();
                    }
                }
                return;
            }
            // Play mode only reaches enabled components, since disabled ones have left the
            // registry.
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId)
                {
                    if (ingorePreState || !totalTweenList[i].isShow)
                    {
                        totalTweenList[i].Show();
                    }
                }
            }
        }
        public static void ShowTween(List<UITween> list, bool ingorePreState = true)
        {
            ShowTween(ingorePreState, list.ToArray());
        }
        /// <summary>
        /// Null entries are skipped silently, unlike the single-item overload, which logs them.
        /// </summary>
        public static void ShowTween(bool ingorePreState, params UITween[] tweens)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                if (tweens[i] != null)
                {
                    if (ingorePreState || !tweens[i].isShow)
                    {
                        tweens[i].Show();
                    }
                }
            }
        }
        #endregion
        #region Static_Hide
        /// <summary>
        /// Hide counterpart of the single-item ShowTween, checking isHide when ingorePreState is
        /// false.
        /// </summary>
        public static void HideTween(UITween item, bool ingorePreState = true)
        {
            if (item != null)
            {
                if (ingorePreState || !item.isHide)
                {
                    item.Hide();
                }
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }
        public static void HideTween(List<string> list, bool ingorePreState = true)
        {
            HideTween(ingorePreState, list.ToArray());
        }
        public static void HideTween(bool ingorePreState, params string[] tweenIds)
        {
            for (int i = 0; i < tweenIds.Length; i++)
            {
                HideTween(tweenIds[i], ingorePreState);
            }
        }
        /// <summary>
        /// Same lookup as the by-name ShowTween: a scene search outside play mode, the registry in
        /// play mode, with the isHide check applied only in play mode.
        /// </summary>
        public static void HideTween(string tweenId, bool ingorePreState = true)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                var uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].Hide();
                    }
                }
                return;
            }
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId)
                {
                    if (ingorePreState || !totalTweenList[i].isHide)
                    {
                        totalTweenList[i].Hide();
                    }
                }
            }
        }
        public static void HideTween(List<UITween> list, bool ingorePreState = true)
        {
            HideTween(ingorePreState, list.ToArray());
        }
        /// <summary>
        /// Null entries are skipped; the others are hidden unless ingorePreState is false and they
        /// are already hidden.
        /// </summary>
        public static void HideTween(bool ingorePreState, params UITween[] tweens)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                if (tweens[i] != null)
                {
                    if (ingorePreState || !tweens[i].isHide)
                    {
                        tweens[i].Hide();
                    }
                }
            }
        }
        #endregion
        #region Static_SetShow
        /// <summary>
        /// Each of these list helpers skips null entries and calls the instance method of the same
        /// name.
        /// </summary>
        public static void UpdateShowStartValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateShowStartValue();
            }
        }
        /// <summary>
        /// Captures the component's current value into the show-start field for its tween type, so
        /// a pose set by hand can be recorded as the start.
        /// </summary>
        public void UpdateShowStartValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    showStartPosition = GetPositionValue;
                    break;
                case UITweenType.uiRotate:
                    showStartAngle = GetRotationValue;
                    break;
                case UITweenType.uiScale:
                    showStartScale = GetScaleValue;
                    break;
                case UITweenType.uiRectTransfrom:
                    showStartSize = GetUiRectSizeValue;
                    break;
                case UITweenType.uiColor:
                    // Reads the color only when a Graphic or SpriteRenderer exists; GetColorValue
                    // itself picks which one by isSprite.
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        showStartColor = GetColorValue;
                    break;
                case UITweenType.CanvasGroupAlpha:
                    // Adds a CanvasGroup first if none exists, so AlphaValue has a component to
                    // read.
                    CheckAndAddCanvasGroup();
                    startAlpha = AlphaValue;
                    break;
                case UITweenType.FillAmount:
                    if (GetUIImage())
                        startFillAmont = FillAmountValue;
                    break;
                // Besides the gradient position, this case writes the current color into
                // hideColor.
                case UITweenType.uiColorGradient:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    showStartColorGradient = currentGradient;
                    break;
            }
        }
        public static void UpdateTargetValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateTargetValue();
            }
        }
        /// <summary>
        /// Same capture as UpdateShowStartValue but into the show-target fields.
        /// </summary>
        public void UpdateTargetValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    showTargetPosition = GetPositionValue;
                    break;
                case UITweenType.uiRotate:
                    showTargetAngle = GetRotationValue;
                    break;
                case UITweenType.uiScale:
                    showTargetScale = GetScaleValue;
                    break;
                case UITweenType.uiRectTransfrom:
                    showTargetSize = GetUiRectSizeValue;
                    break;
                case UITweenType.uiColor:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        showTargetColor = GetColorValue;
                    break;
                case UITweenType.CanvasGroupAlpha:
                    CheckAndAddCanvasGroup();
                    showTargetAlpha = AlphaValue;
                    break;
                case UITweenType.FillAmount:
                    if (GetUIImage())
                        showTargetFillAmont = FillAmountValue;
                    break;
                case UITweenType.uiColorGradient:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    showTargetColorGradient = currentGradient;
                    break;
            }
        }
        public static void UpdateHideValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateHideValue();
            }
        }
        /// <summary>
        /// Same capture again into the hide fields.
        /// </summary>
        public void UpdateHideValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    hidePosition = GetPositionValue;
                    break;
                case UITweenType.uiRotate:
                    hideAngle = GetRotationValue;
                    break;
                case UITweenType.uiScale:
                    hideScale = GetScaleValue;
                    break;
                case UITweenType.uiRectTransfrom:
                    hideSize = GetUiRectSizeValue;
                    break;
                case UITweenType.uiColor:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    break;
                case UITweenType.CanvasGroupAlpha:
                    CheckAndAddCanvasGroup();
                    hideAlpha = AlphaValue;
                    break;
                case UITweenType.FillAmount:
                    if (GetUIImage())
                        hideFillAmont = FillAmountValue;
                    break;
                case UITweenType.uiColorGradient:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    hideColorGradient = currentGradient;
                    break;
            }
        }
        public static void UpdateCurrentGradientColorValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateCurrentGradientColorValue();
            }
        }
        #endregion
        #endregion
        #region Parameter
        /// <summary>
        /// Reads and writes the same property the uiPosition tween moves, chosen by
        /// isTransfromPosition, so captured values match what Show and Hide animate.
        /// </summary>
        public Vector3 GetPositionValue
        {
            get
            {
                if (!isTransfromPosition)
                    return GetRectTrandform().anchoredPosition3D;
                else
                    return transform.localPosition;
            }
            set
            {
                if (!isTransfromPosition)
                    GetRectTrandform().anchoredPosition3D = value;
                else
                    transform.localPosition = value;
            }
        }
        /// <summary>
        /// Size delta of the RectTransform, the property the uiRectTransfrom type tweens.
        /// </summary>
        public Vector2 GetUiRectSizeValue
        {
            get
            {
                return GetRectTrandform().sizeDelta;
            }
            set
            {
                GetRectTrandform().sizeDelta = value;
            }
        }
        /// <summary>
        /// Local Euler angles as Unity reports them, in the range 0 to 360, so a rotation of -90 is
        /// read back as 270.
        /// </summary>
        public Vector3 GetRotationValue
        {
            get
            {
                return transform.localEulerAngles;
            }
            set
            {
                transform.localEulerAngles = value;
            }
        }
        public Vector3 GetScaleValue
        {
            get
            {
                return transform.localScale;
            }
            set
            {
                transform.localScale = value;
            }
        }
        /// <summary>
        /// Color of the SpriteRenderer when isSprite is set, otherwise of the Graphic.
        /// </summary>
        public Color GetColorValue
        {
            get
            {
                if (!isSprite)
                {
                    return GetImage().color;
                }
                else
                {
                    return GetSpriteRender().color;
                }
            }
            set
            {
                if (!isSprite)
                {
                    GetImage().color = value;
                }
                else
                {
                    GetSpriteRender().color = value;
                }
            }
        }
        /// <summary>
        /// Needs a CanvasGroup on the GameObject; the Update*Value methods call
        /// CheckAndAddCanvasGroup before reading it.
        /// </summary>
        public float AlphaValue
        {
            get
            {
                return GetCanvasGroup().alpha;
            }
            set
            {
                GetCanvasGroup().alpha = value;
            }
        }
        /// <summary>
        /// fillAmount of the Image; it has a visible effect only when the Image type is Filled.
        /// </summary>
        public float FillAmountValue
        {
            get
            {
                return GetUIImage().fillAmount;
            }
            set
            {
                GetUIImage().fillAmount = value;
            }
        }
        /// <summary>
        /// Write-only: stores the gradient position and applies its color at once, so a snap
        /// updates the visible color without waiting for a tween update.
        /// </summary>
        public float GradientValue
        {
            set
            {
                currentGradient = value;
                UpdateCurrentGradientColorValue();
            }
        }
        #endregion
        #region Static_SetShow
        /// <summary>
        /// Snaps a single component to its show-start value; a null item is logged with the current
        /// time instead of thrown.
        /// </summary>
        public static void SetTweenShow(UITween item)
        {
            if (item != null)
            {
                item.SetShow();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }
        public static void SetTweenShow(List<string> list)
        {
            SetTweenShow(list.ToArray());
        }
        public static void SetTweenShow(params string[] tweenIds)
        {
            for (int i = 0; i < tweenIds.Length; i++)
            {
                SetTweenShow(tweenIds[i]);
            }
        }
        /// <summary>
        /// A null or empty id does nothing; outside play mode the scene is searched instead of the
        /// registry.
        /// </summary>
        public static void SetTweenShow(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                var uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].SetShow();
                    }
                }
                uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].SetShow();
                    }
                }
                return;
            }
            // A copy, as SetShow can deactivate a member and so remove it from the registry.
            var members = totalTweenList.ToArray();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i].tweenName == tweenId)
                {
                    members[i].SetShow();
                }
            }
        }
        public static void SetTweenShow(List<UITween> list)
        {
            SetTweenShow(list.ToArray());
        }
        /// <summary>
        /// Null entries are skipped; every other entry is snapped to its show-start value.
        /// </summary>
        public static void SetTweenShow(params UITween[] tweens)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                if (tweens[i] != null)
                {
                    tweens[i].SetShow();
                }
            }
        }
        #endregion
        #region Static_SetTarget
        /// <summary>
        /// Snaps a single component to its show-target value; a null item is logged.
        /// </summary>
        public static void SetTweenTarget(UITween item)
        {
            if (item != null)
            {
                item.SetTarget();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }
        public static void SetTweenTarget(List<string> list)
        {
            SetTweenTarget(list.ToArray());
        }
        public static void SetTweenTarget(params string[] tweenIds)
        {
            for (int i = 0; i < tweenIds.Length; i++)
            {
                SetTweenTarget(tweenIds[i]);
            }
        }
        /// <summary>
        /// Same lookup rules as SetTweenShow by name, ending each match at its show-target value.
        /// </summary>
        public static void SetTweenTarget(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                var uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].SetTarget();
                    }
                }
                uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].SetTarget();
                    }
                }
                return;
            }
            // A copy, as SetTarget can deactivate a member and so remove it from the registry.
            var members = totalTweenList.ToArray();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i].tweenName == tweenId)
                {
                    members[i].SetTarget();
                }
            }
        }
        public static void SetTweenTarget(List<UITween> list)
        {
            SetTweenTarget(list.ToArray());
        }
        public static void SetTweenTarget(params UITween[] tweens)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                if (tweens[i] != null)
                {
                    tweens[i].SetTarget();
                }
            }
        }
        #endregion
        #region Static_SetHide
        /// <summary>
        /// Snaps a single component to its hide value and raises its over event; a null item is
        /// logged.
        /// </summary>
        public static void SetTweenHide(UITween item)
        {
            if (item != null)
            {
                item.SetHide();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }
        public static void SetTweenHide(List<string> list)
        {
            SetTweenHide(list.ToArray());
        }
        public static void SetTweenHide(params string[] tweenIds)
        {
            for (int i = 0; i < tweenIds.Length; i++)
            {
                SetTweenHide(tweenIds[i]);
            }
        }
        /// <summary>
        /// Same lookup rules as SetTweenShow by name, ending each match at its hide value.
        /// </summary>
        public static void SetTweenHide(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                var uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].SetHide();
                    }
                }
                uis = FindObjectsOfType<UITween>();
                for (int i = 0; i < uis.Length; i++)
                {
                    if (uis[i].tweenName == tweenId)
                    {
                        uis[i].SetHide();
                    }
                }
                return;
            }
            // A copy, as SetHide can deactivate a member and so remove it from the registry.
            var members = totalTweenList.ToArray();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i].tweenName == tweenId)
                {
                    members[i].SetHide();
                }
            }
        }
        public static void SetTweenHide(List<UITween> list)
        {
            SetTweenHide(list.ToArray());
        }
        public static void SetTweenHide(params UITween[] tweens)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                if (tweens[i] != null)
                {
                    tweens[i].SetHide();
                }
            }
        }
        #endregion
        #region mainlog
        public static bool ShowDebug = true;
        #endregion
        public void LogInfo(System.Action action)
        {
        }
        public void LogInfo(string eventName)
        {
        }
    }
}
