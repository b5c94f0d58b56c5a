/*
 * BuildBind adds the mode and wires BtnLeft and BtnRight under ControlModeButton: a press steers
 * to -1 or 1 and any release steers back to 0, which acts only while the mode is enabled.
 */
using UnityEngine;

public class ControlModeButton : BaseControlMode {
    public static ControlModeButton BuildBind(GameObject panelGo) {
        ControlModeButton mode = panelGo.AddComponent<ControlModeButton>();
        PointerHandleEvent btnLeft = panelGo.transform.Find("ControlModeButton/BtnLeft").GetComponent<PointerHandleEvent>();
        PointerHandleEvent btnRight = panelGo.transform.Find("ControlModeButton/BtnRight").GetComponent<PointerHandleEvent>();
        btnLeft.OnDown += eventData => { mode.Steer(-1); };
        btnLeft.OnUp += eventData => { mode.Steer(0); };
        btnRight.OnDown += eventData => { mode.Steer(1); };
        btnRight.OnUp += eventData => { mode.Steer(0); };
        return mode;
    }
}
