using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsMainPageWithEndlessLocked()
    {
        Play.Start();

        Assert.Equal("教学", Play.Text("ChooseMode(Clone)/Teaching/Text"));
        Assert.Equal("无尽", Play.Text("ChooseMode(Clone)/Endless/Text"));
        Assert.True(Play.Find("ChooseMode(Clone)/Endless/Lock").activeSelf);
        Assert.False(Play.Find("ChooseMode(Clone)/Teaching/Lock").activeSelf);
        Assert.False(UnityEngine.Player.Click(Play.Find("ChooseMode(Clone)/Endless")));
        // The Speech list is preloaded: a click plays the button prompt from the system bundle.
        Play.Click("ChooseMode(Clone)/Teaching");
        Assert.StartsWith("♪ button", Play.TakeSounds());
    }

    [Fact]
    public void ClipsClickedDuringPreloadStillPlayAfterIt()
    {
        // Two frames in, the teach bundle is not preloaded yet: a choice click loads it first.
        Play.Start(seconds: 0.1f);
        Play.Click("ChooseMode(Clone)/Teaching");
        Play.Choose("ChooseWordsView(Clone)", '白');
        UnityEngine.Player.Step(1);
        Play.TakeSounds();

        Play.Choose("ChooseWordsView(Clone)", '兔');

        Assert.Equal("♪ tu", Play.TakeSounds().Trim());
    }

    [Fact]
    public void ReturnOnMainPagePlaysButtonPromptAndQuits()
    {
        Play.Start();

        Play.Click("ChooseMode(Clone)/btn_Return");
        UnityEngine.Player.Step(0.1f);

        Assert.Equal("♪ button", Play.TakeSounds().Trim());
        Assert.True(UnityEngine.Player.ended);
    }
}
