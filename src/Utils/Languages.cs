using UnityEngine;

namespace Utils
{
	public static class Languages
	{
		/// <summary>
		/// The system language's name ("English", "Russian"), which is also its column in the
		/// strings sheet.
		/// </summary>
		public static string GetLanguageName()
		{
			return Application.systemLanguage.ToString();
		}
	}
}
