using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds clip events that call back into this loader, which runs the handler given for each.
/// </summary>
public class AnimationEventLoader : MonoBehaviour {
    public delegate void AnimEventHandle();

    private readonly List<AnimEventHandle> _handles = new List<AnimEventHandle>();

    public static AnimationEventLoader BuildBind(Animation anim) {
        return anim.gameObject.AddComponent<AnimationEventLoader>();
    }

    /// <summary>
    /// normalizedTime is a fraction of the clip's length: 0.5 the midpoint, 1 the end.
    /// </summary>
    public void AddAnimationEvent(AnimationClip clip, float normalizedTime, AnimEventHandle handle) {
        AnimationEvent animationEvent = new AnimationEvent();
        animationEvent.functionName = "OnAnimationEvent";
        animationEvent.time = clip.length * normalizedTime;
        animationEvent.intParameter = _handles.Count;
        clip.AddEvent(animationEvent);
        _handles.Add(handle);
    }

    private void OnAnimationEvent(int index) {
        _handles[index]();
    }
}
