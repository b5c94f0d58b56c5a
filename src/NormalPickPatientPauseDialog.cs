/// <summary>
/// A BaseDialog bound to the Canvas child NormalPickPatientPauseDialog, adding nothing.
/// </summary>
public class NormalPickPatientPauseDialog : BaseDialog<NormalPickPatientPauseDialog> {
}
