using System;
using System.Collections.Generic;

namespace PeldeZa.Extensions
{
	public static class ListExtension
	{
		public static void AddRangeMask<T>(this List<T> List, int count, T mask)
		{
			for (var i = 0; i < count; i++)
			{
				List.Add(mask);
			}
		}

		/// <summary>
		/// For byte lists, so that an int literal mask (AddRangeMask(4, 255)) needs no cast.
		/// </summary>
		public static void AddRangeMask(this List<byte> List, int count, byte mask)
		{
			AddRangeMask<byte>(List, count, mask);
		}

		/// <summary>
		/// Reserved bytes: zeros, as the other layouts fill the same places.
		/// </summary>
		public static void AddRangeMask(this List<byte> List, int count)
		{
			AddRangeMask<byte>(List, count, 0);
		}

		/// <summary>
		/// For word lists, so that an int literal mask needs no cast.
		/// </summary>
		public static void AddRangeMask(this List<uint> List, int count, uint mask)
		{
			AddRangeMask<uint>(List, count, mask);
		}

		/// <summary>
		/// Runs the action on each item, in order (List&lt;T&gt;.ForEach for any sequence).
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
				action(item);
		}
	}
}
