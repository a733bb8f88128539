/*
 * Drives the first view shown, with two buttons, DeviceRun and DeviceSplit, each leading to the
 * view of that type. The eight fields are bound once by node name in InitView; Init wires both
 * buttons through MRTKButtonListener each time the view is shown, and OnViewHide removes the same
 * delegates. Gaze swaps a button's Select and NoSelect images, a press on either button plays the
 * shared press sound, and a release while the button still has gaze or touch plays the release
 * sound, waits, hides this view and shows the chosen one.
 */
using Article;
using Article.VallezaFramework.Manager;
using Cysharp.Threading.Tasks;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;
using VallezaFramework;

/// <summary>
/// The first view: leads to the device-run menu or the split view.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class PracticeMode : BaseWindow
{
    /// <summary>
    /// The Interactable and pressable button of a button come from the same node, and its two
    /// images from nodes named after it plus Select and NoSelect.
    /// </summary>
    private Interactable _deviceRunInteractable;
    private PressableButtonHoloLens2 _deviceRunPressableButtonHoloLens2;
    private Image _deviceRunSelect;
    private Image _deviceRunNoSelect;
    private Interactable _deviceSplitInteractable;
    private PressableButtonHoloLens2 _deviceSplitPressableButtonHoloLens2;
    private Image _deviceSplitSelect;
    private Image _deviceSplitNoSelect;

    public override void Init()
    {
        MRTKButtonListener.AddListener(_deviceRunInteractable, _deviceRunPressableButtonHoloLens2, OnDeviceRunEnter, OnDeviceRunExit, OnButtonPressed, OnDeviceRunRelease);
        // OnButtonPressed serves both buttons, since a press on either one only plays the sound.
        MRTKButtonListener.AddListener(_deviceSplitInteractable, _deviceSplitPressableButtonHoloLens2, OnDeviceSplitEnter, OnDeviceSplitExit, OnButtonPressed, OnDeviceSplitRelease);
    }

    protected override void InitView()
    {
        BindUi(ref _deviceRunInteractable, "DeviceRun");
        BindUi(ref _deviceRunPressableButtonHoloLens2, "DeviceRun");
        BindUi(ref _deviceRunSelect, "DeviceRunSelect");
        BindUi(ref _deviceRunNoSelect, "DeviceRunNoSelect");
        BindUi(ref _deviceSplitInteractable, "DeviceSplit");
        BindUi(ref _deviceSplitPressableButtonHoloLens2, "DeviceSplit");
        BindUi(ref _deviceSplitSelect, "DeviceSplitSelect");
        BindUi(ref _deviceSplitNoSelect, "DeviceSplitNoSelect");
    }

    protected override void InitListener()
    {
    }

    private void OnDeviceRunEnter()
    {
        DisPlayObj(true, _deviceRunSelect);
        DisPlayObj(false, _deviceRunNoSelect);
    }

    private void OnDeviceRunExit()
    {
        DisPlayObj(false, _deviceRunSelect);
        DisPlayObj(true, _deviceRunNoSelect);
    }

    private void OnDeviceSplitEnter()
    {
        DisPlayObj(true, _deviceSplitSelect);
        DisPlayObj(false, _deviceSplitNoSelect);
    }

    private void OnDeviceSplitExit()
    {
        DisPlayObj(false, _deviceSplitSelect);
        DisPlayObj(true, _deviceSplitNoSelect);
    }

    private void OnButtonPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private void OnDeviceRunRelease()
    {
        OnRelease(_deviceRunInteractable, _deviceRunPressableButtonHoloLens2, typeof(DeviceRun));
    }

    private void OnDeviceSplitRelease()
    {
        OnRelease(_deviceSplitInteractable, _deviceSplitPressableButtonHoloLens2, typeof(DeviceSplit));
    }

    private async void OnRelease(Interactable interactable, PressableButtonHoloLens2 pressableButton, System.Type view)
    {
        // Both buttons share this check; e.g. a DeviceSplit release passes the DeviceSplit parts
        // and type, and is dropped if neither gaze nor touch remains.
        if (!interactable.HasFocus && !pressableButton.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // ignoreTimeScale is false, so the 245 ms run in scaled time, counted on the Update loop,
        // before the view changes.
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245), false, PlayerLoopTiming.Update);
        // Hiding runs OnViewHide, which removes these handlers before the next view wires its own.
        HideThisView();
        ShowView(view);
    }

    public override void OnViewHide()
    {
        base.OnViewHide();
        // The same method groups as in Init are passed, and equal delegates let RemoveListener
        // find the listeners Init added.
        MRTKButtonListener.RemoveListener(_deviceRunInteractable, _deviceRunPressableButtonHoloLens2, OnDeviceRunEnter, OnDeviceRunExit, OnButtonPressed, OnDeviceRunRelease);
        MRTKButtonListener.RemoveListener(_deviceSplitInteractable, _deviceSplitPressableButtonHoloLens2, OnDeviceSplitEnter, OnDeviceSplitExit, OnButtonPressed, OnDeviceSplitRelease);
    }
}
