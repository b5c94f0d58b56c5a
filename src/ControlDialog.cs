/*
 * Runs the driving HUD. Init finds the widgets under the panel and wires the brake, throttle,
 * safety, pause and menu buttons to a CarPhoneInput taken from VehicleManager. While the dialog is
 * shown, Update refreshes the speed and durability each frame and a money event keeps the money
 * text current. AfterShow and AfterHide pair up those subscriptions and enable at most one of four
 * steering modes. The nested GearSelect appears while the car is nearly stopped with the brake
 * held, and its choice is applied when the brake is released; GearInfo fades the current gear's
 * marker in and the others out. Hiding can run through an exit animation whose end event calls
 * Hide and then an optional callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CitySimulation;




public class ControlDialog : BaseDialog<ControlDialog> {

    /// <summary>
    /// Multiplier applied to the vehicle controller's speed before it is shown; a speed of 10
    /// becomes "36" after FormatSpeed's F0 rounding.
    /// </summary>
    private const float SPEED_TO_SHOW_COFF = 3.6f;


    //-------换挡变量----------
    private const float SPEED_CHANGE_GEAR_CHECK = 5;

    /// <summary>
    /// Signature for callbacks run after the exit animation finishes; see HideByAnim.
    /// </summary>
    public delegate void OnAnimEventHandle();
    private UIControlLayoutLeft _layoutLeftConfig;
    private UIControlLayoutRight _layoutRightConfig;


    //-------方向盘变量
    private const float STEER_MID_VALUE = 0.5f;
    private const float STEER_AXIS_COFF = 2;
    private const float STEER_RECOVY_TIME = 3;
    /// <summary>
    /// Callback run by OnAnimOutEnd after Hide; when it is null nothing extra happens.
    /// </summary>
    private OnAnimEventHandle _onHideAnimEndHandle;

    private const string ANIM_NAME_GEAR_IN = "UI_Control_Gear_In";
    private const string ANIM_NAME_GEAR_Out = "UI_Control_Gear_Out";
    private const string ANIM_NAME_NO_BELT_IN = "UI_Control_Start";
    private const string ANIM_NAME_OUT = "UI_Control_Out";
    private const string ANIM_NAME_HAVE_BELT_IN = "UI_Control_In";
    private const string ANIM_NAME_DRIVING = "UI_Control_Driving";

    /// <summary>
    /// Brake and throttle use press and release events rather than clicks, so each input stays on
    /// for as long as its button is held.
    /// </summary>
    private PointerHandleEvent _btnBrakeUpDownEvent;
    private PointerHandleEvent _btnThrottleUpDownEvent;

    /// <summary>
    /// Supplies brake, throttle, speed and gear; handlers check it for null because it is only
    /// assigned in AfterShow or BindCarPhoneInput.
    /// </summary>
    private CarPhoneInput _carPhoneInput;
    private GearInfo _gearInfo;
    private GearSelect _gearSelect;
    private Animation _anim;
    private ControlModeLine _controlModeLine;
    private ControlModeEmulation _controlModeEmulation;
    private ControlModeButton _controlModeButton;
    private ControlModeGravity _controlModeGravity;

    private Button _btnPause;
    private Button _btnMainMenu;
    private Button _btnSafety;
    /// <summary>
    /// Set by TryStopBrake so that the next pointer release of the brake is ignored, because the
    /// brake was already released in code; it is cleared on that release and again in AfterShow.
    /// </summary>
    private bool _brakeUpEventDontInvoke;

    /// <summary>
    /// When true, the pause button shows a notice instead of opening a pause dialog; it is set
    /// through SetGuideLockPauseFuncation.
    /// </summary>
    private bool _guideLockPauseFunction;

    private Text _txtSpeed;
    private Text _txtSpeedTitle;
    private Text _txtMoney;
    private Text _txtDurable;
    private FilledHorizontalImgBar _filledBarDurableBar;
    private Image _imgDurable;
    private MiniMapSubDialog _miniMapSubDialog;

    /// <summary>
    /// Raised after a brake release hands the selected gear to the input, and only when an input is
    /// bound.
    /// </summary>
    public event GuideEventHandle OnChangeGearEvent;

    /// <summary>
    /// Must run before any show or handler, because every widget and sub-object used elsewhere is
    /// looked up here by path; if a child is renamed, Find returns null and the following
    /// GetComponent call throws.
    /// </summary>
    public override void Init() {
        base.Init();
        _btnBrakeUpDownEvent = PanelTran.Find("ControlLayoutRight/BtnBrakePoint/BtnBrake").
            GetComponent<PointerHandleEvent>();
        _btnThrottleUpDownEvent = PanelTran.Find("BtnGas").GetComponent<PointerHandleEvent>();
        _gearInfo = new GearInfo(PanelTran.Find("ControlLayoutRight/GearInfoPoint/GearInfo"));
        _gearSelect = new GearSelect(PanelTran.Find("ControlLayoutRight/GearSelectPoint/GearSelect"));
        // Starts the selector hidden; IsVisble being false is what lets Update open it later.
        _gearSelect.DisEnableSelectGear();
        _anim = PanelTran.GetComponent<Animation>();
        _btnSafety = PanelTran.Find("BtnSafety").GetComponent<Button>();
        _btnPause = PanelTran.Find("BtnPause").GetComponent<Button>();

        _btnMainMenu = PanelTran.Find("BtnMenu").GetComponent<Button>();

        _txtSpeed = PanelTran.Find("InfoDurable/UISpeed/Txt_Value").GetComponent<Text>();//车速文本
        _txtSpeedTitle = PanelTran.Find("InfoDurable/UISpeed/Txt_KMH").GetComponent<Text>();//车速文本

        _txtDurable = PanelTran.Find("InfoDurable/UITitle/TxtValue").GetComponent<Text>();
        _txtMoney = PanelTran.Find("InfoMoney/TxtValue").GetComponent<Text>();

        _imgDurable = PanelTran.Find("InfoDurable/UIProgBar/Bar").GetComponent<Image>();
        // The bar is built with the image's current width as its full length, and Update feeds it
        // the durability fraction.
        _filledBarDurableBar = new FilledHorizontalImgBar(_imgDurable, _imgDurable.rectTransform.sizeDelta.x);

        // The four steering modes are bound once here and are switched later by SwitchControlMode.
        _controlModeLine = ControlModeLine.BuildBind(PanelGo);
        _controlModeEmulation = ControlModeEmulation.BuildBind(PanelGo);
        _controlModeButton = ControlModeButton.BuildBind(PanelGo);
        _controlModeGravity = ControlModeGravity.BuildBind(PanelGo);
        _layoutLeftConfig = PanelTran.Find("ControlLayoutLeft").GetComponent<UIControlLayoutLeft>();
        _layoutRightConfig = PanelTran.Find("ControlLayoutRight").GetComponent<UIControlLayoutRight>();
        _miniMapSubDialog = new MiniMapSubDialog();
        _miniMapSubDialog.BindSubDialog(PanelTran.Find("MiniMapDialog").gameObject);




        _btnSafety.onClick.AddListener(() => { OnBtnClick(_btnSafety); });
        _btnBrakeUpDownEvent.OnDown += OnBtnBrakeDown;
        _btnBrakeUpDownEvent.OnUp += OnBtnBrakeUp;
        _btnThrottleUpDownEvent.OnDown += OnBtnThrottleDown;
        _btnThrottleUpDownEvent.OnUp += OnBtnThrottleUp;
        _btnPause.onClick.AddListener(() => { OnBtnClick(_btnPause); });
        _btnMainMenu.onClick.AddListener(() => { OnBtnClick(_btnMainMenu); });


        // Adds an event at 1.0 on the exit clip that calls OnAnimOutEnd, which is what finally
        // hides the dialog after HideByAnim.
        AnimationEventLoader eventLoader = AnimationEventLoader.BuildBind(_anim);
        eventLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_OUT), 1.0f, OnAnimOutEnd);

        _guideLockPauseFunction = false;
    }


    /// <summary>
    /// Picks the entry clip from the seat-belt flag: the start clip when no belt is fastened,
    /// otherwise the normal in clip.
    /// </summary>
    public override void CanvasShowLogic() {
        base.CanvasShowLogic();
        if ( BaseSinglton<VehicleManager>.Instance.HaveFastenBelt == false ) {
            _anim.Play(ANIM_NAME_NO_BELT_IN);
        }
        else {
            _anim.Play(ANIM_NAME_HAVE_BELT_IN);
        }
    }

    public override void CanvasHideLogic() {
        // Stops any running clip before the base hide, guarding against _anim not having been set.
        if ( _anim != null ) {
            _anim.Stop();
        }
        base.CanvasHideLogic();
    }

    public override void AfterShow() {
        base.AfterShow();

        // Clears a swallow flag left by a TryStopBrake before the last hide, so the first brake
        // release after showing is handled.
        _brakeUpEventDontInvoke = false;
        _txtSpeedTitle.text = LanguageManager.Instance.GetValue(1015002);
        _miniMapSubDialog.Show();
        // The input is fetched before ShowCurGearInfo and SwitchControlMode because both pass it
        // on; fetched later, it would leave them with the previous input or with null.
        _carPhoneInput = BaseSinglton<VehicleManager>.Instance.CarPhoneInput;
        ShowCurGearInfo();
        SwitchControlMode(SaveDataManager.Instance.CurControlMode);

        // Free driving offers the main menu and missions offer pause; any other state leaves both
        // buttons as they were.
        switch ( BaseSinglton<VehicleManager>.Instance.CurDriveState ) {
            case DriveState.Free :
                _btnMainMenu.gameObject.SetActive(true);
                _btnPause.gameObject.SetActive(false);
                break;
            case DriveState.Mission :
                _btnMainMenu.gameObject.SetActive(false);
                _btnPause.gameObject.SetActive(true);
                break;
        }

        RefreshMoneyShow();
        // Both subscriptions are undone in AfterHide; without that pairing, each show would add
        // another copy and the handlers would run several times per event.
        SaveDataManager.Instance.OnMoneyChangeEvent += RefreshMoneyShow;
        TimerManager.Instance.UpdateDelegateEvent += Update;
    }


    public override void AfterHide() {
        base.AfterHide();
        TimerManager.Instance.UpdateDelegateEvent -= Update;
        SaveDataManager.Instance.OnMoneyChangeEvent -= RefreshMoneyShow;
        // Switches off all four modes, whichever one was active.
        _controlModeLine.DisEnableMode();
        _controlModeEmulation.DisEnableMode();
        _controlModeButton.DisEnableMode();
        _controlModeGravity.DisEnableMode();
        _miniMapSubDialog.Hide();
    }

    /// <summary>
    /// Clears any callback left by an earlier HideByAnim, so a plain hide runs nothing extra.
    /// </summary>
    public void HideByAnim() {
        _onHideAnimEndHandle = null;
        _anim.Play(ANIM_NAME_OUT);
    }

    //先动画再反应回调
    public void HideByAnim(OnAnimEventHandle onHideAnimEndHandle) {
        _onHideAnimEndHandle = onHideAnimEndHandle;
        _anim.Play(ANIM_NAME_OUT);
    }

    /// <summary>
    /// Called by the exit clip's event; it hides first and then runs the callback, so the callback
    /// sees this dialog already hidden.
    /// </summary>
    public void OnAnimOutEnd() {
        Hide();
        if ( _onHideAnimEndHandle != null ) {
            _onHideAnimEndHandle();
        }
    }

    /// <summary>
    /// Runs each frame through TimerManager while the dialog is shown, and calls base.Update too.
    /// </summary>
    public override void Update() {
        base.Update();

        if ( _carPhoneInput != null ) {
            // The selector opens when the absolute speed is at most SPEED_CHANGE_GEAR_CHECK, the
            // brake is on and the selector is not already open; a speed of -3 passes the threshold
            // of 5. Once it is open, IsVisble stops the gear-in clip from restarting every frame.
            if ( Mathf.Abs(_carPhoneInput.VehicleSpeed) <= SPEED_CHANGE_GEAR_CHECK && _carPhoneInput.IsBrakeOn &&
                 _gearSelect.IsVisble == false ) {
                _gearSelect.EnableSelectGear(_carPhoneInput.TransmissionGearSelector);
                _anim.Play(ANIM_NAME_GEAR_IN);
            }
        }

        // Rewrites the speed text every frame, whether or not an input is bound.
        _txtSpeed.text = FormatSpeed();

        if ( BaseSinglton<VehicleManager>.Instance.CurVehicleImpact != null ) {

            // Shows the remaining durability fraction as a percentage with one decimal (0.8734
            // becomes "87.3"), while the bar takes the raw fraction; both are skipped when there
            // is no impact object.
            _txtDurable.text = LanguageManager.Instance.GetValueToFormat(1015001
                , (BaseSinglton<VehicleManager>.Instance.CurVehicleImpact.CurSurplusDruablePercent * 100).ToString("F1"));
            _filledBarDurableBar.SetFillAmount(
                BaseSinglton<VehicleManager>.Instance.CurVehicleImpact.CurSurplusDruablePercent);
        }
    }

    /// <summary>
    /// Plays the driving clip and starts the vehicle; the safety button calls this.
    /// </summary>
    public void OpenDriveControl() {
        _anim.Play(ANIM_NAME_DRIVING);
        BaseSinglton<VehicleManager>.Instance.LaunchVehicle();
    }


    /// <summary>
    /// Replaces the input used by all handlers; the next AfterShow overwrites it again from
    /// VehicleManager.
    /// </summary>
    public void BindCarPhoneInput(CarPhoneInput carPhoneInput) {
        _carPhoneInput = carPhoneInput;
    }

    /// <summary>
    /// Turns the brake light on even when no input is bound.
    /// </summary>
    private void OnBtnBrakeDown(PointerEventData eventData) {
        if ( _carPhoneInput != null ) {
            _carPhoneInput.OpenBrake();
        }

        BaseSinglton<VehicleManager>.Instance.CurVehicleData.VehicleLight.OpenBrakeLight();
    }

    /// <summary>
    /// A release that follows TryStopBrake only clears the flag and returns, so no gear is applied
    /// and no gear event fires for it.
    /// </summary>
    private void OnBtnBrakeUp(PointerEventData eventData) {
        if ( _brakeUpEventDontInvoke == true ) {
            _brakeUpEventDontInvoke = false;
            return;
        }

        if ( _carPhoneInput != null ) {
            _carPhoneInput.CloseBrake();
        }

        // Plays the gear-out clip only if the selector was open, then hides the selector in every
        // case.
        if ( _gearSelect.IsVisble == true ) {
            _anim.Play(ANIM_NAME_GEAR_Out);
        }
        _gearSelect.DisEnableSelectGear();

        if ( _carPhoneInput != null ) {
            // Applies whatever the toggles currently choose; if the selector was not opened during
            // this press, they still hold the choice from its last opening, or P from Init.
            _carPhoneInput.ChangeGearSelector(_gearSelect.CurChooseGearSelector);
            if ( OnChangeGearEvent != null ) {
                OnChangeGearEvent();
            }
        }

        // Refreshes the gear markers from the input after the change.
        ShowCurGearInfo();
        BaseSinglton<VehicleManager>.Instance.CurVehicleData.VehicleLight.CloseBrakeLight();
    }

    private void ShowCurGearInfo() {
        if ( _carPhoneInput != null ) {
            _gearInfo.ShowGearSelect(_carPhoneInput.TransmissionGearSelector);
        }
    }


    private void OnBtnThrottleDown(PointerEventData eventData) {
        if ( _carPhoneInput != null ) {
            _carPhoneInput.OpenThrottle();
        }
    }

    private void OnBtnThrottleUp(PointerEventData eventData) {
        if ( _carPhoneInput != null ) {
            _carPhoneInput.CloseThrottle();
        }
    }


    /// <summary>
    /// One handler serves three buttons, which it tells apart by reference.
    /// </summary>
    private void OnBtnClick(Button btn) {
        if ( btn == _btnPause ) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);

            // While a guide locks pause, only a notice is shown; the click sound has already
            // played.
            if ( _guideLockPauseFunction ) {
                BaseDialog<InformDialog>.Instance.ShowInformOnly(LanguageManager.Instance.GetValue(1027001));
                return;
            }

            // Only the two patient missions have a pause dialog; any other mission type does
            // nothing here.
            switch ( BaseSinglton<MissionManager>.Instance.CurMissionType ) {
                case MissionType.NormalPickPatientMission :
                    BaseDialog<NormalPickPatientPauseDialog>.Instance.Show(true);
                    break;
                case MissionType.EndlessPickPatientMission :
                    BaseDialog<EndlessPickPatientPauseDialog>.Instance.Show(true);
                    break;
            }
        }
        else if ( btn == _btnSafety ) {
            // The safety button plays no click sound; it launches the vehicle and then broadcasts
            // the belt event.
            OpenDriveControl();
            BaseSinglton<BroadcastMessageManager>.Instance.InvokeWearSafyBeltEvent();
        }
        else if ( btn == _btnMainMenu ) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            // The main menu opens only after the exit clip ends and this dialog is hidden.
            HideByAnim(() => { BaseDialog<MainMenuDialog>.Instance.Show(true); });
        }
    }

    /// <summary>
    /// Releases a held brake from code with the same cleanup as a pointer release, except that no
    /// gear is applied; the flag then turns the user's later pointer release into a no-op. Does
    /// nothing when the brake is off or no input is bound.
    /// </summary>
    public void TryStopBrake() {
        if ( _carPhoneInput != null && _carPhoneInput.IsBrakeOn ) {
            _carPhoneInput.CloseBrake();

            if ( _gearSelect.IsVisble == true ) {
                _anim.Play(ANIM_NAME_GEAR_Out);
            }
            _gearSelect.DisEnableSelectGear();
            BaseSinglton<VehicleManager>.Instance.CurVehicleData.VehicleLight.CloseBrakeLight();
            _brakeUpEventDontInvoke = true;
        }
    }

    /// <summary>
    /// Lets other code refresh the gear markers from the bound input.
    /// </summary>
    public void SyncGearBoxShow() {
        ShowCurGearInfo();
    }

    /// <summary>
    /// Disables every mode before enabling one, so two modes never drive the input together; an
    /// unmatched mode leaves none enabled but still runs the layout switch.
    /// </summary>
    private void SwitchControlMode(ControlMode controlMode) {
        _controlModeLine.DisEnableMode();
        _controlModeButton.DisEnableMode();
        _controlModeEmulation.DisEnableMode();
        _controlModeGravity.DisEnableMode();

        switch ( controlMode ) {
            case ControlMode.LineSteer :
                _controlModeLine.EnableMode(_carPhoneInput);
                break;
            case ControlMode.ButtonSteer :
                _controlModeButton.EnableMode(_carPhoneInput);
                break;
            case ControlMode.EmulationSteer :
                _controlModeEmulation.EnableMode(_carPhoneInput);
                break;
            case ControlMode.GravitySensor :
                _controlModeGravity.EnableMode(_carPhoneInput);
                break;
        }
        SwitchUIlayoutByContorlMode(controlMode);
    }


    /// <summary>
    /// Gravity mode uses the left layout; the three on-screen steering modes share the right one.
    /// </summary>
    private void SwitchUIlayoutByContorlMode(ControlMode controlMode) {
        switch ( controlMode ) {
            case ControlMode.LineSteer :
            case ControlMode.EmulationSteer :
            case ControlMode.ButtonSteer :
                _layoutRightConfig.SetLayout();
                break;
            case ControlMode.GravitySensor :
                _layoutLeftConfig.SetLayout();
                break;
        }
    }


    /// <summary>
    /// Takes the absolute value, so reversing shows a positive number; F0 rounds to a whole number.
    /// </summary>
    private string FormatSpeed() {
        return Mathf.Abs(BaseSinglton<VehicleManager>.Instance.CurVehicleController.speed * SPEED_TO_SHOW_COFF)
            .ToString("F0");
    }


    /// <summary>
    /// Also serves as the money-change handler, so the text follows the saved money.
    /// </summary>
    private void RefreshMoneyShow() {
        _txtMoney.text = SaveDataManager.Instance.Money.ToString();
    }

    /// <summary>
    /// Works like the main-menu button but also fires the guide event after the menu is shown.
    /// </summary>
    public void GuideOpenMainmenu() {
        HideByAnim(() => {
            BaseDialog<MainMenuDialog>.Instance.Show(true);
            BaseSinglton<GuideEventManager>.Instance.InvokeAfterShowMainMenuEvent();
        });
    }


    public void SetGuideLockPauseFuncation(bool isLock) {
        _guideLockPauseFunction = isLock;
    }

    /// <summary>
    /// Shows P, D and R toggles while the brake is held near standstill; the pointer entering a
    /// toggle while the selector is visible selects it, so dragging across the toggles picks a
    /// gear.
    /// </summary>
    public class GearSelect {

        private Transform _rootTran;
        private GameObject _rootGo;
        private Toggle _togGearP;
        private Toggle _togGearD;
        private Toggle _togGearR;

        private PointerHandleEvent _pointerEventGearP;
        private PointerHandleEvent _pointerEventGearD;
        private PointerHandleEvent _pointerEventGearR;
        private bool _isVisble;


        /// <summary>
        /// Checks P, then D, and returns R when neither is on, so R is also the answer when no
        /// toggle is on at all.
        /// </summary>
        public TransmissionGearSelector CurChooseGearSelector {
            get {
                if ( _togGearP.isOn ) {
                    return TransmissionGearSelector.P;
                }
                if ( _togGearD.isOn ) {
                    return TransmissionGearSelector.D;
                }
                return TransmissionGearSelector.R;
            }
        }

        public bool IsVisble {
            get { return _isVisble; }
        }


        /// <summary>
        /// Construction looks up the toggles, sets P on and leaves the selector hidden.
        /// </summary>
        public GearSelect(Transform rootTran) {
            _rootTran = rootTran;
            Init();
        }


        public void Init() {
            _rootGo = _rootTran.gameObject;
            _togGearP = _rootTran.Find("GearP").GetComponent<Toggle>();
            _togGearD = _rootTran.Find("GearD").GetComponent<Toggle>();
            _togGearR = _rootTran.Find("GearR").GetComponent<Toggle>();

            _pointerEventGearP = _rootTran.Find("GearP").GetComponent<PointerHandleEvent>();
            _pointerEventGearD = _rootTran.Find("GearD").GetComponent<PointerHandleEvent>();
            _pointerEventGearR = _rootTran.Find("GearR").GetComponent<PointerHandleEvent>();
            _togGearP.isOn = true;

            _pointerEventGearP.OnEnter += OnEnterGearP;
            _pointerEventGearD.OnEnter += OnEnterGearD;
            _pointerEventGearR.OnEnter += OnEnterGearR;
            _rootGo.SetActive(false);
        }

        private void OnEnterGearP(PointerEventData eventData) {
            // Pointer entry is ignored while the selector is hidden.
            if ( _isVisble ) {
                _togGearP.isOn = true;
            }
        }

        private void OnEnterGearD(PointerEventData eventData) {
            if ( _isVisble ) {
                _togGearD.isOn = true;
            }
        }

        private void OnEnterGearR(PointerEventData eventData) {
            if ( _isVisble ) {
                _togGearR.isOn = true;
            }
        }

        /// <summary>
        /// Shows the selector and sets the toggles to match the car's current gear, so releasing
        /// without moving keeps the same gear.
        /// </summary>
        public void EnableSelectGear(TransmissionGearSelector curGearSelector) {
            _rootGo.SetActive(true);
            _isVisble = true;
            switch ( curGearSelector ) {
                case TransmissionGearSelector.P :
                    _togGearP.isOn = true;
                    _togGearD.isOn = false;
                    _togGearR.isOn = false;
                    break;
                case TransmissionGearSelector.D :
                    _togGearP.isOn = false;
                    _togGearD.isOn = true;
                    _togGearR.isOn = false;
                    break;
                case TransmissionGearSelector.R :
                    _togGearP.isOn = false;
                    _togGearD.isOn = false;
                    _togGearR.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// Hides the selector and marks it not visible, which lets Update open it again.
        /// </summary>
        public void DisEnableSelectGear() {
            _rootGo.SetActive(false);
            _isVisble = false;
        }
    }


    /// <summary>
    /// Keeps one fading marker per gear and shows only the current one.
    /// </summary>
    public class GearInfo {

        private Transform _rootTran;
        private GameObject _rootGo;
        private GearInfoLerpCom _gearInfoLerpComP;
        private GearInfoLerpCom _gearInfoLerpComD;
        private GearInfoLerpCom _gearInfoLerpComR;


        public GearInfo(Transform rootTran) {
            _rootTran = rootTran;
            Init();
        }

        private void Init() {
            _rootGo = _rootTran.gameObject;
            CanvasGroup canvasGroupP = _rootTran.Find("GearP").GetComponent<CanvasGroup>();
            CanvasGroup canvasGroupD = _rootTran.Find("GearD").GetComponent<CanvasGroup>();
            CanvasGroup canvasGroupR = _rootTran.Find("GearR").GetComponent<CanvasGroup>();


            _gearInfoLerpComP = new GearInfoLerpCom(canvasGroupP);
            _gearInfoLerpComD = new GearInfoLerpCom(canvasGroupD);
            _gearInfoLerpComR = new GearInfoLerpCom(canvasGroupR);
        }

        /// <summary>
        /// An unmatched value leaves all three markers as they are.
        /// </summary>
        public void ShowGearSelect(TransmissionGearSelector gearSelector) {
            switch ( gearSelector ) {
                case TransmissionGearSelector.P :
                    _gearInfoLerpComP.LerpShow();
                    _gearInfoLerpComD.LerpHide();
                    _gearInfoLerpComR.LerpHide();
                    break;
                case TransmissionGearSelector.D :
                    _gearInfoLerpComP.LerpHide();
                    _gearInfoLerpComD.LerpShow();
                    _gearInfoLerpComR.LerpHide();
                    break;
                case TransmissionGearSelector.R :
                    _gearInfoLerpComP.LerpHide();
                    _gearInfoLerpComD.LerpHide();
                    _gearInfoLerpComR.LerpShow();
                    break;
            }
        }

        /// <summary>
        /// Fades one CanvasGroup's alpha to 1 or 0 by subscribing to TimerManager's per-frame
        /// event, and unsubscribes once the target is reached.
        /// </summary>
        public class GearInfoLerpCom {

            private CanvasGroup _canvasGroupGear;
            private float _lerpTime;
            private const float LERP_TIME = 0.5f;

            public GearInfoLerpCom(CanvasGroup canvasGroup) {
                _canvasGroupGear = canvasGroup;
            }

            /// <summary>
            /// Removing both handlers first means a show cancels a running hide and a repeated show
            /// adds no second copy; at alpha 1 nothing is subscribed.
            /// </summary>
            public void LerpShow() {
                RemoveUpdateEvent();
                ResetLerpTime();
                if ( _canvasGroupGear.alpha != 1 ) {
                    TimerManager.Instance.UpdateDelegateEvent += LerpShowLogic;
                }
            }

            /// <summary>
            /// t rises by deltaTime/0.5, and alpha closes t of the remaining gap to 1. From 0 with
            /// 0.1 s frames, alpha goes 0.2, 0.52, 0.808, 0.9616, then exactly 1 when t reaches 1,
            /// and the next frame unsubscribes.
            /// </summary>
            private void LerpShowLogic() {
                if ( _canvasGroupGear.alpha >= 1 ) {
                    RemoveUpdateEvent();
                    return;
                }

                _lerpTime += Time.deltaTime;
                float t = Mathf.Clamp01(_lerpTime / LERP_TIME);
                _canvasGroupGear.alpha = Mathf.Lerp(_canvasGroupGear.alpha, 1, t);
            }


            public void LerpHide() {
                RemoveUpdateEvent();
                ResetLerpTime();
                if ( _canvasGroupGear.alpha != 0 ) {
                    TimerManager.Instance.UpdateDelegateEvent += LerpHideLogic;
                }
            }

            /// <summary>
            /// Mirrors LerpShowLogic toward 0; alpha reaches exactly 0 once _lerpTime reaches
            /// LERP_TIME, and the fade ends on the next frame.
            /// </summary>
            private void LerpHideLogic() {
                if ( _canvasGroupGear.alpha <= 0 ) {
                    RemoveUpdateEvent();
                    return;
                }

                _lerpTime += Time.deltaTime;
                float t = Mathf.Clamp01(_lerpTime / LERP_TIME);
                _canvasGroupGear.alpha = Mathf.Lerp(_canvasGroupGear.alpha, 0, t);
            }

            /// <summary>
            /// Removing a delegate that is not in the event has no effect, so both can be removed
            /// whichever one is active.
            /// </summary>
            private void RemoveUpdateEvent() {
                TimerManager.Instance.UpdateDelegateEvent -= LerpShowLogic;
                TimerManager.Instance.UpdateDelegateEvent -= LerpHideLogic;
            }

            private void ResetLerpTime() {
                _lerpTime = 0;
            }
        }
    }
}
