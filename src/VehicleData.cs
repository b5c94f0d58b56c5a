/*
 * Exposes the VehicleLight on the same object, fetched in Awake.
 */
using UnityEngine;

namespace CitySimulation {

    public class VehicleData : MonoBehaviour {
        public VehicleLight VehicleLight { get; private set; }

        private void Awake() {
            VehicleLight = GetComponent<VehicleLight>();
        }
    }
}
