/*
 * Array type that XMLNode casts list values to and GetNodeList returns.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class XMLNodeList : UnityScript.Lang.Array
{
	public XMLNodeList()
	{
	}
}
