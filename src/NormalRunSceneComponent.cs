/*
 * Runs a repeating two-step click interaction on the part "jzf_sl_sl". A first click spins it two
 * full turns and raises it and three other parts together, while a water effect and an arrow are
 * shown. A task registered with 3.35 then arms a second click, which spins it back, lowers the
 * parts and swaps in a water-disappear effect. A task registered with 5.1 then re-arms the first
 * click, so the cycle repeats. The flags isOpen and isClose decide which click handler acts,
 * OnInit starts the cycle, OnEnd tears it down and restores the rest pose, and BoolIdle only
 * detaches handlers and resets the flags.
 */
using System.Linq;
using DG.Tweening;
using Microsoft.MixedReality.Toolkit.UI; 
using Microsoft.MixedReality.Toolkit.Utilities;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using UnityEngine;
using UnityEngine.Events;

public class NormalRunSceneComponent : SceneComponent
{
    /// <summary>
    /// Cached in StartComponent; each click handler dereferences these, so StartComponent must run
    /// before OnInit arms a click.
    /// </summary>
    private Transform jzf_sl_sl;
    private Transform jzf_sl_fg;
    private Transform jzf_sl_fb;
    private Transform jzf_fbdp;
    private Transform tx1_Effect;
    private Transform tx1_EffectShow;
    /// <summary>
    /// isOpen lets Step1Click animate and isClose lets Step2Click animate; at most one is true once
    /// OnInit has run, and the scheduled tasks swap them.
    /// </summary>
    [SerializeField]
    private bool isOpen = true;
    [SerializeField]
    private bool isClose = false;
    /// <summary>
    /// Cleared on every click and set back to true by OnInit, OnEnd and BoolIdle.
    /// </summary>
    [SerializeField]
    private bool isEnter = true;
    /// <summary>
    /// Keeps the most recent rise or fall sequence so OnEnd can kill it mid-play.
    /// </summary>
    private Sequence _sequence;
    public override void StartComponent()
    {
        jzf_sl_sl = GetEntity<Transform>("jzf_sl_sl");
        jzf_sl_fg = GetEntity<Transform>("jzf_sl_fg");
        jzf_sl_fb = GetEntity<Transform>("jzf_sl_fb");
        jzf_fbdp = GetEntity<Transform>("jzf_fbdp");
        tx1_Effect = GetEntity<Transform>("tx1_Effect");
        tx1_EffectShow = GetEntity<Transform>("tx1_EffectShow");
    }
    /// <summary>
    /// 初始展示
    /// </summary>
    private void InitShow()
    {
        // Shows the start-of-run pieces and hides the three that OnEnd shows, undoing the end
        // pose.
        DisplayEntity(true, "jzf_gd_l");
        DisplayEntity(true, "jzf_gd_r");
        DisplayEntity(true, "jzf_ls_b");
        DisplayEntity(false, "jzf_ft_a");
        DisplayEntity(false, "jzf_gd_l02");
        DisplayEntity(false, "jzf_gd_r02"); 
    }
    /// <summary>
    /// 第一步上升
    /// </summary>
    private void Open_Step1()
    {
        // Clears step-two tasks by name so none stays pending when step one is re-armed.
        DeleteTask("WaterDisAppear");
        DeleteTask("ArrowDisAppear");

        GetEntity<BoxCollider>("jzf_sl_sl").enabled = true;
        GetEntity<MeshOutline>("jzf_sl_sl").enabled = true;
        // Subscribed on each arming; Step1Click unsubscribes before the next arming, so the
        // handler is not stacked on the normal path.
        GetEntity<Interactable>("jzf_sl_sl").OnClick.AddListener(Step1Click);
        DisplayEntity(false, "tx3_WaterDisappear");



    }
    /// <summary>
    /// 第一步上升点击
    /// </summary>
    private void Step1Click()
    {
        isEnter = false;
        if (isOpen)
        { 
            Debug.Log("执行了上升！，isEnter状态为：" + isEnter);
            GetEntity<BoxCollider>("jzf_sl_sl").enabled = false;
            GetEntity<MeshOutline>("jzf_sl_sl").enabled = false;
            // Unsubscribing first stops a repeated click from starting a second overlapping rise.
            GetEntity<Interactable>("jzf_sl_sl").OnClick.RemoveListener(Step1Click);

            // FastBeyond360 makes the tween turn the full 720 degrees instead of taking the
            // shortest path to an equivalent angle.
            Tween O1= jzf_sl_sl.DOLocalRotate(new Vector3(0, 720, 0), 1.02f, RotateMode.FastBeyond360);
            // Offsets are relative to the current position, e.g. y 0.1684327 on jzf_sl_sl ends at
            // 0.2434327, so each rise must be matched by a fall.
            Tween O2= jzf_sl_fg.DOLocalMoveY(jzf_sl_fg.localPosition.y + 0.075f, 1.02f).SetEase(Ease.Linear); 
            Tween O3 = jzf_sl_fb.DOLocalMoveY(jzf_sl_fb.localPosition.y + 0.075f, 1.02f).SetEase(Ease.Linear);
            Tween O4 = jzf_fbdp.DOLocalMoveY(jzf_fbdp.localPosition.y + 0.075f, 1.02f).SetEase(Ease.Linear);
            Tween O5 = jzf_sl_sl.DOLocalMoveY(jzf_sl_sl.localPosition.y + 0.075f, 1.02f).SetEase(Ease.Linear);

            // Append then Join starts all five tweens together, so the whole sequence lasts 1.02
            // seconds.
            _sequence = DOTween.Sequence()
                 .Append(O1)  // 第一个动画：旋转
                 .Join(O2)   // 第二个动画：移动 Y
                 .Join(O3)   // 第三个动画：移动 Y
                 .Join(O4)  // 第四个动画：移动 Y
                 .Join(O5)  // 第五个动画：移动 Y

                                           .SetLoops(1);
            // 开启水流动画
            AddTask("Water1Flow", 0, 1, null, null, () =>
            {
                tx1_Effect.gameObject.SetActive(true);
                GetEntity<Animator>("tx1_Effect").Play("2");
                DisplayEntity(true, "Arrow_tx4");
            });
            AddTask("PlayAnimation", 3.35f, 1, null, null, () =>
            {
                // Arms Step2Click before the flags flip; the flip still lands before any click,
                // since it runs in the same callback.
                Close_Step1();
                isOpen = false;
                isClose = true;
            });

        } 
    }
    /// <summary>
    /// 第一步完成时候操作
    /// </summary>
    private void Close_Step1()
    {
        // Removes both step-one tasks so neither can fire again during step two.
        DeleteTask("Water1Flow");
        DeleteTask("PlayAnimation");

        GetEntity<BoxCollider>("jzf_sl_sl").enabled = true;
        GetEntity<MeshOutline>("jzf_sl_sl").enabled = true;
        GetEntity<Interactable>("jzf_sl_sl").OnClick.AddListener(Step2Click);
    }
    /// <summary>
    /// 第二步下降点击
    /// </summary>
    private void Step2Click()
    {
        isEnter = false;
        if (isClose)
        {
            Debug.Log("执行了下降！，isEnter状态为：" +isEnter);
            GetEntity<BoxCollider>("jzf_sl_sl").enabled = false;
            GetEntity<MeshOutline>("jzf_sl_sl").enabled = false;
            GetEntity<Interactable>("jzf_sl_sl").OnClick.RemoveListener(Step2Click);
            // Reverses the rise faster, over 0.4 seconds, with the same 0.075 offsets so the parts
            // return to their pre-rise heights.
            Tween C1 = jzf_sl_sl.DOLocalRotate(new Vector3(0, -720, 0), 0.4f, RotateMode.FastBeyond360);
            Tween C2 = jzf_sl_fg.DOLocalMoveY(jzf_sl_fg.localPosition.y - 0.075f, 0.4f).SetEase(Ease.Linear);
            Tween C3 = jzf_sl_fb.DOLocalMoveY(jzf_sl_fb.localPosition.y - 0.075f, 0.4f).SetEase(Ease.Linear);
            Tween C4 = jzf_fbdp.DOLocalMoveY(jzf_fbdp.localPosition.y - 0.075f, 0.4f).SetEase(Ease.Linear);
            Tween C5 = jzf_sl_sl.DOLocalMoveY(jzf_sl_sl.localPosition.y - 0.075f, 0.4f).SetEase(Ease.Linear);
            _sequence = DOTween.Sequence()
                .Append(C1)  // 第一个动画：旋转
                .Join(C2)   // 第二个动画：移动 Y
                .Join(C3)   // 第三个动画：移动 Y
                .Join(C4)   // 第四个动画：移动 Y
                .Join(C5)   // 第五个动画：移动 Y
                .SetLoops(1);


            //展示消失
            AddTask("WaterDisAppear", 0, 1, null, null, () =>
            {
                DisplayEntity(false, "tx1_Effect");
                DisplayEntity(true, "tx3_WaterDisappear");
                GetEntity<Animator>("tx3_WaterDisappear").Play("2 1");
            });


            // Hides the arrow, hands control back to step one and calls Open_Step1, which also
            // deletes this task by name.
            AddTask("ArrowDisAppear", 5.1f, 1, null, null, () =>
            {
                DisplayEntity(false, "Arrow_tx4");
                isClose = false;
                isOpen = true;
                Open_Step1();
            }); 

        }

    }

