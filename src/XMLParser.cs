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
		XMLNode xMLNode = new XMLNode();
		if (!string.IsNullOrEmpty(content))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(content);
			Add(xMLNode, xmlDocument.DocumentElement);
		}
		return xMLNode;
	}

	private void Add(XMLNode parent, XmlElement element)
	{
		XMLNode xMLNode = new XMLNode();
		string text = string.Empty;
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
			{
				Add(xMLNode, (XmlElement)child);
			}
			else if (child is XmlCharacterData && !(child is XmlComment))
			{
				text += child.Value;
			}
		}
		xMLNode["_text"] = text;
		XMLNodeList xMLNodeList = parent[element.Name] as XMLNodeList;
		if (xMLNodeList == null)
		{
			xMLNodeList = new XMLNodeList();
			parent[element.Name] = xMLNodeList;
		}
		xMLNodeList.Add(xMLNode);
	}
}
