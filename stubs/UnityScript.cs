// A stand-in for UnityScript's runtime, which can't be had here: only parseFloat, which
// src/principal.cs calls.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>
		/// The number that the text holds, read in the current culture as float.ToString writes it;
		/// 0 when it holds none.
		/// </summary>
		public static float parseFloat(string value)
		{
			float numero;
			return float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out numero) ? numero : 0f;
		}
	}
}
