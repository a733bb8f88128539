/*
 * A menu window with three buttons, NormalRun, Structure and Return, each of which opens another
 * window. Init attaches focus, press and release handlers to each button's Interactable and its
 * HoloLens 2 pressable button, and OnViewHide detaches the same handlers. Focus swaps a button's
 * Select and NoSelect images, and pressing plays the press sound. A release that still has focus
 * or touch plays the unpress sound, waits 245 ms, hides this window and shows PracticeMode,
 * Structure or NormalRun. Init dereferences the fields that InitView binds, so InitView has to
 * have run first.
 */
using Article;
using Article.VallezaFramework.Manager;
using Article.VallezaFramework.Util;
using Cysharp.Threading.Tasks;
using DescriptKit;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using VallezaFramework;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class DeviceRun : BaseWindow
{
    private GameObject _normalRun;
    private Interactable _normalRunInteractable;
    private PressableButtonHoloLens2 _normalRunPressableButtonHoloLens2;
    /// <summary>
    /// Highlight pair for each button: focus-on passes true for the Select image and false for
    /// NoSelect, and focus-off does the reverse.
    /// </summary>
    private Image _normalRunSelect;
    private Image _normalRunNoSelect;
    private GameObject _structure;
    private Interactable _structureInteractable;
    private PressableButtonHoloLens2 _structurePressableButtonHoloLens2;
    private Image _structureSelect;
    private Image _structureNoSelect;
    private GameObject _return;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;

    public override void Init()
    {
        // Event slot 0 of the Interactable carries the focus callbacks and slot 1 carries press
        // and release. The Interactable must therefore have at least two events in that order, or
        // this indexing throws.
        _normalRunInteractable.InteractableEvents[0].Receiver.OnFocusOn.AddListener(OnNormalRunEnter);
        _normalRunInteractable.InteractableEvents[0].Receiver.OnFocusOff.AddListener(OnNormalRunExit);
        _normalRunInteractable.InteractableEvents[1].Receiver.OnPress.AddListener(OnNormalRunPressed);
        _normalRunInteractable.InteractableEvents[1].Receiver.OnRelease.AddListener(OnNormalRunRelease);
        // The same press and release handlers are also attached to the PressableButtonHoloLens2,
        // so either component can start the sound and the window switch.
        _normalRunPressableButtonHoloLens2.ButtonPressed.AddListener(OnNormalRunPressed);
        _normalRunPressableButtonHoloLens2.ButtonReleased.AddListener(OnNormalRunRelease);

        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOn.AddListener(OnReturnEnter);
        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOff.AddListener(OnReturnExit);
        _returnInteractable.InteractableEvents[1].Receiver.OnPress.AddListener(OnReturnPressed);
        _returnInteractable.InteractableEvents[1].Receiver.OnRelease.AddListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.AddListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.AddListener(OnReturnRelease);

        // The Structure button is wired through MRTKButtonListener, which takes both of its
        // components and its enter, exit, press and release handlers. OnViewHide passes identical
        // arguments to RemoveListener.
        MRTKButtonListener.AddListener(_structureInteractable, _structurePressableButtonHoloLens2, OnStructureEnter, OnStructureExit, OnStructurePressed, OnStructureRelease);
    }

    protected override void InitView()
    {
        BindUi(ref _normalRun, "NormalRun");
        BindUi(ref _normalRunInteractable, "NormalRun");
        BindUi(ref _normalRunPressableButtonHoloLens2, "NormalRun");
        BindUi(ref _normalRunSelect, "NormalRunSelect");
        BindUi(ref _normalRunNoSelect, "NormalRunNoSelect");
        BindUi(ref _structure, "Structure");
        BindUi(ref _structureInteractable, "Structure");
        BindUi(ref _structurePressableButtonHoloLens2, "Structure");
        BindUi(ref _structureSelect, "StructureSelect");
        BindUi(ref _structureNoSelect, "StructureNoSelect");
        BindUi(ref _return, "Return");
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
        // A release counts only if the pointer still focuses the button or a finger still touches
        // it. A release after moving off the button returns early, without even the unpress sound.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Waits 245 ms of scaled time in the Update loop, since ignoreTimeScale is false. With a
        // time scale of 0 the wait would not end and the window would not switch.
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245), false, PlayerLoopTiming.Update);
        // The order is hide this window, then show the target.
        HideThisView();
        ShowView(typeof(PracticeMode));
    }

    private void OnStructureEnter()
    {
        DisPlayObj(true, _structureSelect);
        DisPlayObj(false, _structureNoSelect);
    }

    private void OnStructureExit()
    {
        DisPlayObj(false, _structureSelect);
        DisPlayObj(true, _structureNoSelect);
    }

    private async void OnStructureRelease()
    {
        // Same focus-or-touch guard, sound, delay and hide-then-show order as OnReturnRelease,
        // leading to Structure.
        if (!_structureInteractable.HasFocus && !_structurePressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245), false, PlayerLoopTiming.Update);
        HideThisView();
        ShowView(typeof(Structure));
    }

    private void OnStructurePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private void OnNormalRunEnter()
    {
        DisPlayObj(true, _normalRunSelect);
        DisPlayObj(false, _normalRunNoSelect);
    }

    private void OnNormalRunExit()
    {
        DisPlayObj(false, _normalRunSelect);
        DisPlayObj(true, _normalRunNoSelect);
    }

    private async void OnNormalRunRelease()
    {
        // Same guard and sequence as the other release handlers, leading to NormalRun.
        if (!_normalRunInteractable.HasFocus && !_normalRunPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245), false, PlayerLoopTiming.Update);
        HideThisView();
        ShowView(typeof(NormalRun));
    }

    private void OnNormalRunPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }


    /// <summary>
    /// Each removal mirrors one AddListener in Init with the same delegate. A handler added in Init
    /// but not removed here would stay attached to the button after the window hides.
    /// </summary>
    public override void OnViewHide()
    {
        base.OnViewHide();
        _normalRunInteractable.InteractableEvents[0].Receiver.OnFocusOn.RemoveListener(OnNormalRunEnter);
        _normalRunInteractable.InteractableEvents[0].Receiver.OnFocusOff.RemoveListener(OnNormalRunExit);
        _normalRunInteractable.InteractableEvents[1].Receiver.OnPress.RemoveListener(OnNormalRunPressed);
        _normalRunInteractable.InteractableEvents[1].Receiver.OnRelease.RemoveListener(OnNormalRunRelease);
        _normalRunPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnNormalRunPressed);
        _normalRunPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnNormalRunRelease);

        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOn.RemoveListener(OnReturnEnter);
        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOff.RemoveListener(OnReturnExit);
        _returnInteractable.InteractableEvents[1].Receiver.OnPress.RemoveListener(OnReturnPressed);
        _returnInteractable.InteractableEvents[1].Receiver.OnRelease.RemoveListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnReturnRelease);

        MRTKButtonListener.RemoveListener(_structureInteractable, _structurePressableButtonHoloLens2, OnStructureEnter, OnStructureExit, OnStructurePressed, OnStructureRelease);
    }
}
