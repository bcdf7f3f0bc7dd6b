/*
 * Finds an assembly's attributes of one type from attribute metadata, building each one through
 * EsAttribute.Create.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Extensions
{
	public static class AssemblyExtensions
	{
		public static bool HasAttribute<T>(this Assembly mi) where T : Attribute
		{
			return mi.GetAttributes<T>().Count() > 0;
		}

		public static IEnumerable<T> GetAttributes<T>(this Assembly mi) where T : Attribute
		{
			var attrs = CustomAttributeData.GetCustomAttributes(mi);
			var list = new List<T>();
			// Matches by full type name text, so attributes of types derived from T are not found.
			foreach (var a in attrs)
				if (a.Constructor.ReflectedType.ToString() == typeof(T).ToString())
					list.Add(EsAttribute.Create(a, typeof(T)) as T);
			return list;
		}
	}
}
