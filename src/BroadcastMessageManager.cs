/// <summary>
/// Raises OnWearSafyBeltEvent on InvokeWearSafyBeltEvent, and does nothing while no handler is
/// subscribed.
/// </summary>
public class BroadcastMessageManager {
    public delegate void BroadcastEventHandle();

    public event BroadcastEventHandle OnWearSafyBeltEvent;

    public void InvokeWearSafyBeltEvent() {
        if ( OnWearSafyBeltEvent != null ) {
            OnWearSafyBeltEvent();
        }
    }
}
