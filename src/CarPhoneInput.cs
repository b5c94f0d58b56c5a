/*
 * Sits on the vehicle beside a VehicleController, fetched in Awake, and writes the screen's brake,
 * throttle and steering into that controller's brakeInput, throttleInput and steerInput. The
 * chosen gear is only stored; OpenThrottle reads it to pick the throttle's sign, so a gear change
 * reaches the controller only at the next OpenThrottle.
 */
using UnityEngine;

namespace CitySimulation {

    public enum TransmissionGearSelector {
        P,
        D,
        R
    }

    /// <summary>
    /// Turns the screen's pedals, gear and steering into the vehicle controller's inputs.
    /// </summary>
    public class CarPhoneInput : MonoBehaviour {
        private VehicleController _vehicleController;

        public bool IsBrakeOn { get; private set; }
        /// <summary>
        /// Starts at P, the enum's first value, so OpenThrottle gives 0 until another gear is
        /// chosen.
        /// </summary>
        public TransmissionGearSelector TransmissionGearSelector { get; private set; }

        public float VehicleSpeed {
            get { return _vehicleController.speed; }
        }

        /// <summary>
        /// -1 full left to 1 full right.
        /// </summary>
        public float SteerAxis {
            get { return _vehicleController.steerInput; }
            set { _vehicleController.steerInput = value; }
        }

        private void Awake() {
            _vehicleController = GetComponent<VehicleController>();
        }

        public void OpenBrake() {
            IsBrakeOn = true;
            _vehicleController.brakeInput = 1;
        }

        public void CloseBrake() {
            IsBrakeOn = false;
            _vehicleController.brakeInput = 0;
        }

        /// <summary>
        /// Forward in D, backward in R, nothing in P.
        /// </summary>
        public void OpenThrottle() {
            switch ( TransmissionGearSelector ) {
                case TransmissionGearSelector.D :
                    _vehicleController.throttleInput = 1;
                    break;
                case TransmissionGearSelector.R :
                    _vehicleController.throttleInput = -1;
                    break;
                default :
                    _vehicleController.throttleInput = 0;
                    break;
            }
        }

        public void CloseThrottle() {
            _vehicleController.throttleInput = 0;
        }

        /// <summary>
        /// Leaves throttleInput alone: with the throttle held, a change from D to R keeps +1 until
        /// OpenThrottle runs again.
        /// </summary>
        public void ChangeGearSelector(TransmissionGearSelector gear) {
            TransmissionGearSelector = gear;
        }
    }
}
