/*
 * Reflection helpers for enum values: member names, Description and DisplayName looked up on the
 * field named by ToString, and all values of the value's type as names or value–name pairs, each
 * name optionally its Description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PeldeZa.Extensions
{
	public static class EnumExtensions
	{
		/// <summary>
		/// The name of the first-declared member of the value: ToString may give any of the
		/// aliases that share it (the SCL basic types carry the families' spellings as aliases).
		/// </summary>
		public static string FirstName(this Enum value)
		{
			// Compares each public static field's value with value; First throws if none matches,
			// as for a cast of an undefined number.
			return value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).First(f => Equals(f.GetValue(null), value)).Name;
		}

		public static string GetDescription(this Enum value)
		{
			// Undefined values and flag combinations make ToString give a number or a comma list
			// that names no field, so null is returned.
			FieldInfo field = value.GetType().GetField(value.ToString());
			if (field == null)
				return null;

			DescriptionAttribute[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
			if (attributes.Length == 0)
				return null;

			// Only the first attribute is used when several are present.
			return attributes[0].Description;
		}

		public static string GetDisplayName(this Enum value)
		{
			FieldInfo field = value.GetType().GetField(value.ToString());
			if (field == null)
				return null;

			DisplayNameAttribute[] attributes = field.GetCustomAttributes(typeof(DisplayNameAttribute), false) as DisplayNameAttribute[];
			if (attributes.Length == 0)
				return null;

			return attributes[0].DisplayName;
		}

		/// <summary>
		/// Returns null, not an empty array, when no DisplayName is present.
		/// </summary>
		public static string[] GetDisplayNames(this Enum value)
		{
			FieldInfo field = value.GetType().GetField(value.ToString());
			if (field == null)
				return null;

			DisplayNameAttribute[] attributes = field.GetCustomAttributes(typeof(DisplayNameAttribute), false) as DisplayNameAttribute[];
			if (attributes.Length == 0)
				return null;

			return attributes.Select(x => x.DisplayName).ToArray();
		}

		/// <summary>
		/// Falls back to the plain name when no Description exists.
		/// </summary>
		public static string ToString(this Enum value, bool useDescription)
		{
			return useDescription ? value.GetDescription() ?? value.ToString() : value.ToString();
		}

		internal static void ForEachEnumValue<TEnum>(this TEnum value, Action<Enum> action)
		{
			if (!typeof(TEnum).IsEnum)
				throw new ArgumentException();

			foreach (Enum item in Enum.GetValues(value.GetType()))
				action(item);
		}

		/// <summary>
		/// Lazy: yields each value of the value's enum type in Enum.GetValues order, sorted by
		/// underlying value.
		/// </summary>
		public static IEnumerable<Enum> GetEnumValues(this Enum value)
		{
			foreach (Enum en in Enum.GetValues(value.GetType()))
				yield return en;
		}

		public static void ForEachEnumValue(this Enum value, Action<Enum> action)
		{
			GetEnumValues(value).ForEach(x => action(x));
		}

		public static string[] GetNames(this Enum value, bool useDescription)
		{
			List<string> names = new List<string>();

			// Binds to the non-generic ForEachEnumValue, which C# prefers over the generic one
			// with identical parameter types.
			value.ForEachEnumValue(a => names.Add(a.ToString(useDescription)));

			return names.ToArray();
		}

		public static KeyValuePair<Enum, string>[] GetEnumValueNamePairs(this Enum value, bool useDescription)
		{
			var items = new List<KeyValuePair<Enum, string>>();

			value.ForEachEnumValue(a => items.Add(new KeyValuePair<Enum, string>(a, a.ToString(useDescription))));

			return items.ToArray();
		}

		public static KeyValuePair<Enum, string>[] GetEnumValueNamePairs<TEnum>(this TEnum value, bool useDescription)
		{
			if (!typeof(TEnum).IsEnum)
				throw new ArgumentException();

			var items = new List<KeyValuePair<Enum, string>>();

			// TEnum has no conversion to Enum, so this binds to the internal generic
			// ForEachEnumValue.
			value.ForEachEnumValue(a => items.Add(new KeyValuePair<Enum, string>(a, a.ToString(useDescription))));

			return items.ToArray();
		}
	}
}
