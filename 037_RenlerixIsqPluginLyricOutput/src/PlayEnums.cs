/*
 * PlayPreview has value 0 and PlayDuet has value 1.
 */
using Star.SettingsXpress;


namespace Renlerix.Isq.Plugin.LyricOutput
{
	public enum PlayEnums
	{
		PlayPreview,
		PlayDuet
	}
}
