using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through example/'s scene, after clearing the scripts' and the stand-in's static
/// state, and plays it through the player's click path.
/// </summary>
public static class Play
{
    private static StringWriter Sounds;
    private static Transform root;

    /// <summary>
    /// A fresh start clears the saved prefs, then saves the given record if any; a restart keeps them.
    /// Then it plays the given seconds.
    /// </summary>
    public static void Start(bool restart = false, string saved = null, float seconds = 1)
    {
        foreach (System.Type type in typeof(UIManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(null);
                if (value is IDictionary)
                {
                    ((IDictionary)value).Clear();
                }
                else if (!field.IsInitOnly && !field.IsLiteral && !(value is string))
                {
                    field.SetValue(null, null);
                }
            }
        }
        Player.Reset();
        if (!restart)
        {
            PlayerPrefs.DeleteAll();
        }
        if (saved != null)
        {
            PlayerPrefs.SetString("MstSettings_0", saved);
        }
        Sounds = new StringWriter();
        System.Console.SetOut(Sounds);
        root = Program.BuildScene().transform.Find("NormalRoot");
        Player.Step(seconds);
    }

    public static GameObject Find(string path)
    {
        Transform found = root.Find(path);
        return found == null ? null : found.gameObject;
    }

    public static void Click(string path)
    {
        Assert.True(Player.Click(Find(path)), path);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    public static string Sprite(string path)
    {
        return Find(path).GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// The texts of a row's visible cells, joined.
    /// </summary>
    public static string Row(string path)
    {
        string row = "";
        foreach (Transform cell in Cells(path))
        {
            row += cell.Find("Text").GetComponent<Text>().text;
        }
        return row;
    }

    /// <summary>
    /// Clicks the choice that shows the character and returns it.
    /// </summary>
    public static GameObject Choose(string view, char character)
    {
        foreach (Transform cell in Cells(view + "/Down/Words"))
        {
            if (cell.Find("Text").GetComponent<Text>().text == character.ToString())
            {
                Assert.True(Player.Click(cell.gameObject));
                return cell.gameObject;
            }
        }
        throw new System.ArgumentException("No choice " + character);
    }

    public static void ChooseAll(string view, string word)
    {
        foreach (char character in word)
        {
            Choose(view, character);
        }
    }

    private static List<Transform> Cells(string path)
    {
        List<Transform> cells = new List<Transform>();
        Transform row = Find(path).transform;
        for (int i = 0; i < row.childCount; i++)
        {
            if (row.GetChild(i).gameObject.activeSelf)
            {
                cells.Add(row.GetChild(i));
            }
        }
        return cells;
    }

    /// <summary>
    /// The clips played since the last call, one "♪ name" line each.
    /// </summary>
    public static string TakeSounds()
    {
        string played = Sounds.ToString();
        Sounds.GetStringBuilder().Clear();
        return played;
    }
}
