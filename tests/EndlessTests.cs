/*
 * Plays endless mode from a saved record that already unlocks it. Each choice should play one
 * note, and a round is judged Win or Fail. Next stays hidden until the result delay passes, Return
 * then appears, and a solved phrase is not drawn again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndlessTests
{
    private const string Round = "ChallengeView(Clone)";
    private const string Result = "GetResultView(Clone)";

    private static void StartUnlocked()
    {
        // The first lesson's win in TeachingTests saves this same record, so the Endless cell is
        // unlocked and the click must succeed.
        Play.Start(saved: "0|2|0");
        Play.Click("ChooseMode(Clone)/Endless");
    }

    /// <summary>
    /// The missing part of the phrase on show, from the shipped EndLess list.
    /// </summary>
    private static string Answer()
    {
        Dictionary<int, FillWords> phrases = new Dictionary<int, FillWords>();
        ConfigRead.Instance.ReadEndLess(ref phrases);
        // Matches the prompt row against each entry's ProWord and returns that entry's NextWord;
        // an unknown prompt throws so the test fails at once.
        string given = Play.Row(Round + "/Up/ProWords");
        foreach (FillWords phrase in phrases.Values)
        {
            if (phrase.ProWord == given)
            {
                return phrase.NextWord;
            }
        }
        throw new System.ArgumentException("No phrase " + given);
    }

    [Fact]
    public void RoundPlaysNotesJudgesAndOffersNextAndReturn()
    {
        StartUnlocked();
        Assert.Equal("成语", Play.Text(Round + "/Up/Title"));
        string answer = Answer();
        // Drains earlier sounds so the next read holds only the note of a single choice.
        Play.TakeSounds();

        Play.Choose(Round, answer[0]);
        Assert.Matches("^♪ (do|re|mi|sol|la)$", Play.TakeSounds().Trim());
        Play.Choose(Round, answer[1]);
        Play.Click(Round + "/btn_Next");
        Assert.Equal("Win", Play.Sprite(Result + "/CircleBlack/Word"));
        Assert.False(Play.Find(Result + "/Next").activeSelf);
        Player.Step(3.2f);
        Assert.True(Play.Find(Result + "/Return").activeSelf);

        Play.Click(Result + "/Next");
        Assert.False(Play.Find(Result).activeSelf);
        // An empty answer row shows a fresh round has started, and submitting it unfilled must be
        // judged Fail.
        Assert.Equal("", Play.Row(Round + "/Up/NextWords"));
        Play.Click(Round + "/btn_Next");
        Assert.Equal("Fail", Play.Sprite(Result + "/CircleBlack/Word"));
        Assert.False(Play.Find(Result + "/Next").activeSelf);
        Player.Step(3.2f);
        Play.Click(Result + "/Return");
        Assert.True(Play.Find("ChooseMode(Clone)").activeSelf);
    }

    [Fact]
    public void SolvedPhraseLeavesThePool()
    {
        StartUnlocked();
        string given = Play.Row(Round + "/Up/ProWords");
        Play.ChooseAll(Round, Answer());
        Play.Click(Round + "/btn_Next");

        ChallengeView view = Play.Find(Round).GetComponent<ChallengeView>();
        // Forty fresh draws make a repeat of the solved prompt very likely if it had stayed in the
        // pool.
        for (int i = 0; i < 40; i++)
        {
            view.SetNewState();
            Assert.NotEqual(given, Play.Row(Round + "/Up/ProWords"));
        }
    }
}
