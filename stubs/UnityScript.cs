// Stand-ins for the UnityScript runtime (UnityScript.Lang) and the Boo runtime (Boo.Lang.Runtime) that
// the scripts in src/ call: late-bound calls and a growable array. Not those libraries; see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }
		public void Add(object item) { items.Add(item); }

		public System.Array ToBuiltin(Type type)
		{
			var array = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
			return array;
		}
	}

	public static class UnityRuntimeServices
	{
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static MethodInfo Method(object target, string name, int count)
		{
			foreach (var m in target.GetType().GetMethods(any))
				if (m.Name == name && m.GetParameters().Length == count) return m;
			return null;
		}

		/// <summary>Calls the method by name; on a GameObject that lacks it, on the first of its components
		/// that has it.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			var go = target as GameObject;
			if (go != null && Method(go, name, args.Length) == null)
				target = go.components.Find(c => Method(c, name, args.Length) != null);
			try { return Method(target, name, args.Length).Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Sets a field or property by name, converting the value to its type.</summary>
		public static void SetProperty(object target, string name, object value)
		{
			const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			var field = target.GetType().GetField(name, any);
			if (field != null) field.SetValue(target, Coerce(value, field.FieldType));
			else
			{
				var property = target.GetType().GetProperty(name, any);
				property.SetValue(target, Coerce(value, property.PropertyType));
			}
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum) return Enum.Parse(toType, value.ToString());
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}
