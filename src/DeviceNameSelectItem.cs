/*
 * A selectable list row that shows a device name. InitData stores the given text as deviceName and
 * puts it in the label. A click on the DeviceSure button reports the row's itemIndex to the shared
 * deviceNameSelect. OnSelect and OnUnSelect run their base logic first, then set which of
 * DeviceSelect and DeviceUnSelect is displayed.
 */
using VallezaFramework;
using Article;
using Article.VallezaFramework.Util;
using TMPro;
using Action = System.Action;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Microsoft.MixedReality.Toolkit.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Hotfix_UI;
using SuperScrollView;

[RequireComponent(typeof(ChildBaseWindowGenerateScripts))]
public class DeviceNameSelectItem : ChildBaseWindow
{
    private GameObject _deviceSure;
    private Interactable _deviceSureInteractable;
    private GameObject _deviceSelect;
    private GameObject _deviceUnSelect;
    private TextMeshProUGUI _deviceContent;

    public string deviceName;

    public override void Init()
    {
    }

    protected override void InitView()
    {
        BindUi(ref _deviceSure, "DeviceSure");
        // The GameObject and its Interactable are both looked up under the same name,
        // "DeviceSure", so they come from one node.
        BindUi(ref _deviceSureInteractable, "DeviceSure");
        BindUi(ref _deviceSelect, "DeviceSelect");
        BindUi(ref _deviceUnSelect, "DeviceUnSelect");
        BindUi(ref _deviceContent, "DeviceContent");
    }

    protected override void InitListener()
    {
        _deviceSureInteractable.OnClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        // Only the inherited row index is passed, not deviceName, so the receiver has to map the
        // index back to this row.
        ListenerFrameComponent.Instance.deviceNameSelect.OnSelect(itemIndex);
    }

    public override void OnSelect()
    {
        base.OnSelect();
        // true goes to the select marker and false to the unselect marker. OnUnSelect passes the
        // opposite values, so exactly one of the pair is on after either call.
        DisPlayObj(true, _deviceSelect);
        DisPlayObj(false, _deviceUnSelect);
    }

    public override void OnUnSelect()
    {
        base.OnUnSelect();
        DisPlayObj(false, _deviceSelect);
        DisPlayObj(true, _deviceUnSelect);
    }

    public override void InitData(int itemIndexValue, string content)
    {
        base.InitData(itemIndexValue, content);
        deviceName = content;
        _deviceContent.text = content;
    }
}
