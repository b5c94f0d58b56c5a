// Stands in for the Unity engine's UI and event system: plain state that whoever plays the engine
// sets and invokes in place of a touch screen.
using System;

namespace UnityEngine.EventSystems {

    public class PointerEventData {
    }

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler {
        void OnPointerEnter(PointerEventData eventData);
    }
}

namespace UnityEngine.UI {

    public class Button : MonoBehaviour {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent {
            private Action _listeners;

            public void AddListener(Action call) {
                _listeners += call;
            }

            public void Invoke() {
                if ( _listeners != null ) {
                    _listeners();
                }
            }
        }
    }

    public class Text : MonoBehaviour {
        public string text;
    }

    public class Image : MonoBehaviour {
        public RectTransform rectTransform {
            get { return transform as RectTransform; }
        }
    }

    public class Slider : MonoBehaviour {
        public float value;
    }

    /// <summary>
    /// Toggles that share a parent act as one toggle group, in place of the ToggleGroup a prefab would
    /// carry.
    /// </summary>
    public class Toggle : MonoBehaviour {
        private bool _isOn;

        public bool isOn {
            get { return _isOn; }
            set {
                _isOn = value;
                Transform parent = transform.parent;
                if ( value && parent != null ) {
                    for ( int i = 0; i < parent.childCount; i++ ) {
                        Toggle sibling = parent.GetChild(i).gameObject._components.Find(item => item is Toggle) as Toggle;
                        if ( sibling != null && sibling != this ) {
                            sibling._isOn = false;
                        }
                    }
                }
            }
        }
    }
}
