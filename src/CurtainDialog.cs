/*
 * Drives a full-screen curtain with three animation clips: a show clip, a hide clip whose end
 * event hides the dialog and then runs a callback, and an interlude clip with events at its middle
 * and end. PlayCompleteInterlude stores two callbacks, one run at the mid event and one run at the
 * end before Hide. Only one callback of each kind is held, so starting another play replaces the
 * earlier one.
 */
using UnityEngine;
using UnityEngine.UI;
using CitySimulation;

public class CurtainDialog : BaseDialog<CurtainDialog> {
    public delegate void OnAnimEventHandle();
    private const string ANIM_NAME_SHOW = "CurtainShow";
    private const string ANIM_NAME_HIDE = "CurtainHide";

    private const string ANIM_NAME_COMPLETE = "CurtainCompleteInterlude";
    private OnAnimEventHandle _onCurtainBlackHandle;
    private OnAnimEventHandle _onCurtainEndHandle;
    private OnAnimEventHandle _onCurtainAnimHideEndHandle;

    private Animation _anim;

    public override void Init() {
        base.Init();
        _anim = PanelTran.GetComponent<Animation>();
        InitAnimEvent();
    }

    /// <summary>
    /// Replaces the base show logic without calling it: input is blocked and alpha starts at 0 so
    /// the clips can fade the curtain in.
    /// </summary>
    public override void CanvasShowLogic() {
        _canvasGroup.blocksRaycasts = true;
        _canvasGroup.alpha = 0;
    }

    /// <summary>
    /// Shows the curtain and sets alpha to 1 at once, giving an opaque curtain with no animation.
    /// </summary>
    public void ShowBlackCurtain() {
        Show();
        _canvasGroup.alpha = 1;
    }

    public void PlayShowCurtain() {
        Show();
        _anim.Play(ANIM_NAME_SHOW);
    }

    public void PlayHideCurtain(OnAnimEventHandle onAnimEndHandle) {
        _onCurtainAnimHideEndHandle = onAnimEndHandle;
        _anim.Play(ANIM_NAME_HIDE);
    }

    /// <summary>
    /// The end callback is optional; when it is null, the interlude simply hides at its end.
    /// </summary>
    public void PlayCompleteInterlude(OnAnimEventHandle onShowBlackHandle,
        OnAnimEventHandle onEndShowCurtainHandle = null) {
        _onCurtainBlackHandle = onShowBlackHandle;
        _onCurtainEndHandle = onEndShowCurtainHandle;
        Show();
        _anim.Play(ANIM_NAME_COMPLETE);
    }

    private void OnCompleteInterludeMid() {
        if ( _onCurtainBlackHandle != null ) {
            _onCurtainBlackHandle();
        }
    }


    /// <summary>
    /// Runs the end callback before Hide, whereas OnAnimHideEnd hides first.
    /// </summary>
    private void OnCompleteInterludeLast() {
        if ( _onCurtainEndHandle != null ) {
            _onCurtainEndHandle();
        }
        Hide();
    }

    private void OnAnimHideEnd() {
        Hide();
        if ( _onCurtainAnimHideEndHandle != null ) {
            _onCurtainAnimHideEndHandle();
        }
    }

    public override void SetHierarchy(bool isLast, int index = 0) {
        base.SetHierarchy(isLast, index);
    }

    /// <summary>
    /// Adds events at 0.5 and 1 on the interlude clip and at 1 on the hide clip; the show clip gets
    /// none, so PlayShowCurtain leaves the curtain shown.
    /// </summary>
    private void InitAnimEvent() {
        AnimationClip clip = _anim.GetClip(ANIM_NAME_COMPLETE);
        AnimationEventLoader eventLoader = AnimationEventLoader.BuildBind(_anim);
        eventLoader.AddAnimationEvent(clip, 0.5f, OnCompleteInterludeMid);
        eventLoader.AddAnimationEvent(clip, 1, OnCompleteInterludeLast);
        eventLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_HIDE), 1, OnAnimHideEnd);
    }
}
