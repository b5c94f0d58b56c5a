/*
 * Main puts GameEntry on a new object, then interleaves touches on the control screen (a button's
 * onClick, a PointerHandleEvent handler, a slider value) with calls to Run, which steps the engine
 * loop and prints one row of screen state. Each control is found by a slash-separated path under
 * ControlDialog.Instance.PanelTran.
 */
using System;
using System.Linq;
using CitySimulation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Plays the engine's part: starts the game, drives a short trip and prints the control screen.
public static class Program {
    private static readonly string[] CLIPS = { "UI_Control_Start", "UI_Control_In", "UI_Control_Driving",
        "UI_Control_Gear_In", "UI_Control_Gear_Out", "UI_Control_Out" };
    /// <summary>
    /// The stub's PointerEventData holds nothing, so one instance serves every simulated touch.
    /// </summary>
    private static readonly PointerEventData POINTER = new PointerEventData();

    public static void Main() {
        new GameObject("GameEntry").AddComponent<GameEntry>();
        Run("curtain", 0.6f);
        Run("screen up", 0.6f);
        Find<Button>("BtnSafety").onClick.Invoke();
        Run("belt", 1.1f);
        PointerHandleEvent brake = Find<PointerHandleEvent>("ControlLayoutRight/BtnBrakePoint/BtnBrake");
        brake.OnPointerDown(POINTER);
        Run("brake", 0.1f);
        Find<PointerHandleEvent>("ControlLayoutRight/GearSelectPoint/GearSelect/GearD").OnPointerEnter(POINTER);
        brake.OnPointerUp(POINTER);
        Run("release in D", 0.6f);
        Find<PointerHandleEvent>("BtnGas").OnPointerDown(POINTER);
        Find<Slider>("ControlModeLine/Slider").value = 0.6f;
        Run("throttle", 3);
        // SendMessage reaches VehicleImpact's private OnCollisionEnter: the relative speed (12, 0,
        // 5) has magnitude 13, so durability drops by 0.13, from 1 to 0.87.
        BaseSinglton<VehicleManager>.Instance.CurVehicleImpact.gameObject.SendMessage("OnCollisionEnter",
            new Collision { relativeVelocity = new Vector3(12, 0, 5) });
        Run("collision", 0.1f);
        Find<Button>("BtnMenu").onClick.Invoke();
        Run("main menu", 1.1f);
    }

    private static T Find<T>(string path) where T : Component, new() {
        return ControlDialog.Instance.PanelTran.Find(path).GetComponent<T>();
    }

    private static void Run(string what, float seconds) {
        // Seconds become tenth-second steps, rounded: 0.6 gives 6 steps and 3 gives 30.
        for ( int i = 0; i < Math.Round(seconds * 10); i++ ) {
            EngineLoop.Step(0.1f);
        }
        Transform panel = ControlDialog.Instance.PanelTran;
        Transform gearInfo = panel.Find("ControlLayoutRight/GearInfoPoint/GearInfo");
        Animation anim = panel.GetComponent<Animation>();
        // The gear column shows the first of GearP, GearD and GearR whose CanvasGroup alpha is
        // above 0.5, and First throws if none is; the clip column shows the first playing clip of
        // CLIPS, else a dash.
        Console.WriteLine("{0,-13}| screen {1} | {2} {3} | {4} | money {5} | gear {6} | clip {7}", what,
            panel.GetComponent<CanvasGroup>().alpha,
            Find<Text>("InfoDurable/UISpeed/Txt_Value").text, Find<Text>("InfoDurable/UISpeed/Txt_KMH").text,
            Find<Text>("InfoDurable/UITitle/TxtValue").text, Find<Text>("InfoMoney/TxtValue").text,
            new[] { "GearP", "GearD", "GearR" }.First(gear => gearInfo.Find(gear).GetComponent<CanvasGroup>().alpha > 0.5f),
            CLIPS.FirstOrDefault(anim.IsPlaying) ?? "-");
    }
}
