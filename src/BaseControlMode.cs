using UnityEngine;
using CitySimulation;

/// <summary>
/// A steering mode on the control panel; its controls stand under the panel's child named after the
/// mode, shown only while the mode is enabled.
/// </summary>
public class BaseControlMode : MonoBehaviour {
    protected const float STEER_MID_VALUE = 0.5f;
    protected const float STEER_AXIS_COFF = 2;
    protected const float STEER_RECOVY_TIME = 3;

    private GameObject _rootGo;
    private CarPhoneInput _carPhoneInput;

    private void Awake() {
        _rootGo = transform.Find(GetType().Name).gameObject;
        _rootGo.SetActive(false);
    }

    public void EnableMode(CarPhoneInput carPhoneInput) {
        _carPhoneInput = carPhoneInput;
        _rootGo.SetActive(true);
    }

    public void DisEnableMode() {
        _rootGo.SetActive(false);
        Steer(0);
        _carPhoneInput = null;
    }

    /// <summary>
    /// Only an enabled mode steers.
    /// </summary>
    protected void Steer(float steerAxis) {
        if ( _carPhoneInput != null ) {
            _carPhoneInput.SteerAxis = steerAxis;
        }
    }
}
