using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class XMLNode : Hash
{
	public XMLNode()
	{
	}

	public virtual XMLNodeList GetNodeList(string path)
	{
		return GetObject(path) as XMLNodeList;
	}

	public virtual XMLNode GetNode(string path)
	{
		return GetObject(path) as XMLNode;
	}

	public virtual string GetValue(string path)
	{
		return GetObject(path) as string;
	}

	/// <summary>
	/// Walks a path of names separated by '&gt;'; a number after a list name selects that element,
	/// such as "root&gt;0&gt;result".
	/// </summary>
	private object GetObject(string path)
	{
		string[] array = path.Split(new char[1] { '>' });
		XMLNode xMLNode = this;
		XMLNodeList xMLNodeList = null;
		bool flag = false;
		object obj = null;
		for (int i = 0; i < array.Length; i++)
		{
			if (flag)
			{
				// The segment is parsed as an index into the list found at the previous step.
				object obj2 = xMLNodeList[UnityBuiltins.parseInt(array[i])];
				object obj3 = obj2;
				if (!(obj3 is XMLNode))
				{
					obj3 = RuntimeServices.Coerce(obj3, typeof(XMLNode));
				}
				xMLNode = (XMLNode)obj3;
				obj = obj2;
				flag = false;
				continue;
			}
			obj = xMLNode[array[i]];
			// A list result makes the next segment an index instead of a key.
			if (obj is UnityScript.Lang.Array)
			{
				xMLNodeList = (XMLNodeList)obj;
				flag = true;
				continue;
			}
			// Reaching a plain value before the last segment stops the walk early and logs how far
			// it got.
			if (i != array.Length - 1)
			{
				string text = string.Empty;
				for (int j = 0; j <= i; j++)
				{
					text = text + ">" + array[j];
				}
				Debug.Log("xml path search truncated. Wanted: " + path + " got: " + text);
			}
			return obj;
		}
		// When the path ends on a list name, the list itself is returned rather than a node.
		if (!flag)
		{
			return xMLNode;
		}
		return xMLNodeList;
	}
}
