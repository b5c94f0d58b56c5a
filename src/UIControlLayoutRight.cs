/// <summary>
/// Pulls its controls from ControlLayoutLeft when SetLayout runs on it.
/// </summary>
public class UIControlLayoutRight : BaseUIControlLayout {
    protected override string OtherLayoutName {
        get { return "ControlLayoutLeft"; }
    }
}
