/*
 * Converts between Color and hex text. Parsing takes six or eight digits after an optional '#'.
 * Writing uses six digits only for opaque colours, so those round-trip through the short form.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Renlerix.Utility
{
	/// <summary>
	/// Colours as hex text: "#RRGGBB", or "#AARRGGBB" when the colour is not opaque.
	/// </summary>
	public static class HexColorUtil
	{
		public static Color HexToColor(string theHex)
		{
			string theDigits = theHex.Trim().TrimStart('#');
			// Eight digits such as "FFFFFFFF" still fit, because hex parsing wraps into a negative
			// int.
			int theValue = int.Parse(theDigits, NumberStyles.HexNumber);
			if (theDigits.Length == 6)
			{
				// Six digits parse with alpha 0, so alpha is forced to 255; "#FF8000" becomes
				// opaque (255, 128, 0).
				return Color.FromArgb(255, Color.FromArgb(theValue));
			}
			if (theDigits.Length == 8)
			{
				return Color.FromArgb(theValue);
			}
			throw new FormatException("Not a hex colour: " + theHex);
		}

		public static string ColorToHex(Color theColor)
		{
			if (theColor.A == 255)
			{
				return string.Format("#{0:X2}{1:X2}{2:X2}", theColor.R, theColor.G, theColor.B);
			}
			return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", theColor.A, theColor.R, theColor.G, theColor.B);
		}
	}
}
