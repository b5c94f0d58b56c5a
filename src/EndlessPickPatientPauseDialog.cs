/// <summary>
/// A BaseDialog bound to the Canvas child EndlessPickPatientPauseDialog, with nothing added.
/// </summary>
public class EndlessPickPatientPauseDialog : BaseDialog<EndlessPickPatientPauseDialog> {
}
