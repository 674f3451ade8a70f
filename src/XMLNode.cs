/*
 * Hash-backed XML node whose getters walk a '>'-separated path, where a name segment looks up a
 * key and a numeric segment after a list picks an item.
 */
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
	/// "root&gt;0&gt;result&gt;0&gt;id" goes root to list, item 0, result to list, item 0, id to
	/// list, and returns that list. A non-list value before the last segment is logged and returned
	/// early. The getters' as-casts return null on a type mismatch.
	/// </summary>
	private object GetObject(string path)
	{
		string[] segments = path.Split('>');
		XMLNode node = this;
		XMLNodeList list = null;
		bool indexNext = false;
		for (int i = 0; i < segments.Length; i++)
		{
			if (indexNext)
			{
				object item = list[UnityBuiltins.parseInt(segments[i])];
				if (!(item is XMLNode))
				{
					item = RuntimeServices.Coerce(item, typeof(XMLNode));
				}
				node = (XMLNode)item;
				indexNext = false;
				continue;
			}
			object value = node[segments[i]];
			if (value is UnityScript.Lang.Array)
			{
				list = (XMLNodeList)value;
				indexNext = true;
				continue;
			}
			if (i != segments.Length - 1)
			{
				string text = string.Empty;
				for (int j = 0; j <= i; j++)
				{
					text = text + ">" + segments[j];
				}
				Debug.Log("xml path search truncated. Wanted: " + path + " got: " + text);
			}
			return value;
		}
		if (!indexNext)
		{
			return node;
		}
		return list;
	}
}
