using UnityEngine;
using CitySimulation;

/// <summary>
/// The class the engine starts: creates the vehicle and brings the control screen up while the
/// curtain is black.
/// </summary>
public class GameEntry : MonoBehaviour {
    private void Start() {
        BaseSinglton<VehicleManager>.Instance.CreateVehicle();
        BaseDialog<CurtainDialog>.Instance.PlayCompleteInterlude(() => {
            BaseDialog<ControlDialog>.Instance.Show();
        });
    }
}
