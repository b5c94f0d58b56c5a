/*
 * Show and Hide run the overridable CanvasShowLogic or CanvasHideLogic, which set the panel's
 * CanvasGroup alpha and raycast blocking, and then the AfterShow or AfterHide hook. An override of
 * Init has to call the base first, because the base sets PanelTran and _canvasGroup.
 */
using UnityEngine;

/// <summary>
/// A dialog over the panel of its own name under the scene's Canvas, made and initialised on first
/// use; it starts hidden.
/// </summary>
public class BaseDialog<T> where T : BaseDialog<T>, new() {
    /// <summary>
    /// This field is static in a generic class, so each closed BaseDialog&lt;T&gt; keeps its own
    /// instance.
    /// </summary>
    private static T _instance;

    protected CanvasGroup _canvasGroup;

    public static T Instance {
        get {
            if ( _instance == null ) {
                _instance = new T();
                // _instance is assigned before Init runs, so reading Instance during Init returns
                // this object instead of making another.
                _instance.Init();
            }
            return _instance;
        }
    }

    public GameObject PanelGo { get; private set; }
    public Transform PanelTran { get; private set; }

    public virtual void Init() {
        PanelTran = GameObject.Find("Canvas").transform.Find(typeof(T).Name);
        PanelGo = PanelTran.gameObject;
        _canvasGroup = PanelTran.GetComponent<CanvasGroup>();
        CanvasHideLogic();
    }

    public void Show() {
        CanvasShowLogic();
        AfterShow();
    }

    public void Show(bool isLast, int index = 0) {
        Show();
        SetHierarchy(isLast, index);
    }

    public void Hide() {
        CanvasHideLogic();
        AfterHide();
    }

    public virtual void CanvasShowLogic() {
        _canvasGroup.alpha = 1;
        _canvasGroup.blocksRaycasts = true;
    }

    public virtual void CanvasHideLogic() {
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
    }

    public virtual void AfterShow() {
    }

    public virtual void AfterHide() {
    }

    public virtual void Update() {
    }

    public virtual void SetHierarchy(bool isLast, int index = 0) {
        if ( isLast ) {
            PanelTran.SetAsLastSibling();
        }
        else {
            PanelTran.SetSiblingIndex(index);
        }
    }
}
