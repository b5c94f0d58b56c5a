/*
 * CreateVehicle builds the car as one object carrying its controller, input, impact, light and
 * data components and keeps references to them. LaunchVehicle then enables the controller and
 * marks the belt as fastened.
 */
using UnityEngine;

namespace CitySimulation {

    public enum DriveState {
        Free,
        Mission
    }

    public class VehicleManager {
        public bool HaveFastenBelt { get; private set; }
        public DriveState CurDriveState { get; set; }
        public CarPhoneInput CarPhoneInput { get; private set; }
        public VehicleController CurVehicleController { get; private set; }
        public VehicleImpact CurVehicleImpact { get; private set; }
        public VehicleData CurVehicleData { get; private set; }

        /// <summary>
        /// The controller starts disabled: the car cannot move before LaunchVehicle.
        /// </summary>
        public void CreateVehicle() {
            GameObject vehicleGo = new GameObject("Vehicle");
            CurVehicleController = vehicleGo.AddComponent<VehicleController>();
            CurVehicleController.enabled = false;
            // CarPhoneInput is added after the controller because its Awake fetches the
            // VehicleController from this object.
            CarPhoneInput = vehicleGo.AddComponent<CarPhoneInput>();
            CurVehicleImpact = vehicleGo.AddComponent<VehicleImpact>();
            vehicleGo.AddComponent<VehicleLight>();
            // VehicleData is added after VehicleLight for the same reason: its Awake fetches the
            // light.
            CurVehicleData = vehicleGo.AddComponent<VehicleData>();
            HaveFastenBelt = false;
        }

        public void LaunchVehicle() {
            HaveFastenBelt = true;
            CurVehicleController.enabled = true;
        }
    }
}
