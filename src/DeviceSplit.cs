/*
 * A window that drives the shared deviceSplitSceneComponent and offers one Return button back to
 * PracticeMode. Init raises thirteen tooltip labels to per-tooltip heights and calls InitHide. It
 * then wires the Return button and finally calls DeviceSplitInit and SetDeviceSplit(0). OnViewHide
 * undoes this: it lowers every label to 0.12, unhooks the Return handlers, then calls
 * StopDeviceSplit followed by DeviceSplitInit. Return behaves like the buttons of the other menus:
 * focus swaps its highlight images, press plays a sound, and a release with focus or touch waits
 * 245 ms before switching windows.
 */
using Article;
using Article.VallezaFramework.Manager;
using Article.VallezaFramework.Util;
using Cysharp.Threading.Tasks;
using DescriptKit;
using DG.Tweening;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class DeviceSplit : BaseWindow
{
    private GameObject _return;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;

    public override void Init()
    {
        // Labels are raised before the scene component is touched, so SetDeviceSplit(0) at the end
        // of Init is called with every label already at its raised height.
        SplitEnter();
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.InitHide();

        // Slot 0 of the Interactable must hold the focus events and slot 1 the press and release
        // events, or this indexing throws.
        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOn.AddListener(OnReturnEnter);
        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOff.AddListener(OnReturnExit);
        _returnInteractable.InteractableEvents[1].Receiver.OnPress.AddListener(OnReturnPressed);
        _returnInteractable.InteractableEvents[1].Receiver.OnRelease.AddListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.AddListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.AddListener(OnReturnRelease);

        ListenerFrameComponent.Instance.deviceSplitSceneComponent.DeviceSplitInit();
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.SetDeviceSplit(0);
    }

    /// <summary>
    /// Moves the second child of each tooltip's first child along local y only; x and z are the
    /// same for all thirteen. For example, YGLMToolTip goes to y 0.235 here and back to 0.12 in
    /// SplitExit. Each tooltip transform needs that child structure, or GetChild throws.
    /// </summary>
    private void SplitEnter()
    {
        this.GetEntity<Transform>("YGLMToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.235f, -0.002719105f);
        this.GetEntity<Transform>("jzf_dpgToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.245f, -0.002719105f);
        this.GetEntity<Transform>("XToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.34f, -0.002719105f);
        this.GetEntity<Transform>("XZToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.34f, -0.002719105f);
        this.GetEntity<Transform>("YGLSToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.24f, -0.002719105f);
        this.GetEntity<Transform>("FGLMToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.38f, -0.002719105f);
        this.GetEntity<Transform>("FGLZToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.38f, -0.002719105f);
        this.GetEntity<Transform>("jzf_fgToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.16f, -0.002719105f);
        this.GetEntity<Transform>("jzf_dpToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.41f, -0.002719105f);
        this.GetEntity<Transform>("jzf_tldToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.32f, -0.002719105f);
        this.GetEntity<Transform>("FBToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.21f, -0.002719105f);
        this.GetEntity<Transform>("jzf_fbdpToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.29f, -0.002719105f);
        this.GetEntity<Transform>("jzf_ft_aToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.30f, -0.002719105f);
    }
    
    /// <summary>
    /// Puts every tooltip that SplitEnter moved back at the common y of 0.12. A tooltip added to
    /// SplitEnter needs a matching line here, or it keeps its raised height after the window hides.
    /// </summary>
    private void SplitExit()
    {
        this.GetEntity<Transform>("YGLMToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("jzf_dpgToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("XToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("XZToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("YGLSToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("FGLMToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("FGLZToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("jzf_fgToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("jzf_dpToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("jzf_tldToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("FBToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("jzf_fbdpToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
        this.GetEntity<Transform>("jzf_ft_aToolTip").GetChild(0).GetChild(1).localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
    }


    private void ToolTipEnter()
    {
    }

    protected override void InitView()
    {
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

    private void OnReturnClick()
    {
    }

    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnRelease()
    {
        // Releasing after leaving the button, with neither focus nor touch, returns early: no
        // sound and no window switch.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // 245 ms of scaled Update-loop time passes before this window hides and PracticeMode is
        // shown.
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245), false, PlayerLoopTiming.Update);
        HideThisView();
        ShowView(typeof(PracticeMode));
    }
    
    

    public override void OnViewHide()
    {
        // Labels are reset first, before the base hide logic, the listener removal and the stop of
        // the scene component.
        SplitExit();
        base.OnViewHide();
        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOn.RemoveListener(OnReturnEnter);
        _returnInteractable.InteractableEvents[0].Receiver.OnFocusOff.RemoveListener(OnReturnExit);
        _returnInteractable.InteractableEvents[1].Receiver.OnPress.RemoveListener(OnReturnPressed);
        _returnInteractable.InteractableEvents[1].Receiver.OnRelease.RemoveListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnReturnRelease);

        // The split is stopped before DeviceSplitInit runs. DeviceSplitInit also runs in Init
        // before SetDeviceSplit(0), so the component goes through it both on entry and on exit.
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.StopDeviceSplit();
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.DeviceSplitInit();
    }
}
