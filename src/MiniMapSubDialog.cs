/*
 * Shows or hides the given panel through its CanvasGroup alpha and raycast blocking; BindSubDialog
 * must run first, and it leaves the panel hidden.
 */
using UnityEngine;

public class MiniMapSubDialog {
    private CanvasGroup _canvasGroup;

    public void BindSubDialog(GameObject panelGo) {
        _canvasGroup = panelGo.GetComponent<CanvasGroup>();
        Hide();
    }

    public void Show() {
        _canvasGroup.alpha = 1;
        _canvasGroup.blocksRaycasts = true;
    }

    public void Hide() {
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
    }
}
