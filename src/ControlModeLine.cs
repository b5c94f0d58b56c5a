/*
 * Each frame it steers by (slider value - 0.5) × 2: 0 gives -1, 0.5 is straight, 1 gives 1, and
 * the 0.6 that Program sets gives 0.2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlModeLine : BaseControlMode {
    private Slider _slider;

    public static ControlModeLine BuildBind(GameObject panelGo) {
        ControlModeLine mode = panelGo.AddComponent<ControlModeLine>();
        mode._slider = panelGo.transform.Find("ControlModeLine/Slider").GetComponent<Slider>();
        return mode;
    }

    private void Update() {
        Steer((_slider.value - STEER_MID_VALUE) * STEER_AXIS_COFF);
    }
}
