using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
[Serializable]
public class Parser
{
    // Used when the ad list has no rotateInterval that reads as a number.
    public static float DEFAULT_ROTATE_INTERVAL = 5;

    public static ArrayList Parse(string text)
    {
        var elements = new ArrayList();
        var doc = new XmlDocument();
        try 
        {
            doc.LoadXml(text);
        }
        catch (XmlException e) 
        {
            // Malformed XML gives an empty list, so AdZone falls back to its default texture.
            Debug.LogError(string.Concat("PARSER ERROR: ", e.Message));
            return elements;
        }
        // Every element of the document, in document order.
        foreach (XmlElement element in doc.GetElementsByTagName("*")) 
        {
            elements.Add(element);
        }
        return elements;
    }

    public static string[] GetImageURLs(ArrayList elements)
    {
        return Parser.GetTexts(elements, "imageURL");
    }

    public static string[] GetTapURLs(ArrayList elements)
    {
        return Parser.GetTexts(elements, "tapURL");
    }

    public static float GetRotateInterval(ArrayList elements)
    {
        float interval;
        foreach (XmlElement element in elements) 
        {
            if (element.Name == "rotateInterval") 
            {
                // Only the first rotateInterval counts.
                if (float.TryParse(element.InnerText.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out interval)) 
                {
                    return interval;
                }
                break;
            }
        }
        return Parser.DEFAULT_ROTATE_INTERVAL;
    }

    private static string[] GetTexts(ArrayList elements, string name)
    {
        // Trimmed inner text of every element with this name, in document order; null when there are none.
        var texts = new List<string>();
        foreach (XmlElement element in elements) 
        {
            if (element.Name == name) 
            {
                texts.Add(element.InnerText.Trim());
            }
        }
        return texts.Count > 0 ? texts.ToArray() : null;
    }
}
