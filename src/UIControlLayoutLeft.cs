/// <summary>
/// Pulls its controls from ControlLayoutRight when SetLayout runs on it.
/// </summary>
public class UIControlLayoutLeft : BaseUIControlLayout {
    protected override string OtherLayoutName {
        get { return "ControlLayoutRight"; }
    }
}
