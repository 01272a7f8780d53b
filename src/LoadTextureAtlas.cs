/*
 * Reads an atlas description stored as an XML TextAsset under Resources and turns each child
 * element of its first node into a SubTexture holding both a normalized rect and a pixel rect.
 * LoadFromAsset fills the subtextures array and its count, which the two properties simply expose,
 * so they read null and zero until a load succeeds. Errors are logged and returned as text instead
 * of thrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

public class LoadTextureAtlas
{
    protected XmlDocument xml;
    protected XmlTextReader reader;
    protected XmlNode root;
    protected MemoryStream assetStream;
    protected TextAsset textAsset;

    protected string ERROR_INFO;

    protected SubTexture[] subtextures;

    protected int in_length;

    public LoadTextureAtlas()
    {

    }

    /// <summary>
    /// Returns null on success, else the exception text; f_textureSizeHD and isHD pass unchanged to
    /// every SubTexture, which uses them to scale coordinates.
    /// </summary>
    public string LoadFromAsset(string path, float f_textureSizeHD, bool isHD)
    {
        try
        {
            textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;

            assetStream = new MemoryStream(textAsset.bytes);

            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.IgnoreComments = true;
            xmlSettings.IgnoreWhitespace = true;

            XmlReader reader = XmlReader.Create(assetStream, xmlSettings);
            reader.MoveToContent();

            xml = new XmlDocument();
            xml.Load(reader);

            root = xml.FirstChild;

            int n = root.ChildNodes.Count;
            subtextures = new SubTexture[n];

            for (int i = 0; i < n; i++)
            {
                // Every child needs name, x, y, width and height; a missing attribute throws and
                // sends the whole load to the catch.
                string _name = root.ChildNodes[i].Attributes["name"].Value;
                // The XML writes a decimal point whatever the device's locale.
                float _x = float.Parse(root.ChildNodes[i].Attributes["x"].Value, CultureInfo.InvariantCulture);
                float _y = float.Parse(root.ChildNodes[i].Attributes["y"].Value, CultureInfo.InvariantCulture);
                float _width = float.Parse(root.ChildNodes[i].Attributes["width"].Value, CultureInfo.InvariantCulture);
                float _height = float.Parse(root.ChildNodes[i].Attributes["height"].Value, CultureInfo.InvariantCulture);

                subtextures[i] = new SubTexture(_name, _x, _y, _width, _height, f_textureSizeHD, isHD);
            }

            in_length = subtextures.Length;

            return null;
        }
        catch(Exception e)
        {
            Debug.Log(string.Format("Exception: {0}", e.ToString()));

            return e.ToString();
        }
    }

    public SubTexture[] Subtextures
    {
        get { return subtextures; }
    }

    public int subTextLength
    {
        get { return in_length; }
    }
}
