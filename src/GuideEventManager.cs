/// <summary>
/// OnAfterShowMainMenuEvent runs its handlers when InvokeAfterShowMainMenuEvent is called, and
/// nothing happens when none are subscribed.
/// </summary>
public delegate void GuideEventHandle();

public class GuideEventManager {
    public event GuideEventHandle OnAfterShowMainMenuEvent;

    public void InvokeAfterShowMainMenuEvent() {
        if ( OnAfterShowMainMenuEvent != null ) {
            OnAfterShowMainMenuEvent();
        }
    }
}
