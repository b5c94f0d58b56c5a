/*
 * Turns the brake light on or off by activating or deactivating the child object BrakeLight, which
 * Awake looks up once.
 */
using UnityEngine;

namespace CitySimulation {

    public class VehicleLight : MonoBehaviour {
        private GameObject _brakeLightGo;

        private void Awake() {
            _brakeLightGo = transform.Find("BrakeLight").gameObject;
        }

        public void OpenBrakeLight() {
            _brakeLightGo.SetActive(true);
        }

        public void CloseBrakeLight() {
            _brakeLightGo.SetActive(false);
        }
    }
}
