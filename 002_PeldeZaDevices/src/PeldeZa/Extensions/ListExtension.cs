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
	}
}
