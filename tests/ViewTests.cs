using Xunit;

public class PracticeModeTest : SceneTest
{
    [Fact]
    public void TapOnDeviceRunSoundsThenShowsDeviceRun()
    {
        Assert.True(Shown("PracticeMode"));
        Run("focus PracticeMode/DeviceRun", "press PracticeMode/DeviceRun", "release PracticeMode/DeviceRun", "wait 0.2");
        Assert.Equal(new[] { "sound ButtonPress", "sound ButtonUnpress" }, Output());
        Assert.True(Shown("PracticeMode"));
        Run("wait 0.06");
        Assert.False(Shown("PracticeMode"));
        Assert.True(Shown("DeviceRun"));
    }
}

public class DeviceRunTest : SceneTest
{
    public DeviceRunTest()
    {
        Tap("PracticeMode/DeviceRun");
        Output();
    }

    [Fact]
    public void ButtonsHighlightOnFocusAndLeadToTheirViews()
    {
        foreach (string button in new[] { "NormalRun", "Structure", "Return" })
        {
            Run("focus DeviceRun/" + button);
            Assert.True(Shown($"DeviceRun/{button}Select"));
            Assert.False(Shown($"DeviceRun/{button}NoSelect"));
            Run("unfocus DeviceRun/" + button);
            Assert.False(Shown($"DeviceRun/{button}Select"));
            Assert.True(Shown($"DeviceRun/{button}NoSelect"));
        }
        Tap("DeviceRun/NormalRun");
        Assert.True(Shown("NormalRun"));
        Assert.False(Shown("DeviceRun"));
        Tap("NormalRun/Return");
        Tap("DeviceRun/Structure");
        Assert.True(Shown("Structure"));
        Tap("Structure/Return");
        Assert.True(Shown("DeviceRun"));
        Tap("DeviceRun/Return");
        Assert.True(Shown("PracticeMode"));
        Assert.False(Shown("DeviceRun"));
    }

    [Fact]
    public void ReleaseWithoutFocusOrTouchDoesNothing()
    {
        Run("focus DeviceRun/Return", "press DeviceRun/Return", "unfocus DeviceRun/Return", "release DeviceRun/Return", "wait 0.3");
        Assert.Equal(new[] { "sound ButtonPress" }, Output());
        Assert.True(Shown("DeviceRun"));
    }

    [Fact]
    public void ListenersAreNotDoubledOnComingBack()
    {
        Tap("DeviceRun/Structure");
        Tap("Structure/Return");
        Output();
        Run("press DeviceRun/NormalRun", "press DeviceRun/Structure", "press DeviceRun/Return");
        Assert.Equal(new[] { "sound ButtonPress", "sound ButtonPress", "sound ButtonPress" }, Output());
    }
}

public class DeviceNameSelectTest : SceneTest
{
    [Fact]
    public void TapOnARowSelectsItAlone()
    {
        Assert.Equal(new[] { "Globe valve", "Handwheel", "Valve disc" }, new[] { Content(0), Content(1), Content(2) });
        Tap(Row(1) + "/DeviceSure");
        AssertSelected(1);
        Tap(Row(0) + "/DeviceSure");
        AssertSelected(0);
    }

    private static string Row(int index)
    {
        return "ListenerFrame/DeviceNameSelect/Item" + index;
    }

    private static string Content(int index)
    {
        return Host.Find(Row(index) + "/DeviceContent").GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    private static void AssertSelected(int selected)
    {
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i == selected, Shown(Row(i) + "/DeviceSelect"));
            Assert.Equal(i != selected, Shown(Row(i) + "/DeviceUnSelect"));
        }
    }
}
