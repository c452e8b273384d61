/*
 * Reads XML text from the config bundle and offers small lookups over it: the first or all
 * elements of a name, and attribute values as a string, an int or a split array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Linq;

public class LoadXmlManager
{
    public static XElement GetXml(string path)
    {
        string config = AssetBundleManager.GetGameConfig(path);
        // The text must be well-formed XML; an empty string, which GetGameConfig returns for a
        // missing asset, makes Parse throw.
        XElement element = XElement.Parse(config);
        return element;
    }

    /// <summary>
    /// 获取这个XML的子节点
    /// </summary>
    public static List<XElement> GetXmlAllNode(XElement xmlRoot, string rootName)
    {
        List<XElement> ReturnValue = new List<XElement>();
        if (xmlRoot != null)
        {
           
            IEnumerable<XElement> xmlNodes = null;
            // With no name, only direct children are taken. With a name, DescendantsAndSelf
            // searches the whole subtree in document order and includes the root itself when it
            // matches.
            if (string.IsNullOrEmpty(rootName))
            {
                xmlNodes = xmlRoot.Elements();
            }
            else
            {
                xmlNodes = xmlRoot.DescendantsAndSelf(rootName);
            }
            if (xmlNodes != null)
            {
                foreach (XElement xe in xmlNodes)
                {
                    // Inserting at Count appends, so the list keeps document order.
                    ReturnValue.Insert(ReturnValue.Count, xe);
                }
            }
        }
        return ReturnValue;
    }

    /// <summary>
    /// 获取这个XML的子节点
    /// </summary>
    public static XElement GetXmlNode(XElement xmlRoot, string rootName)
    {
        if (xmlRoot != null)
        {
            IEnumerable<XElement> xmlNodes = null;
            if (string.IsNullOrEmpty(rootName))
            {
                xmlNodes = xmlRoot.Elements();
            }
            else
            {
                xmlNodes = xmlRoot.DescendantsAndSelf(rootName);
            }
            if (xmlNodes != null)
            {
                foreach (XElement xe in xmlNodes)
                {
                    // Returns the first match in document order; the method gives null when the
                    // root is null or nothing matches.
                    return xe;
                }
            }
        }
        return null;
    }

    public static string GetValueFromXmlNode(XElement node, string attributeName)
    {
        XAttribute attribute = node.Attribute(attributeName);
        // The explicit string conversion of a missing attribute gives null rather than throwing.
        return (string)attribute;
    }

    public static string GetString(XElement node, string attributeName)
    {
        return GetValueFromXmlNode(node, attributeName);
    }

    public static int GetInt(XElement node, string attributeName)
    {
        string tmpStr = GetValueFromXmlNode(node, attributeName);
        // A missing or empty attribute maps to -1, which callers then use as a dictionary key.
        if(tmpStr == null || tmpStr == string.Empty)
        {
            return -1;
        }
        // Any other text must be a whole number: "12" gives 12, while "1.5" or "x" makes Parse
        // throw FormatException.
        return Int32.Parse(tmpStr);
    }

    public static string[] GetArray(XElement node, string attributeName, char splitWord = ',')
    {
        string tmpStr = GetValueFromXmlNode(node, attributeName);
        // Example: "a,b" gives ["a","b"], and "a,,b" keeps an empty middle entry.
        string[] stringArray = tmpStr.Split(splitWord);
        return stringArray;
    }
}
