// The host's part, which Unity and the scene file do in the app: lays out the objects that the
// scripts look up and starts the frame.
using System.Collections.Generic;
using Article;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ValveScene
{
    /// <summary>
    /// The order matters: DeviceSplitSceneComponent takes parts off in list order, and each part's
    /// index sets its stacked height in Build.
    /// </summary>
    public static readonly string[] SplitParts = { "YGLM", "jzf_dpg", "X", "XZ", "YGLS", "FGLM", "FGLZ", "jzf_fg", "jzf_dp", "jzf_tld", "FB", "jzf_fbdp", "jzf_ft_a" };

    /// <summary>
    /// jzf_fbdp is also in SplitParts, so it keeps this position instead of the stacked height that
    /// other split parts get.
    /// </summary>
    private static readonly Dictionary<string, Vector3> RestPositions = new Dictionary<string, Vector3>
    {
        { "jzf_sl_fg", new Vector3(0.01010338f, 0.06604155f, 0) },
        { "jzf_sl_fb", new Vector3(0, 0.006713588f, 0) },
        { "jzf_fbdp", new Vector3(0.01010354f, -0.06612165f, 1.609325e-08f) },
        { "jzf_sl_sl", new Vector3(0.01010338f, 0.1684327f, 0) },
    };

    private static readonly string[] HiddenAtRest = { "tx1_Effect", "tx1_EffectShow", "tx3_WaterDisappear", "Arrow_tx4", "jzf_MR_effect", "jzf_MR_effect-xg01" };
    private static readonly string[] ShownAtRest = { "jzf_gd_l", "jzf_gd_r", "jzf_ls_b", "jzf_gd_l02", "jzf_gd_r02", "TypeOfModelBTarget" };

    // Empties the scene, lays it out again and runs its first frame.
    public static void Start()
    {
        Time.ClearScene();
        Build();
        Time.RunFrame(Host.FrameSeconds);
    }

    private static void Build()
    {
        // The frame stays inactive until the end of Build, so ListenerFrameComponent.Awake, whose
        // GetComponentsInChildren(...)[0] would throw on an empty result, runs only after all
        // three components exist under it.
        GameObject frame = Node("ListenerFrame", null, false);
        frame.AddComponent<ListenerFrameComponent>();
        Node("NormalRunSceneComponent", frame).AddComponent<NormalRunSceneComponent>();
        ButtonAudioSceneComponent buttonAudio = Node("ButtonAudioSceneComponent", frame).AddComponent<ButtonAudioSceneComponent>();
        buttonAudio.buttonPressAudio = new AudioClip("ButtonPress", 0.1f);
        buttonAudio.buttonUnpressAudio = new AudioClip("ButtonUnpress", 0.2f);

        GameObject deviceNames = Node("DeviceNameSelect", frame);
        // DeviceNameSelect.Start reads this list by row index, so it needs at least as many names
        // as the three rows built below.
        deviceNames.AddComponent<DeviceNameSelect>().deviceNameList = new List<string> { "Globe valve", "Handwheel", "Valve disc" };
        for (int i = 0; i < 3; i++)
        {
            GameObject item = Node("Item" + i, deviceNames);
            item.AddComponent<DeviceNameSelectItem>();
            // Each row gets a DeviceSure button and a pair of images, DeviceSelect hidden and
            // DeviceUnSelect shown at rest.
            Button("DeviceSure", item);
            Node("DeviceSelect", item, false);
            Node("DeviceUnSelect", item);
            Node("DeviceContent", item).AddComponent<TextMeshProUGUI>();
        }

        // Each call builds one hidden root window named after its type; the arguments are its
        // button names, e.g. PracticeMode gets DeviceRun, DeviceRunSelect, DeviceRunNoSelect,
        // DeviceSplit, DeviceSplitSelect and DeviceSplitNoSelect.
        Window<PracticeMode>("DeviceRun", "DeviceSplit");
        Window<DeviceRun>("NormalRun", "Structure", "Return");
        Window<Structure>("Return");
        Window<NormalRun>("Return");
        Window<DeviceSplit>("Return");

        // Valve has no parent, so Host paths such as "Valve/jzf_sl_sl" start from it.
        GameObject valve = Node("Valve", null);
        foreach (string name in HiddenAtRest)
        {
            Node(name, valve, false).AddComponent<Animator>();
        }
        foreach (string name in ShownAtRest)
        {
            Node(name, valve);
        }
        foreach (KeyValuePair<string, Vector3> rest in RestPositions)
        {
            Node(rest.Key, valve).transform.localPosition = rest.Value;
        }
        GameObject handwheel = valve.transform.Find("jzf_sl_sl").gameObject;
        handwheel.AddComponent<Interactable>();
        handwheel.AddComponent<BoxCollider>().enabled = false;
        handwheel.AddComponent<MeshOutline>().enabled = false;

        DeviceSplitSceneComponent split = Node("DeviceSplitSceneComponent", frame).AddComponent<DeviceSplitSceneComponent>();
        split.deviceSplitEntityList = new List<DeviceSplitEntity>();
        for (int i = 0; i < SplitParts.Length; i++)
        {
            string name = SplitParts[i];
            // A part already made from RestPositions is reused rather than duplicated, because
            // name lookups elsewhere take the first match.
            Transform part = valve.transform.Find(name) ?? Node(name, valve).transform;
            if (!RestPositions.ContainsKey(name))
            {
                // The remaining parts stack 0.02 apart by index; e.g. X at index 2 rests at y =
                // 0.04.
                part.localPosition = new Vector3(0, 0.02f * i, 0);
            }
            // Every outline starts off, and SetHighlight enables only those named in the entry's
            // highEntityNameList.
            part.gameObject.AddComponent<MeshOutline>().enabled = false;
            // The tooltip object is hidden and named after the part plus "ToolTip", which is the
            // name the split component shows and hides it by.
            GameObject label = Node("Pivot", Node(name + "ToolTip", valve, false));
            Node("Line", label);
            Node("Label", label).transform.localPosition = new Vector3(0.00003159023f, 0.12f, -0.002719105f);
            // The narration source lives under the split component, and SetDeviceSplit waits for
            // this clip's length before it takes the part off.
            AudioSource audio = Node(name + "Audio", split.gameObject).AddComponent<AudioSource>();
            audio.clip = new AudioClip(name, 3f);
            // The default pose is read after the position is set above, so DeviceSplitInit puts
            // each part back where Build left it.
            split.deviceSplitEntityList.Add(new DeviceSplitEntity
            {
                deviceEntityName = name,
                deviceToolTipEntityName = name + "ToolTip",
                highEntityNameList = new List<string> { name },
                defaultPosition = part.localPosition,
                defaultRotation = part.localEulerAngles,
                audioName = name + "Audio",
            });
        }
        frame.SetActive(true);
    }

    private static GameObject Node(string name, GameObject parent, bool active = true)
    {
        // Only activeSelf is set here; a node under an inactive parent stays inactive in the
        // hierarchy until that parent is activated.
        GameObject node = new GameObject(name);
        node.SetActive(active);
        if (parent != null)
        {
            node.transform.SetParent(parent.transform);
        }
        return node;
    }

    // A hidden window with, for each button, the button and its Select and NoSelect images.
    private static void Window<T>(params string[] buttons) where T : Component
    {
        // The window is hidden before its component is added, so BaseWindow.Awake, which binds
        // nodes by name, waits until ShowView first activates it, by which point all buttons
        // exist.
        GameObject window = Node(typeof(T).Name, null, false);
        window.AddComponent<T>();
        foreach (string button in buttons)
        {
            Button(button, window);
            // The Select image starts hidden and NoSelect shown, which is the same state the Exit
            // handlers restore.
            Node(button + "Select", window, false).AddComponent<Image>();
            Node(button + "NoSelect", window).AddComponent<Image>();
        }
    }

    // A button: focus events in event slot 0, press events in slot 1, and a pressable button.
    private static void Button(string name, GameObject parent)
    {
        GameObject button = Node(name, parent);
        Interactable interactable = button.AddComponent<Interactable>();
        // Both slots must exist because MRTKButtonListener reads InteractableEvents[0] and [1]
        // directly.
        interactable.InteractableEvents.Add(new InteractableEvent());
        interactable.InteractableEvents.Add(new InteractableEvent());
        button.AddComponent<PressableButtonHoloLens2>();
    }
}
