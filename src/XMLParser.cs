using System;
using System.Xml;

/// <summary>
/// Reads XML into an XMLNode tree: under an element's name stands an XMLNodeList with one XMLNode
/// per element of that name, and an element's text stands under "_text".
/// </summary>
[Serializable]
public class XMLParser
{
	public XMLParser()
	{
	}

	public virtual XMLNode Parse(string content)
	{
		XMLNode node = new XMLNode();
		if (!string.IsNullOrEmpty(content))
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(content);
			Add(node, document.DocumentElement);
		}
		return node;
	}

	private void Add(XMLNode parent, XmlElement element)
	{
		XMLNode node = new XMLNode();
		string text = string.Empty;
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
			{
				Add(node, (XmlElement)child);
			}
			else if (child is XmlCharacterData && !(child is XmlComment))
			{
				text += child.Value;
			}
		}
		node["_text"] = text;
		XMLNodeList list = parent[element.Name] as XMLNodeList;
		if (list == null)
		{
			list = new XMLNodeList();
			parent[element.Name] = list;
		}
		list.Add(node);
	}
}
