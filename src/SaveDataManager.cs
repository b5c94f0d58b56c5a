/// <summary>
/// Lists four steering modes; SaveDataManager keeps the chosen one and the money, and each set of
/// Money, even to an unchanged value, raises OnMoneyChangeEvent.
/// </summary>
public enum ControlMode {
    LineSteer,
    ButtonSteer,
    EmulationSteer,
    GravitySensor
}

public class SaveDataManager : BaseSinglton<SaveDataManager> {
    public delegate void MoneyChangeHandle();

    private int _money;

    public event MoneyChangeHandle OnMoneyChangeEvent;

    public ControlMode CurControlMode { get; set; }

    public int Money {
        get { return _money; }
        set {
            _money = value;
            if ( OnMoneyChangeEvent != null ) {
                OnMoneyChangeEvent();
            }
        }
    }
}
