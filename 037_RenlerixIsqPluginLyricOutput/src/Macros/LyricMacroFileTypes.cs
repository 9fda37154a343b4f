/*
 * Two named macro file kinds, with Unknown as the third value.
 */
namespace Renlerix.Isq.Plugin.LyricOutput.Macros
{
	public enum LyricMacroFileTypes
	{
		LYR,
		LMX,
		Unknown
	}
}
