using Article;

/// <summary>
/// The valve's normal-run view: starts the normal-run scene when shown and ends it when hidden.
/// </summary>
public class NormalRun : DeviceRunSubWindow
{
    public override void Init()
    {
        base.Init();
        ListenerFrameComponent.Instance.TriggerEvent("OnInit");
    }

    public override void OnViewHide()
    {
        base.OnViewHide();
        ListenerFrameComponent.Instance.TriggerEvent("OnEnd");
    }
}
