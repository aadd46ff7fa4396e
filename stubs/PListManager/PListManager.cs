// Stand-in for PListManager (the community XML plist parser, not shipped here), as the scripts call it: with the plist TEXT.
// dict -> Hashtable, array -> ArrayList, integer -> int, real -> float, true/false -> bool, string -> string, date -> DateTime.
// The root dict's entries go into the given Hashtable (created when null); returns false when the text is not a plist.
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

public class PListManager
{
	public static bool ParsePListFile (string xmlText, ref Hashtable plist)
	{
		if (plist == null)
			plist = new Hashtable ();
		XmlDocument document = new XmlDocument ();
		XmlReaderSettings settings = new XmlReaderSettings ();
		settings.DtdProcessing = DtdProcessing.Ignore;
		settings.XmlResolver = null;
		try {
			using (XmlReader reader = XmlReader.Create (new StringReader (xmlText), settings)) {
				document.Load (reader);
			}
		} catch (XmlException e) {
			Debug.LogError ("PListManager: " + e.Message);
			return false;
		}
		XmlNode root = document.DocumentElement;
		if (root == null || root.Name != "plist")
			return false;
		XmlNode dict = FirstElement (root);
		if (dict == null || dict.Name != "dict")
			return false;
		ParseDict (dict, plist);
		return true;
	}

	static XmlNode FirstElement (XmlNode node)
	{
		foreach (XmlNode child in node.ChildNodes) {
			if (child.NodeType == XmlNodeType.Element)
				return child;
		}
		return null;
	}

	static void ParseDict (XmlNode dict, Hashtable table)
	{
		string key = null;
		foreach (XmlNode child in dict.ChildNodes) {
			if (child.NodeType != XmlNodeType.Element)
				continue;
			if (child.Name == "key") {
				key = child.InnerText;
			} else if (key != null) {
				table [key] = ParseValue (child);
				key = null;
			}
		}
	}

	static object ParseValue (XmlNode node)
	{
		switch (node.Name) {
		case "dict":
			Hashtable table = new Hashtable ();
			ParseDict (node, table);
			return table;
		case "array":
			ArrayList list = new ArrayList ();
			foreach (XmlNode child in node.ChildNodes) {
				if (child.NodeType == XmlNodeType.Element)
					list.Add (ParseValue (child));
			}
			return list;
		case "integer":
			return int.Parse (node.InnerText.Trim (), NumberStyles.Integer, CultureInfo.InvariantCulture);
		case "real":
			return float.Parse (node.InnerText.Trim (), NumberStyles.Float, CultureInfo.InvariantCulture);
		case "true":
			return true;
		case "false":
			return false;
		case "date":
			return DateTime.Parse (node.InnerText.Trim (), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
		case "data":
			return Convert.FromBase64String (node.InnerText.Trim ());
		default:
			return node.InnerText;
		}
	}
}