    [AddListenerEvent]
    public async void OnInit()
    {
        InitShow();
        DisplayEntity(false, "TypeOfModelBTarget"); 
        DisplayEntity(true, new string[] { "jzf_MR_effect-xg01", "jzf_MR_effect", "tx1_EffectShow"});

        isClose = false;
        isOpen = true;
        isEnter = true;
        Open_Step1();
    }
    /// <summary>
    /// 播放指定动画片段
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="animationName"></param>
    /// <param name="startTimeInSeconds"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator PlayAnimationFromTime(Animator animator, string animationName, float startTimeInSeconds)
    {
        // Looks the clip up by name among the controller's clips and stops silently if none
        // matches.
        var clip = animator.runtimeAnimatorController.animationClips
            .FirstOrDefault(c => c.name == animationName);
        if (clip == null) yield break;

        float duration = clip.length;
        // Converts seconds to the normalized time Animator.Play expects, e.g. 1 s on a 4 s clip
        // gives 0.25 and 6 s clamps to 1.
        float normalizedTime = Mathf.Clamp(startTimeInSeconds / duration, 0f, 1f);

        animator.Play(animationName, 0, normalizedTime);

        // 立即刷新状态（防止初始帧被覆盖）
        yield return null;
        // Repeats the Play one frame later with the same offset.
        animator.Play(animationName, 0, normalizedTime);
    }
    public override void EndComponent()
    {


    }
    [AddListenerEvent]
    private void OnEnd()
    {
        // Both handlers, the pending tasks and the playing sequence are stopped because the scene
        // can end during either step.
        GetEntity<BoxCollider>("jzf_sl_sl").enabled = false;
        GetEntity<MeshOutline>("jzf_sl_sl").enabled = false;
        GetEntity<Interactable>("jzf_sl_sl").OnClick.RemoveListener(Step1Click);
        GetEntity<Interactable>("jzf_sl_sl").OnClick.RemoveListener(Step2Click);
        DeleteTask("Water1Flow");
        DeleteTask("PlayAnimation");
        DeleteTask("WaterDisAppear");
        DeleteTask("ArrowDisAppear");
        // Kill(true) completes the sequence first, so its end values are applied before the
        // positions below overwrite them.
        _sequence?.Kill(true);


        DisplayEntity(true, "jzf_ft_a");
        DisplayEntity(true, "jzf_gd_l02");
        DisplayEntity(true, "jzf_gd_r02");
        DisplayEntity(false, "jzf_MR_effect-xg01");
        DisplayEntity(false, new string[] { "jzf_MR_effect", "tx1_EffectShow", "tx1_Effect" , "Arrow_tx4" });
        // Restores fixed local positions, because the relative moves would otherwise start the
        // next run from wherever the parts stopped.
        jzf_sl_fg.localPosition = new Vector3(0.01010338f, 0.06604155f, 0);
        jzf_sl_fb.localPosition = new Vector3(0,0.006713588f,0);
        jzf_fbdp.localPosition = new Vector3(0.01010354f, -0.06612165f,1.609325e-08f);
        jzf_sl_sl.localPosition = new Vector3(0.01010338f, 0.1684327f, 0);
        isClose = false;
        isOpen = true;
        isEnter = true;
    }
    /// <summary>
    /// 重置
    /// </summary>
    [AddListenerEvent]
    private void BoolIdle()
    {
        // Detaches both handlers and resets the flags, but leaves tasks, sequence, collider,
        // outline and positions untouched.
        GetEntity<Interactable>("jzf_sl_sl").OnClick.RemoveListener(Step1Click);
        GetEntity<Interactable>("jzf_sl_sl").OnClick.RemoveListener(Step2Click);
        isClose = false;
        isOpen = true;
        isEnter = true;
    }
}
