using UnityEngine;

/// <summary>
/// One side of the control screen; the brake button, gear indicator and gear selector stand in one
/// side's points at a time.
/// </summary>
public abstract class BaseUIControlLayout : MonoBehaviour {
    private static readonly string[] POINT_NAMES = { "BtnBrakePoint", "GearInfoPoint", "GearSelectPoint" };

    protected abstract string OtherLayoutName { get; }

    /// <summary>
    /// Moves what stands in the other side's points into the same points of this one.
    /// </summary>
    public void SetLayout() {
        Transform otherLayoutTran = transform.parent.Find(OtherLayoutName);
        foreach ( string pointName in POINT_NAMES ) {
            Transform pointTran = transform.Find(pointName);
            Transform otherPointTran = otherLayoutTran.Find(pointName);
            while ( otherPointTran.childCount > 0 ) {
                otherPointTran.GetChild(0).SetParent(pointTran, false);
            }
        }
    }
}
