/*
 * Plays teaching mode through clicks and elapsed time. It covers a round's layout, choosing and
 * taking back characters, and returning to the main page. It also covers a win that saves progress
 * and unlocks endless mode, a timeout, the balance page, repeating after a wrong answer, wrapping
 * after the last lesson, and progress kept across a restart.
 */
using UnityEngine;
using Xunit;

public class TeachingTests
{
    private const string Main = "ChooseMode(Clone)";
    private const string Round = "ChooseWordsView(Clone)";
    private const string Result = "GetResultView(Clone)";
    private const string Balance = "BalanceView(Clone)";

    private static void OpenLesson()
    {
        Play.Click(Main + "/Teaching");
        // A tenth of a second lets the round view open before anything in it is read or clicked.
        Player.Step(0.1f);
    }

    private static void Answer(string word)
    {
        // Opens the lesson, clicks each character of the word in order and submits it.
        OpenLesson();
        Play.ChooseAll(Round, word);
        Play.Click(Round + "/btn_Next");
    }

    [Fact]
    public void RoundFillsTakesBackClearsAndReturns()
    {
        Play.Start();
        OpenLesson();

        Assert.Contains("♪ start", Play.TakeSounds());
        Assert.Equal("第一课", Play.Text(Round + "/Up/Title"));
        Assert.Equal("小", Play.Row(Round + "/Up/ProWords"));
        Assert.Equal(2, Play.Find(Round + "/Up/NextWords").transform.childCount);
        Assert.Equal("", Play.Row(Round + "/Up/NextWords"));
        // Sorting the choice characters makes the check independent of the order they are laid out
        // in.
        char[] choices = Play.Row(Round + "/Down/Words").ToCharArray();
        System.Array.Sort(choices);
        Assert.Equal("兔牛白羊马", new string(choices));
        Assert.True(Play.Find(Round + "/Slider/Fill").GetComponent<UnityEngine.UI.Image>().fillAmount > 0.99f);

        // A first click fills the next answer cell, marks the choice Selected and plays its sound;
        // a second click empties the cell and sets it back to Normal.
        GameObject white = Play.Choose(Round, '白');
        Assert.Equal("白", Play.Row(Round + "/Up/NextWords"));
        Assert.Equal("Selected", white.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("♪ bai", Play.TakeSounds().Trim());
        Play.Choose(Round, '白');
        Assert.Equal("", Play.Row(Round + "/Up/NextWords"));
        Assert.Equal("Normal", white.GetComponent<UnityEngine.UI.Image>().sprite.name);

        // With 兔白 filled, one Jump removes only the last character and unmarks 白; the third Jump,
        // on an empty row, must still be accepted.
        Play.ChooseAll(Round, "兔白");
        Play.Click(Round + "/btn_Jump");
        Assert.Equal("兔", Play.Row(Round + "/Up/NextWords"));
        Assert.Equal("Normal", white.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Click(Round + "/btn_Jump");
        Play.Click(Round + "/btn_Jump");
        Assert.Equal("", Play.Row(Round + "/Up/NextWords"));

        Play.TakeSounds();
        Play.Click(Round + "/btn_Return");
        Assert.Contains("♪ backmain", Play.TakeSounds());
        Assert.True(Play.Find(Main).activeSelf);
        Assert.False(Play.Find(Round).activeSelf);
        // The cell opens the lesson again on the next click.
        OpenLesson();
        Assert.True(Play.Find(Round).activeSelf);
    }

    [Fact]
    public void RightAnswerWinsSavesAndUnlocksEndless()
    {
        Play.Start();
        Answer("白兔");

        Assert.Equal("Win", Play.Sprite(Result + "/CircleBlack/Word"));
        Assert.Matches("♪ win[12]\n$", Play.TakeSounds());
        // The win saves the record 0|2|0, which is what unlocks the Endless cell after returning.
        Assert.Equal("0|2|0", PlayerPrefs.GetString("MstSettings_0"));
        Play.Click(Round + "/btn_Return");
        Assert.False(Play.Find(Main + "/Endless/Lock").activeSelf);
        Play.Click(Main + "/Endless");
    }

    [Fact]
    public void CountdownRunningOutFails()
    {
        Play.Start();
        OpenLesson();
        Play.Choose(Round, '白');

        // No result may show after 29 seconds, but by 30.5 the round has timed out as Fail without
        // saving anything.
        Player.Step(29);
        Assert.False(Play.Find(Result) != null && Play.Find(Result).activeSelf);
        Player.Step(1.5f);

        Assert.Equal("Fail", Play.Sprite(Result + "/CircleBlack/Word"));
        Assert.Contains("♪ fail", Play.TakeSounds());
        Assert.Equal("", PlayerPrefs.GetString("MstSettings_0"));
    }

    [Fact]
    public void BalancePageTypesTheWordThenOpensNextLesson()
    {
        Play.Start();
        Answer("白兔");
        Play.TakeSounds();

        // After the 3.2 second result delay the balance page replaces the round and types the
        // answer: one character after 1.2 more seconds and both after another 0.2. It plays the
        // prompt sound, then the sound of the whole answer.
        Player.Step(3.2f);
        Assert.True(Play.Find(Balance).activeSelf);
        Assert.False(Play.Find(Round).activeSelf);
        Assert.Equal("小", Play.Text(Balance + "/Word/ProWords/Text"));
        Player.Step(1.2f);
        Assert.Equal("白", Play.Text(Balance + "/Word/NextWords/Text"));
        Player.Step(0.2f);
        Assert.Equal("白兔", Play.Text(Balance + "/Word/NextWords/Text"));
        Assert.Equal("♪ xiao\n♪ baitu", Play.TakeSounds().Trim());

        Play.Click(Balance + "/btn_Next");
        Assert.Equal("第二课", Play.Text(Round + "/Up/Title"));
    }

    [Fact]
    public void WrongAnswerRepeatsTheLessonAndJumpGoesToMainPage()
    {
        Play.Start();
        // Reversed characters fail, and Next on the balance page then repeats lesson one instead
        // of advancing.
        Answer("兔白");
        Assert.Equal("Fail", Play.Sprite(Result + "/CircleBlack/Word"));
        Player.Step(3.2f);

        Play.Click(Balance + "/btn_Next");
        Assert.Equal("第一课", Play.Text(Round + "/Up/Title"));

        // Submitting an empty answer fails again, and this time Jump on the balance page goes to
        // the main page.
        Play.Click(Round + "/btn_Next");
        Player.Step(3.2f);
        Play.Click(Balance + "/btn_Jump");
        Assert.True(Play.Find(Main).activeSelf);
        Assert.False(Play.Find(Balance).activeSelf);
    }

    [Fact]
    public void PastTheLastLessonGoesBackToTheFirstAndTheMainPage()
    {
        // Starting at lesson three, Next after its balance page returns to the main page and
        // resets the saved lesson to one.
        Play.Start(saved: "0|3|0");
        Answer("苹果");
        Assert.Equal("第三课", Play.Text(Round + "/Up/Title"));
        Player.Step(3.2f);
        Play.TakeSounds();

        Play.Click(Balance + "/btn_Next");

        Assert.True(Play.Find(Main).activeSelf);
        Assert.False(Play.Find(Round).activeSelf);
        Assert.Contains("♪ backmain", Play.TakeSounds());
        Assert.Equal("0|1|0", PlayerPrefs.GetString("MstSettings_0"));
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Play.Start();
        Answer("白兔");

        // A restart keeps the prefs, so both the unlock and the second lesson survive it.
        Play.Start(restart: true);

        Assert.False(Play.Find(Main + "/Endless/Lock").activeSelf);
        OpenLesson();
        Assert.Equal("第二课", Play.Text(Round + "/Up/Title"));
    }
}
