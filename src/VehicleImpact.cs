using UnityEngine;

namespace CitySimulation {

    public class VehicleImpact : MonoBehaviour {
        /// <summary>
        /// Durability lost for each m/s of a collision's relative speed.
        /// </summary>
        private const float DRUABLE_LOSS_PER_SPEED = 0.01f;

        private float _curSurplusDruablePercent = 1;

        /// <summary>
        /// The durability left, 1 when new.
        /// </summary>
        public float CurSurplusDruablePercent {
            get { return _curSurplusDruablePercent; }
        }

        private void OnCollisionEnter(Collision collision) {
            _curSurplusDruablePercent = Mathf.Max(0,
                _curSurplusDruablePercent - collision.relativeVelocity.magnitude * DRUABLE_LOSS_PER_SPEED);
        }
    }
}
