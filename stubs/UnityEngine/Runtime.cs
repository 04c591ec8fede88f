// A plain stand-in for the UnityScript and Boo runtime helpers that compiled scripts call, so that the scripts in src/ run here; not those runtimes themselves.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Push(object value) => items.Add(value);
	}

	public static class UnityRuntimeServices
	{
		// Reads a public property or field by name.
		public static object GetProperty(object target, string name)
		{
			Type type = target.GetType();
			if (type.GetProperty(name) is var property && property != null)
				return property.GetValue(target);
			if (type.GetField(name) is var field && field != null)
				return field.GetValue(target);
			throw new MissingMemberException(type.Name, name);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Equal values, numbers compared by value.
		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null)
				return a == b;
			if (a is IConvertible && b is IConvertible && !(a is bool) && !(b is bool) && !(a is string) && !(b is string))
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}
	}
}
