/*
 * Parses a Resources XML asset into a static array of ModeObject, one per child of the root
 * element. Each is read from its MODE, UNLOCK, START_SPEED and MAX_FRUITS attributes and the SCORE
 * attribute of each of its children. LoadFromAsset returns null on success or the exception text
 * on any failure. GetObjects and GetObjectsByMode read the array it fills, so it must run first.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using System;

public static class XmlParser {
	
	private const string ID = "ID";
	private const string SCORE = "SCORE";
	private const string MODE = "MODE";
	private const string UNLOCK = "UNLOCK";
	private const string START_SPEED = "START_SPEED";
	private const string MAX_FRUITS = "MAX_FRUITS";
	
	static XmlDocument xml;
    static XmlTextReader reader;
    static XmlNode root;
    static MemoryStream assetStream;
    static TextAsset textAsset;
	
	static string ERROR_INFO;
	
	static ModeObject[] objects;
	
	public static string LoadFromAsset(string path)
	{
		try
		{
			// read xml
			textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
			assetStream = new MemoryStream(textAsset.bytes);

			XmlTextReader reader = new XmlTextReader(assetStream);
			// With no resolver, external DTDs and entities are not fetched.
			reader.XmlResolver = null;
			reader.WhitespaceHandling = WhitespaceHandling.None;
			// Skipping to the first element leaves the declaration out of the document, so
			// FirstChild is the root element.
			reader.MoveToContent();
		
			xml = new XmlDocument();
			xml.Load(reader);
			root = xml.FirstChild;
			int objectCount = root.ChildNodes.Count;
			
			objects = new ModeObject[objectCount];
			
			for (int x = 0; x < objectCount; x++)
			{
				// get mode
				string mode = root.ChildNodes[x].Attributes[MODE].Value;
				int unlock = int.Parse(root.ChildNodes[x].Attributes[UNLOCK].Value);
				// The XML writes a decimal point whatever the device's locale.
				float startSpeed = float.Parse(root.ChildNodes[x].Attributes[START_SPEED].Value, CultureInfo.InvariantCulture);
				int maxFruits = int.Parse(root.ChildNodes[x].Attributes[MAX_FRUITS].Value);
				
				int scoreCount = root.ChildNodes[x].ChildNodes.Count;
				
				int[] scores = new int[scoreCount];
				
				for(int i = 0; i < scoreCount; i++)
				{
					scores[i] = int.Parse(root.ChildNodes[x].ChildNodes[i].Attributes[SCORE].Value);
				}
				
				objects[x] = new ModeObject(mode, unlock, startSpeed, maxFruits, scores);
			}
			return null;
		}
		catch(Exception ex)
		{
			Debug.Log(string.Format("Exception: {0}", ex.ToString()));
			return ex.ToString();
		}
	}
	
	public static ModeObject[] GetObjects()
	{
		return objects;
	}
	
	public static ModeObject GetObjectsByMode(string mode)
	{
		foreach(ModeObject o in objects)
		{
			if(o.mode == mode)
			{
				return o;
			}
		}
		return null;
	}

}
