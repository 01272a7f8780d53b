// Stand-in for Unity's PlayerPrefs: keys kept in memory and written to an XML file that persists between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unity keeps prefs in platform storage, such as the registry on Windows, not in an XML
		/// file at this path.
		/// </summary>
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game", "PlayerPrefs.xml");
		static Dictionary<string, object> values;

		internal static void Open(string path) { file = path; values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				// Empty storage is a new player.
				if (File.Exists(file) && new FileInfo(file).Length > 0)
					foreach (XElement e in XDocument.Load(file).Root.Elements())
						values[(string)e.Attribute("key")] = e.Name == "int" ? (int)e : (object)(string)e;
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			new XDocument(new XElement("prefs", Values.Select(p =>
				new XElement(p.Value is int ? "int" : "string", new XAttribute("key", p.Key), p.Value)))).Save(file);
		}
	}
}
