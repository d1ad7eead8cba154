// Stand-in for the UnityScript and Boo runtimes that ship with Unity (UnityScript.Lang, Boo.Lang):
// only the members the game's scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public void Push(object value) => items.Add(value);
		public object this[int index] => items[index];

		public static implicit operator Array(float[] values)
		{
			var array = new Array();
			foreach (var v in values) array.Push(v);
			return array;
		}

		public static implicit operator Array(int[] values)
		{
			var array = new Array();
			foreach (var v in values) array.Push(v);
			return array;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A boxed int unboxes as well as a boxed float.
		public static float UnboxSingle(object value) => System.Convert.ToSingle(value);
	}
}
