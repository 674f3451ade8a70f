// Stand-in for Boo's runtime assembly (Boo.Lang), which no registry serves: only what src/ calls.
using System;
using System.Collections;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Returns a value already of the type, else converts it; throws where it can't.</summary>
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}
