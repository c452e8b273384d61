/*
 * Checks the config layer directly: the system prompt names each audio type yields, and how the
 * XML helpers read nested nodes and fall back on missing or empty attributes. It also checks that
 * lesson, phrase and melody entries resolve to clips in their bundles, and how the settings record
 * is written and read back.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Game.Util;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void PromptsArePickedAmongTheEntriesOfTheirType()
    {
        Play.Start();
        HashSet<string> wins = new HashSet<string>();
        // Fifty draws make it all but certain that both win prompts appear; the set must equal
        // exactly those two names.
        for (int i = 0; i < 50; i++)
        {
            wins.Add(ConfigRead.Instance.GetSystemAudioName(AudioType.WinRandom));
        }

        Assert.Equal(new HashSet<string> { "win1", "win2" }, wins);
        Assert.Equal("fail", ConfigRead.Instance.GetSystemAudioName(AudioType.FailRandom));
        Assert.Equal("start", ConfigRead.Instance.GetSystemAudioName(AudioType.StartGame));
        Assert.Equal("", ConfigRead.Instance.GetSystemAudioName(AudioType.DirectWin));
        Play.TakeSounds();
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.GoBackMain));
        // An empty name must play nothing, so only the backmain line is captured.
        AudioManager.instance.PlayAudio("");
        Assert.Equal("♪ backmain", Play.TakeSounds().Trim());
    }

    [Fact]
    public void XmlHelpersReadNodesAndAttributes()
    {
        // The second Single sits inside group, so finding both shows that GetXmlAllNode searches
        // below the direct children.
        XElement xml = XElement.Parse("<config><Single ID=\"7\" Sound=\"a,b\" Empty=\"\" /><group><Single ID=\"8\" /></group></config>");

        Assert.Same(xml, LoadXmlManager.GetXmlNode(xml, "config"));
        List<XElement> nodes = LoadXmlManager.GetXmlAllNode(xml, "Single");
        Assert.Equal(new[] { 7, 8 }, nodes.ConvertAll(node => LoadXmlManager.GetInt(node, "ID")));
        // An empty attribute and a missing one both read as -1 from GetInt, while GetString gives
        // null for a missing one.
        Assert.Equal(-1, LoadXmlManager.GetInt(nodes[0], "Empty"));
        Assert.Equal(-1, LoadXmlManager.GetInt(nodes[1], "Sound"));
        Assert.Null(LoadXmlManager.GetString(nodes[1], "Sound"));
        Assert.Equal(new[] { "a", "b" }, LoadXmlManager.GetArray(nodes[0], "Sound"));
    }

    [Fact]
    public void ConfigsReadEveryLessonPhraseAndMelody()
    {
        Play.Start();
        Dictionary<int, FillWords> lessons = new Dictionary<int, FillWords>();
        Dictionary<int, FillWords> phrases = new Dictionary<int, FillWords>();
        Dictionary<int, string[]> melodies = new Dictionary<int, string[]>();
        ConfigRead.Instance.ReadCheckPoint(ref lessons);
        ConfigRead.Instance.ReadEndLess(ref phrases);
        ConfigRead.Instance.ReadPlayMusic(ref melodies);

        Assert.Equal(new[] { 1, 2, 3 }, lessons.Keys);
        foreach (FillWords lesson in lessons.Values)
        {
            // Each choice character needs a sound at the same index, as the 兔 to tu check below
            // relies on.
            Assert.Equal(lesson.Chiose.Length, lesson.ChioseSound.Length);
            Assert.NotNull(AssetBundleManager.GetAudioTeach(lesson.ProWordSound));
            Assert.NotNull(AssetBundleManager.GetAudioTeach(lesson.NextWordSound));
            foreach (string sound in lesson.ChioseSound)
            {
                Assert.NotNull(AssetBundleManager.GetAudioTeach(sound));
            }
        }
        Assert.Equal("tu", lessons[1].ChioseSound[lessons[1].Chiose.IndexOf('兔')]);
        // Phrase ids are taken to run from 1 to Count; the second character of each answer must be
        // on offer among its choices.
        for (int id = 1; id <= phrases.Count; id++)
        {
            Assert.Contains(phrases[id].NextWord[1], phrases[id].Chiose);
        }
        Assert.True(melodies.Count >= 3);
        foreach (string[] notes in melodies.Values)
        {
            Assert.All(notes, note => Assert.NotNull(AssetBundleManager.GetAudioUnLess(note)));
        }
    }

    [Fact]
    public void SavedRecordIsRoleTeachCountAndLock()
    {
        Play.Start();
        // Saving a zero count writes 0|1|1, so the middle field comes out as 1 rather than 0.
        SaveManager.Instance.global.TeachCount = 0;
        SaveManager.Instance.SaveSystemSettings();
        Assert.Equal("0|1|1", PlayerPrefs.GetString("MstSettings_0"));

        // A record with only two fields loads TeachCount 1, not the 3 it holds; a full three-field
        // record loads 3 and leaves GetNoLessState false.
        GameLocalStorage.SetString("MstSettings_0", "0|3");
        SaveManager.Instance.LoadSystemSettings();
        Assert.Equal(1, SaveManager.Instance.global.TeachCount);

        GameLocalStorage.SetString("MstSettings_0", "0|3|0");
        SaveManager.Instance.LoadSystemSettings();
        Assert.Equal(3, SaveManager.Instance.global.TeachCount);
        Assert.False(UIManager.GetNoLessState());
    }
}
