/// <summary>
/// Raises UpdateDelegateEvent every frame for what is not a MonoBehaviour.
/// </summary>
public class TimerManager : BaseMonoSinglton<TimerManager> {
    public delegate void UpdateDelegate();

    public event UpdateDelegate UpdateDelegateEvent;

    private void Update() {
        if ( UpdateDelegateEvent != null ) {
            UpdateDelegateEvent();
        }
    }
}
