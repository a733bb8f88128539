using Article;
using Xunit;

public class NormalRunTest : SceneTest
{
    private const string Handwheel = "Valve/jzf_sl_sl";
    private const float Rest = 0.06604155f;

    public NormalRunTest()
    {
        Tap("PracticeMode/DeviceRun");
        Tap("DeviceRun/NormalRun");
    }

    [Fact]
    public void HandwheelRaisesAndLowersTheValve()
    {
        Assert.False(Shown("Valve/jzf_ft_a"));
        Assert.True(Shown("Valve/tx1_EffectShow"));
        Tap(Handwheel);
        Run("wait 0.8");
        Assert.Equal(Rest + 0.075f, Position("Valve/jzf_sl_fg").y, 4);
        Assert.True(Shown("Valve/tx1_Effect"));
        Tap(Handwheel);
        Run("wait 0.8");
        Assert.Equal(Rest + 0.075f, Position("Valve/jzf_sl_fg").y, 4);
        Run("wait 1.4");
        Tap(Handwheel);
        Run("wait 0.2");
        Assert.Equal(Rest, Position("Valve/jzf_sl_fg").y, 4);
        Run("wait 5");
        Tap(Handwheel);
        Run("wait 0.8");
        Assert.Equal(Rest + 0.075f, Position("Valve/jzf_sl_fg").y, 4);
        Tap("NormalRun/Return");
        Assert.Equal(Rest, Position("Valve/jzf_sl_fg").y, 4);
        Assert.True(Shown("Valve/jzf_ft_a"));
    }

    [Fact]
    public void ReturnDuringRiseStopsItAndItsTasks()
    {
        Tap(Handwheel);
        Tap("NormalRun/Return");
        Run("wait 1");
        Assert.Equal(Rest, Position("Valve/jzf_sl_fg").y, 4);
        Run("wait 3");
        Assert.False(Outlined("jzf_sl_sl"));
    }

    [Fact]
    public void HandwheelDoesNothingAfterBoolIdle()
    {
        ListenerFrameComponent.Instance.TriggerEvent("BoolIdle");
        Tap(Handwheel);
        Run("wait 1.1");
        Assert.Equal(Rest, Position("Valve/jzf_sl_fg").y, 4);
    }
}

public class DeviceSplitTest : SceneTest
{
    [Fact]
    public void SplitTakesPartsOffInTurnAndReturnReassembles()
    {
        Run("touch PracticeMode/DeviceSplit", "untouch PracticeMode/DeviceSplit", "wait 0.3");
        Assert.Equal(0.235f, Position("Valve/YGLMToolTip/Pivot/Label").y);
        Assert.Equal(0.30f, Position("Valve/jzf_ft_aToolTip/Pivot/Label").y);
        Assert.True(Outlined("YGLM"));
        Assert.True(Shown("Valve/YGLMToolTip"));
        Run("wait 3");
        Assert.False(Shown("Valve/YGLM"));
        Assert.True(Outlined("jzf_dpg"));
        Tap("DeviceSplit/Return");
        Assert.Equal(0.12f, Position("Valve/YGLMToolTip/Pivot/Label").y);
        Assert.Equal(0.12f, Position("Valve/jzf_ft_aToolTip/Pivot/Label").y);
        Run("wait 3");
        foreach (string part in ValveScene.SplitParts)
        {
            Assert.True(Shown("Valve/" + part));
            Assert.False(Outlined(part));
            Assert.False(Shown($"Valve/{part}ToolTip"));
        }
        Assert.Equal(new[] { "sound ButtonPress", "sound ButtonUnpress" }, Output()[^2..]);
    }
}
