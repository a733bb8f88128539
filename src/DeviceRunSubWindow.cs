/*
 * Gives each view under the device-run menu a Return button that leads back to DeviceRun. InitView
 * binds the button's Interactable, pressable button and two highlight images by node name once, on
 * first show; Init wires the handlers on every show and OnViewHide unwires the same delegates, so
 * they are not added twice. Gaze in and out swaps the Select and NoSelect images, press plays the
 * press sound, and a release that still has gaze or touch plays the release sound and then
 * switches views.
 */
using Article;
using Article.VallezaFramework.Manager;
using Cysharp.Threading.Tasks;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;
using VallezaFramework;

/// <summary>
/// A view reached from the device-run menu, with a Return button back to it.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public abstract class DeviceRunSubWindow : BaseWindow
{
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;

    public override void Init()
    {
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
    }

    protected override void InitView()
    {
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnNoSelect, "ReturnNoSelect");
    }

    protected override void InitListener()
    {
    }

    private void OnReturnEnter()
    {
        DisPlayObj(true, _returnSelect);
        DisPlayObj(false, _returnNoSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false, _returnSelect);
        DisPlayObj(true, _returnNoSelect);
    }

    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnRelease()
    {
        // A release after both gaze and touch have left counts as cancelled, with no sound and no
        // view change.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The view switches 245 ms after the release sound starts, in scaled time and counted on
        // the Update loop.
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245), false, PlayerLoopTiming.Update);
        HideThisView();
        ShowView(typeof(DeviceRun));
    }

    public override void OnViewHide()
    {
        base.OnViewHide();
        // RemoveListener is passed the same method groups as Init; delegates of the same method
        // and instance compare equal, so the earlier listeners are found and removed.
        MRTKButtonListener.RemoveListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
    }
}
