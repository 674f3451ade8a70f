// Stand-in for UnityScript's runtime assembly (UnityScript.Lang), which no registry serves: only
// what src/ calls.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	[Serializable]
	public class Array : ArrayList
	{
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value);
		}
	}

	public static class UnityRuntimeServices
	{
		/// <summary>Enumerates a list by index, so Update can write back at the current place; nothing for null.</summary>
		public static IEnumerator GetEnumerator(object list)
		{
			return new ListEnumerator { list = list as IList ?? new ArrayList() };
		}

		public static void Update(IEnumerator enumerator, object value)
		{
			ListEnumerator e = (ListEnumerator)enumerator;
			e.list[e.index] = value;
		}

		private class ListEnumerator : IEnumerator
		{
			public IList list;

			public int index = -1;

			public object Current => list[index];

			public bool MoveNext()
			{
				return ++index < list.Count;
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
