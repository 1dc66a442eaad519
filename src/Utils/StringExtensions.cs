using System;

namespace Utils
{
	public static class StringExtensions
	{
		/// <summary>
		/// The member of T with this name; throws if there is none.
		/// </summary>
		public static T ToEnum<T>(this string value) where T : struct
		{
			return (T)Enum.Parse(typeof(T), value);
		}
	}
}
