/*
 * Tests that drive the vehicle control screen through its public ControlDialog instance and the
 * static singleton managers, with time advanced by EngineLoop.Step. The Show helper hides the
 * screen, makes a new vehicle, sets the drive state and control mode, and then shows the screen
 * again. The lookup helpers go through the panel transform by child path, so a renamed child fails
 * the test with a null reference. Each test then works the buttons with the shared pointer event
 * and checks text, alpha, active flags and controller inputs.
 */
using System.Collections.Generic;
using CitySimulation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The game's state is static (singletons, dialogs and one scene), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ControlDialogTests {
    /// <summary>
    /// One event object is passed to every simulated press, enter and release.
    /// </summary>
    private static readonly PointerEventData POINTER = new PointerEventData();

    /// <summary>
    /// Read through the singleton on every access, so these properties follow the vehicle and panel
    /// that the latest Show set up.
    /// </summary>
    private static VehicleManager Vehicle {
        get { return BaseSinglton<VehicleManager>.Instance; }
    }

    private static VehicleController Controller {
        get { return Vehicle.CurVehicleController; }
    }

    private static Transform Panel {
        get { return ControlDialog.Instance.PanelTran; }
    }

    // Hides what an earlier test left shown, then shows the screen over a new vehicle.
    private static ControlDialog Show(DriveState driveState = DriveState.Free,
        ControlMode controlMode = ControlMode.LineSteer) {
        // Hiding first means Show starts from the hidden state even when an earlier test left the
        // screen up.
        ControlDialog.Instance.Hide();
        Vehicle.CreateVehicle();
        // Drive state and control mode are set before Show because the tests below expect Show to
        // choose the buttons and steering mode from them.
        Vehicle.CurDriveState = driveState;
        SaveDataManager.Instance.CurControlMode = controlMode;
        ControlDialog.Instance.Show();
        return ControlDialog.Instance;
    }

    private static T Find<T>(string path) where T : Component, new() {
        return Panel.Find(path).GetComponent<T>();
    }

    private static bool IsActive(string path) {
        return Panel.Find(path).gameObject.activeSelf;
    }

    private static float Alpha(Transform tran) {
        return tran.GetComponent<CanvasGroup>().alpha;
    }

    private static bool IsPlaying(string clip) {
        return Panel.GetComponent<Animation>().IsPlaying(clip);
    }

    /// <summary>
    /// Splits the time into 0.1 s engine steps, rounded: Step(1.1f) runs 11 steps and Step(0.6f)
    /// runs 6.
    /// </summary>
    private static void Step(float seconds) {
        for ( int i = 0; i < System.Math.Round(seconds * 10); i++ ) {
            EngineLoop.Step(0.1f);
        }
    }

    [Fact]
    public void CurtainRunsItsHandlersAtTheMidpointAndEndThenHides() {
        List<string> calls = new List<string>();
        CurtainDialog curtain = CurtainDialog.Instance;
        CanvasGroup canvasGroup = curtain.PanelTran.GetComponent<CanvasGroup>();

        // The interlude runs for about a second: no handler has run at 0.4 s, the midpoint handler
        // has run by 0.6 s and the end handler by 1.1 s.
        curtain.PlayCompleteInterlude(() => calls.Add("mid"), () => calls.Add("end"));
        EngineLoop.Step(0.4f);
        Assert.Empty(calls);
        EngineLoop.Step(0.2f);
        Assert.Equal(new[] { "mid" }, calls);
        EngineLoop.Step(0.5f);
        Assert.Equal(new[] { "mid", "end" }, calls);
        Assert.Equal(0, canvasGroup.alpha);
        Assert.False(canvasGroup.blocksRaycasts);

        // With only the midpoint handler, the curtain still blocks raycasts from the start and
        // stops blocking within 1.1 s.
        curtain.PlayCompleteInterlude(() => calls.Add("mid"));
        Assert.True(canvasGroup.blocksRaycasts);
        EngineLoop.Step(1.1f);
        Assert.False(canvasGroup.blocksRaycasts);

        curtain.ShowBlackCurtain();
        Assert.Equal(1, canvasGroup.alpha);
        Assert.True(canvasGroup.blocksRaycasts);
        // Starts true so the assert passes only if the callback ran and saw raycasts already
        // unblocked.
        bool blockedInCallback = true;
        curtain.PlayHideCurtain(() => blockedInCallback = canvasGroup.blocksRaycasts);
        EngineLoop.Step(1.1f);
        Assert.False(blockedInCallback);
    }

    [Fact]
    public void GameEntryCreatesTheVehicleAndShowsTheControlScreenUnderTheCurtain() {
        ControlDialog.Instance.Hide();
        // Kept so the test can show that GameEntry made a new vehicle controller.
        VehicleController oldController = Controller;

        new GameObject("GameEntry").AddComponent<GameEntry>();
        // After 1.1 s the curtain has finished, the control screen is fully visible with its start
        // clip playing, and the curtain no longer blocks input.
        Step(1.1f);

        Assert.NotSame(oldController, Controller);
        Assert.Equal(1, Alpha(Panel));
        Assert.True(IsPlaying("UI_Control_Start"));
        Assert.False(CurtainDialog.Instance.PanelTran.GetComponent<CanvasGroup>().blocksRaycasts);
    }

    [Fact]
    public void ShowSetsTheButtonsByDriveStateAndFollowsTheMoney() {
        // Money is set before Show, and changed again afterwards, to check that the label follows
        // later changes without another Show.
        SaveDataManager.Instance.Money = 120;
        Show(DriveState.Free);
        Assert.True(IsActive("BtnMenu"));
        Assert.False(IsActive("BtnPause"));
        Assert.Equal("KM/H", Find<Text>("InfoDurable/UISpeed/Txt_KMH").text);
        Assert.Equal(1, Alpha(Panel.Find("MiniMapDialog")));
        Assert.Equal("120", Find<Text>("InfoMoney/TxtValue").text);
        SaveDataManager.Instance.Money = 250;
        Assert.Equal("250", Find<Text>("InfoMoney/TxtValue").text);

        // A mission swaps the menu button for the pause button.
        Show(DriveState.Mission);
        Assert.False(IsActive("BtnMenu"));
        Assert.True(IsActive("BtnPause"));
    }

    [Fact]
    public void SpeedAndDurabilityFollowTheVehicle() {
        Show();
        // At -10 m/s the readout shows 36, the magnitude times 3.6 for km/h.
        Controller.speed = -10;
        EngineLoop.Step(0.1f);
        Assert.Equal("36", Find<Text>("InfoDurable/UISpeed/Txt_Value").text);

        // A relative velocity of (0, 6, 8) has magnitude 10, and the test expects durability to
        // read 90.0% and the bar to be 90 wide after it.
        Vehicle.CurVehicleImpact.gameObject.SendMessage("OnCollisionEnter",
            new Collision { relativeVelocity = new Vector3(0, 6, 8) });
        EngineLoop.Step(0.1f);
        Assert.Equal("Durability 90.0%", Find<Text>("InfoDurable/UITitle/TxtValue").text);
        Assert.Equal(90, Find<Image>("InfoDurable/UIProgBar/Bar").rectTransform.sizeDelta.x, 3);

        // Durability never goes below 0.
        Vehicle.CurVehicleImpact.gameObject.SendMessage("OnCollisionEnter",
            new Collision { relativeVelocity = new Vector3(500, 0, 0) });
        EngineLoop.Step(0.1f);
        Assert.Equal("Durability 0.0%", Find<Text>("InfoDurable/UITitle/TxtValue").text);
    }

    [Fact]
    public void BrakeOpensTheGearSelectorAndItsReleaseAppliesTheChosenGear() {
        ControlDialog dialog = Show();
        int gearChanges = 0;
        dialog.OnChangeGearEvent += () => gearChanges++;
        PointerHandleEvent brake = Find<PointerHandleEvent>("ControlLayoutRight/BtnBrakePoint/BtnBrake");
        Transform gearSelect = Panel.Find("ControlLayoutRight/GearSelectPoint/GearSelect");
        // The brake light sits on the vehicle model and is switched on and off by the brake
        // button.
        GameObject brakeLight = Vehicle.CurVehicleData.transform.Find("BrakeLight").gameObject;

        // Hidden, the selector ignores a gear entered.
        gearSelect.Find("GearR").GetComponent<PointerHandleEvent>().OnPointerEnter(POINTER);
        // Entering a gear while the selector is hidden leaves its toggle off.
        Assert.False(gearSelect.Find("GearR").GetComponent<Toggle>().isOn);

        // Holding the brake for a step opens the selector with its gear-in clip and sets full
        // brake input.
        brake.OnPointerDown(POINTER);
        EngineLoop.Step(0.1f);
        Assert.True(gearSelect.gameObject.activeSelf);
        Assert.True(IsPlaying("UI_Control_Gear_In"));
        Assert.Equal(1, Controller.brakeInput);
        gearSelect.Find("GearD").GetComponent<PointerHandleEvent>().OnPointerEnter(POINTER);
        // The release applies the gear last entered (D), raises the gear change event once and
        // turns the brake light off.
        brake.OnPointerUp(POINTER);
        Assert.Equal(TransmissionGearSelector.D, Vehicle.CarPhoneInput.TransmissionGearSelector);
        Assert.Equal(1, gearChanges);
        Assert.False(brakeLight.activeSelf);
        // After 0.6 s the gear display has faded to show D and hide P.
        Step(0.6f);
        Transform gearInfo = Panel.Find("ControlLayoutRight/GearInfoPoint/GearInfo");
        Assert.Equal(1, Alpha(gearInfo.Find("GearD")), 3);
        Assert.Equal(0, Alpha(gearInfo.Find("GearP")), 3);

        // After TryStopBrake the next release keeps the gear and leaves the brake light off.
        brake.OnPointerDown(POINTER);
        EngineLoop.Step(0.1f);
        Assert.True(brakeLight.activeSelf);
        gearSelect.Find("GearR").GetComponent<PointerHandleEvent>().OnPointerEnter(POINTER);
        // Entering R and then calling TryStopBrake means the release applies no gear and raises no
        // event.
        dialog.TryStopBrake();
        brake.OnPointerUp(POINTER);
        Assert.False(brakeLight.activeSelf);
        Assert.Equal(TransmissionGearSelector.D, Vehicle.CarPhoneInput.TransmissionGearSelector);
        Assert.Equal(1, gearChanges);
    }

    [Fact]
    public void BeltLaunchesTheVehicleAndTheGasDrivesByGear() {
        ControlDialog dialog = Show();
        int beltsWorn = 0;
        BaseSinglton<BroadcastMessageManager>.Instance.OnWearSafyBeltEvent += () => beltsWorn++;
        PointerHandleEvent gas = Find<PointerHandleEvent>("BtnGas");

        // The belt button starts the driving clip, marks the belt fastened, enables the controller
        // and raises the broadcast belt event once.
        Find<Button>("BtnSafety").onClick.Invoke();
        Assert.True(IsPlaying("UI_Control_Driving"));
        Assert.True(Vehicle.HaveFastenBelt);
        Assert.True(Controller.enabled);
        Assert.Equal(1, beltsWorn);

        gas.OnPointerDown(POINTER);
        // Gas in the gear a new vehicle starts in gives no throttle.
        Assert.Equal(0, Controller.throttleInput);
        Vehicle.CarPhoneInput.ChangeGearSelector(TransmissionGearSelector.R);
        gas.OnPointerDown(POINTER);
        // VehicleController moves speed toward throttleInput × 30 by at most 5 m/s per second, so
        // the test only checks the sign: below zero after 1 s in R, above zero after 2 s in D.
        Step(1);
        Assert.True(Controller.speed < 0);
        Vehicle.CarPhoneInput.ChangeGearSelector(TransmissionGearSelector.D);
        gas.OnPointerDown(POINTER);
        Step(2);
        Assert.True(Controller.speed > 0);
        gas.OnPointerUp(POINTER);
        // Releasing the gas clears the throttle.
        Assert.Equal(0, Controller.throttleInput);

        // Once belted, the screen comes back with the belted intro.
        dialog.Hide();
        dialog.Show();
        Assert.True(IsPlaying("UI_Control_In"));
    }

    [Fact]
    public void PauseOpensTheMissionsPauseDialogUnlessTheGuideLocksIt() {
        // A mission drive state is needed for the pause button to be active.
        ControlDialog dialog = Show(DriveState.Mission);
        Button pause = Find<Button>("BtnPause");
        Transform normalPause = NormalPickPatientPauseDialog.Instance.PanelTran;
        Transform endlessPause = EndlessPickPatientPauseDialog.Instance.PanelTran;

        // While the guide lock is on, pause shows the inform dialog with text from the language
        // table and leaves the pause dialogs hidden.
        dialog.SetGuideLockPauseFuncation(true);
        pause.onClick.Invoke();
        Assert.Equal(LanguageManager.Instance.GetValue(1027001),
            InformDialog.Instance.PanelTran.Find("TxtMessage").GetComponent<Text>().text);
        Assert.Equal(1, Alpha(InformDialog.Instance.PanelTran));
        Assert.Equal(0, Alpha(normalPause));

        dialog.SetGuideLockPauseFuncation(false);
        // With the lock off, the mission type picks which pause dialog opens.
        BaseSinglton<MissionManager>.Instance.CurMissionType = MissionType.NormalPickPatientMission;
        pause.onClick.Invoke();
        Assert.Equal(1, Alpha(normalPause));
        Assert.Equal(0, Alpha(endlessPause));
        BaseSinglton<MissionManager>.Instance.CurMissionType = MissionType.EndlessPickPatientMission;
        pause.onClick.Invoke();
        Assert.Equal(1, Alpha(endlessPause));
    }

    [Fact]
    public void MainMenuHidesTheScreenAtTheEndOfItsOutClip() {
        ControlDialog dialog = Show();
        int guideEvents = 0;
        BaseSinglton<GuideEventManager>.Instance.OnAfterShowMainMenuEvent += () => guideEvents++;
        Transform mainMenu = MainMenuDialog.Instance.PanelTran;

        // The menu button plays the out clip; at 0.9 s the main menu is not yet shown, and by 1.1
        // s the control panel is hidden and the main menu shown.
        Find<Button>("BtnMenu").onClick.Invoke();
        Assert.True(IsPlaying("UI_Control_Out"));
        EngineLoop.Step(0.9f);
        Assert.Equal(0, Alpha(mainMenu));
        EngineLoop.Step(0.2f);
        Assert.Equal(0, Alpha(Panel));
        Assert.Equal(1, Alpha(mainMenu));
        // The button path does not raise the guide event.
        Assert.Equal(0, guideEvents);

        // The main menu is hidden first so the next alpha check shows that GuideOpenMainmenu
        // opened it again.
        MainMenuDialog.Instance.Hide();
        // GuideOpenMainmenu takes the same out-clip path and also raises the guide event once.
        Show().GuideOpenMainmenu();
        EngineLoop.Step(1.1f);
        Assert.Equal(0, Alpha(Panel));
        Assert.Equal(1, Alpha(mainMenu));
        Assert.Equal(1, guideEvents);
    }

    [Fact]
    public void EachSteeringModeSteersAndSetsTheLayoutSide() {
        Show(controlMode: ControlMode.ButtonSteer);
        Transform brake = Panel.Find("ControlLayoutRight/BtnBrakePoint/BtnBrake");
        PointerHandleEvent btnLeft = Find<PointerHandleEvent>("ControlModeButton/BtnLeft");
        // The left button holds steering at -1 and releasing it sets steering back to 0.
        btnLeft.OnPointerDown(POINTER);
        Assert.Equal(-1, Controller.steerInput);
        btnLeft.OnPointerUp(POINTER);
        Assert.Equal(0, Controller.steerInput);

        Show(controlMode: ControlMode.LineSteer);
        // The test expects a slider value of 0.75 to give steering 0.5 after one step.
        Find<Slider>("ControlModeLine/Slider").value = 0.75f;
        EngineLoop.Step(0.1f);
        Assert.Equal(0.5f, Controller.steerInput, 3);

        Show(controlMode: ControlMode.EmulationSteer);
        PointerHandleEvent wheel = Find<PointerHandleEvent>("ControlModeEmulation/Wheel");
        // While the wheel is held its value drives steering directly; after release, steering is
        // back to 0 within 3 s.
        wheel.OnPointerDown(POINTER);
        Find<Slider>("ControlModeEmulation/Wheel").value = 1;
        Step(0.5f);
        Assert.Equal(1, Controller.steerInput, 3);
        wheel.OnPointerUp(POINTER);
        Step(3);
        Assert.Equal(0, Controller.steerInput, 3);

        Show(controlMode: ControlMode.GravitySensor);
        // A sideways tilt of 0.25 gives steering 0.5, and gravity mode moves the brake button to
        // the left layout.
        Input.acceleration = new Vector3(0.25f, 0, 0);
        EngineLoop.Step(0.1f);
        Assert.Equal(0.5f, Controller.steerInput, 3);
        Assert.Same(Panel.Find("ControlLayoutLeft/BtnBrakePoint"), brake.parent);

        // A second show without a hide leaves only the new mode on.
        Show(controlMode: ControlMode.LineSteer);
        // Changing to a different mode puts the brake button back under the right layout.
        Assert.Same(Panel.Find("ControlLayoutRight/BtnBrakePoint"), brake.parent);
        SaveDataManager.Instance.CurControlMode = ControlMode.ButtonSteer;
        ControlDialog.Instance.Show();
        Assert.False(IsActive("ControlModeLine"));
        Assert.True(IsActive("ControlModeButton"));
        // The two shows subscribed twice: this hide and the next test's Show remove both.
        ControlDialog.Instance.Hide();
    }

    [Fact]
    public void HideStopsTheReadOutsAndTurnsTheModesOff() {
        ControlDialog dialog = Show(controlMode: ControlMode.ButtonSteer);
        Find<PointerHandleEvent>("ControlModeButton/BtnLeft").OnPointerDown(POINTER);
        EngineLoop.Step(0.1f);
        dialog.Hide();
        // Hide clears steering even with the left button still held down.
        Assert.Equal(0, Controller.steerInput);
        string money = Find<Text>("InfoMoney/TxtValue").text;
        // After Hide, money changes no longer update the label.
        SaveDataManager.Instance.Money += 5;
        Assert.Equal(money, Find<Text>("InfoMoney/TxtValue").text);
        Controller.speed = 20;
        // After Hide the speed readout stays at 0 even though the vehicle is moving at 20 m/s.
        EngineLoop.Step(0.1f);
        Assert.Equal("0", Find<Text>("InfoDurable/UISpeed/Txt_Value").text);
        Assert.Equal(0, Alpha(Panel.Find("MiniMapDialog")));
        // The IsActive predicate passes only if none of the four mode panels is still active.
        Assert.DoesNotContain(new[] { "ControlModeLine", "ControlModeButton", "ControlModeEmulation", "ControlModeGravity" },
            IsActive);
    }
}
