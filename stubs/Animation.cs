// Stands in for the Unity engine's legacy Animation: a clip is a blank placeholder 1 s long that
// animates nothing and only keeps time and fires its events.
using System.Collections.Generic;

namespace UnityEngine {

    public class AnimationEvent {
        public string functionName;
        public float time;
        public int intParameter;
    }

    public class AnimationClip : Object {
        internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public float length = 1;

        public void AddEvent(AnimationEvent animationEvent) {
            _events.Add(animationEvent);
            _events.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    public class Animation : Behaviour {
        private readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        private AnimationClip _playingClip;
        private float _time;

        public AnimationClip GetClip(string name) {
            AnimationClip clip;
            if ( _clips.TryGetValue(name, out clip) == false ) {
                clip = new AnimationClip { name = name };
                _clips[name] = clip;
            }
            return clip;
        }

        public void Play(string animation) {
            _playingClip = GetClip(animation);
            _time = 0;
        }

        public void Stop() {
            _playingClip = null;
        }

        public bool IsPlaying(string name) {
            return _playingClip != null && _playingClip.name == name;
        }

        /// <summary>
        /// Fires, in time order, each event the step passed, on the components of this object; the
        /// clip stops at its length unless an event played another.
        /// </summary>
        internal void Advance(float deltaTime) {
            AnimationClip clip = _playingClip;
            if ( clip == null ) {
                return;
            }
            float from = _time;
            _time += deltaTime;
            foreach ( AnimationEvent animationEvent in clip._events.ToArray() ) {
                if ( _playingClip == clip && animationEvent.time > from && animationEvent.time <= _time ) {
                    gameObject.SendMessage(animationEvent.functionName, animationEvent.intParameter);
                }
            }
            if ( _playingClip == clip && _time >= clip.length ) {
                _playingClip = null;
            }
        }
    }
}
