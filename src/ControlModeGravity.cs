/*
 * Each frame it steers by sideways tilt times 2, clamped to -1..1, so a tilt of 0.5 is full lock.
 */
using UnityEngine;

public class ControlModeGravity : BaseControlMode {
    public static ControlModeGravity BuildBind(GameObject panelGo) {
        return panelGo.AddComponent<ControlModeGravity>();
    }

    private void Update() {
        Steer(Mathf.Clamp(Input.acceleration.x * STEER_AXIS_COFF, -1, 1));
    }
}
