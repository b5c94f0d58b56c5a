/// <summary>
/// A BaseDialog bound to the Canvas child MainMenuDialog, adding nothing.
/// </summary>
public class MainMenuDialog : BaseDialog<MainMenuDialog> {
}
