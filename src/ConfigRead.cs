/*
 * Parses XML tables from the config bundle into game data: level word pairs, endless-mode pairs,
 * teach sounds per ID, and speech entries grouped by type. The Read methods fill a dictionary
 * passed in by the caller, keyed by each node's ID. ReadSpeech instead fills the private
 * systemAudio map that GetSystemAudioName draws from. ReadSpeech runs during
 * AssetBundleManager.InitAssets, so system sound names come back as empty strings until that
 * coroutine has read them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// One Sound entry: the Type it is grouped under and the clip name to play.
/// </summary>
public class SpeechNode
{
    public int ID;
    public int Type;
    public string PlayMusic;
}

/// <summary>
/// Lazy singleton, not thread-safe; systemAudio is filled only by ReadSpeech.
/// </summary>
public class ConfigRead
{
    private static ConfigRead instance = null;
    public static ConfigRead Instance 
    {
        get 
        {
            if(instance == null)
            {
                instance = new ConfigRead();
            }

            return instance;
        }
    }
    /// <summary>
    /// Each Single node under the first config element becomes one FillWords. A repeated ID
    /// overwrites the earlier entry, and a node without an ID is stored under -1.
    /// </summary>
    public void ReadCheckPoint(ref Dictionary<int, FillWords> cells)
    {
        XElement xml = LoadXmlManager.GetXml("Checkpoint");
        XElement node = LoadXmlManager.GetXmlNode(xml, "config");
        List<XElement> nodeList = LoadXmlManager.GetXmlAllNode(node, "Single");

        for (int i = 0; i < nodeList.Count; i++)
        {
            XElement tmpNode = nodeList[i];

            FillWords fillWords = new FillWords();
            fillWords.ID = LoadXmlManager.GetInt(tmpNode, "ID");
            fillWords.Title = LoadXmlManager.GetString(tmpNode, "Title");
            fillWords.ProWord = LoadXmlManager.GetString(tmpNode, "ProWord");
            fillWords.ProWordSound = LoadXmlManager.GetString(tmpNode, "ProWordSound");
            fillWords.NextWord = LoadXmlManager.GetString(tmpNode, "NextWord");
            fillWords.NextWordSound = LoadXmlManager.GetString(tmpNode, "NextWordSound");
            fillWords.Chiose = LoadXmlManager.GetString(tmpNode, "Chiose");
            // ChioseSound is split on commas, so "a,b" gives two sound names. The attribute must
            // be present, since GetArray splits it unconditionally.
            fillWords.ChioseSound = LoadXmlManager.GetArray(tmpNode, "ChioseSound", ',');
            fillWords.GameMode = LoadXmlManager.GetInt(tmpNode, "GameMode");
            cells[fillWords.ID] = fillWords;
        }
    }

    /// <summary>
    /// Uses the same table layout as ReadCheckPoint, but only the text fields and GameMode are
    /// read; the sound fields are not set here.
    /// </summary>
    public void ReadEndLess(ref Dictionary<int, FillWords> cells)
    {
        XElement xml = LoadXmlManager.GetXml("EndLess");
        XElement node = LoadXmlManager.GetXmlNode(xml, "config");
        List<XElement> nodeList = LoadXmlManager.GetXmlAllNode(node, "Single");

        for (int i = 0; i < nodeList.Count; i++)
        {
            XElement tmpNode = nodeList[i];

            FillWords fillWords = new FillWords();
            fillWords.ID = LoadXmlManager.GetInt(tmpNode, "ID");
            fillWords.Title = LoadXmlManager.GetString(tmpNode, "Title");
            fillWords.ProWord = LoadXmlManager.GetString(tmpNode, "ProWord");
            fillWords.NextWord = LoadXmlManager.GetString(tmpNode, "NextWord");
            fillWords.Chiose = LoadXmlManager.GetString(tmpNode, "Chiose");
            fillWords.GameMode = LoadXmlManager.GetInt(tmpNode, "GameMode");
            cells[fillWords.ID] = fillWords;
        }
    }

    /// <summary>
    /// Maps each ID to its comma-separated TeachMusic names; when an ID repeats, the last row wins.
    /// </summary>
    public void ReadPlayMusic(ref Dictionary<int, string[]> clickMusic) 
    {
        XElement xml = LoadXmlManager.GetXml("PlayMusic");
        XElement node = LoadXmlManager.GetXmlNode(xml, "config");
        List<XElement> nodeList = LoadXmlManager.GetXmlAllNode(node, "Single");
        for(int i = 0; i < nodeList.Count; i++)
        {
            XElement tmpNode = nodeList[i];
            int id = LoadXmlManager.GetInt(tmpNode, "ID");
            string[] wordsArray = LoadXmlManager.GetArray(tmpNode, "TeachMusic", ',');
            clickMusic[id] = wordsArray;
        }
        
    }

    /// <summary>
    /// Speech entries keyed by the Type attribute. Only ReadSpeech writes this map and it is never
    /// cleared, so reading again appends duplicates.
    /// </summary>
    private Dictionary<int, List<SpeechNode>> systemAudio = new Dictionary<int, List<SpeechNode>>();

    public IEnumerator ReadSpeech()
    {
        XElement xml = LoadXmlManager.GetXml("Speech");
        XElement node = LoadXmlManager.GetXmlNode(xml, "config");
        List<XElement> nodeList = LoadXmlManager.GetXmlAllNode(node, "Sound");
        for (int i = 0; i < nodeList.Count; i++)
        {
            XElement tmpNode = nodeList[i];
            SpeechNode speechNode = new SpeechNode();
            speechNode.ID = LoadXmlManager.GetInt(tmpNode, "ID");       
            speechNode.Type = LoadXmlManager.GetInt(tmpNode, "Type");
            speechNode.PlayMusic = LoadXmlManager.GetString(tmpNode, "PlayMusic");

            if (!systemAudio.ContainsKey(speechNode.Type))
            {
                systemAudio[speechNode.Type] = new List<SpeechNode>();
            }

            systemAudio[speechNode.Type].Add(speechNode);

            // Yields one frame per Sound node, so a table of 30 nodes takes 30 frames; lookups
            // made in the meantime see a partly filled map.
            yield return null;
        }
    }

    public string GetSystemAudioName(AudioType type)
    {
        string name = string.Empty;
        List<SpeechNode> list = null;

        // The enum's integer value must equal the Type attribute in the XML.
        if(systemAudio.TryGetValue((int)type, out list))
        {
            // Random.Range with int bounds excludes the upper bound, so a list of 3 gives index 0,
            // 1 or 2. Lists are never empty, because an entry is added as soon as its list is
            // created.
            int randIndex = Random.Range(0, list.Count);
            name = list[randIndex].PlayMusic;
        }

        return name;
    }
}
