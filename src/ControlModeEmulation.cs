using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A steering wheel: a slider that goes back to the middle when let go, from full lock in
/// STEER_RECOVY_TIME.
/// </summary>
public class ControlModeEmulation : BaseControlMode {
    private Slider _wheel;
    private bool _isHold;

    public static ControlModeEmulation BuildBind(GameObject panelGo) {
        ControlModeEmulation mode = panelGo.AddComponent<ControlModeEmulation>();
        Transform wheelTran = panelGo.transform.Find("ControlModeEmulation/Wheel");
        mode._wheel = wheelTran.GetComponent<Slider>();
        PointerHandleEvent wheelEvent = wheelTran.GetComponent<PointerHandleEvent>();
        wheelEvent.OnDown += eventData => { mode._isHold = true; };
        wheelEvent.OnUp += eventData => { mode._isHold = false; };
        return mode;
    }

    private void Update() {
        if ( _isHold == false ) {
            _wheel.value = Mathf.MoveTowards(_wheel.value, STEER_MID_VALUE,
                STEER_MID_VALUE / STEER_RECOVY_TIME * Time.deltaTime);
        }
        Steer((_wheel.value - STEER_MID_VALUE) * STEER_AXIS_COFF);
    }
}
