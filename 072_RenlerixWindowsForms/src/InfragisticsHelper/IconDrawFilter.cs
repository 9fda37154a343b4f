using Infragistics.Win;

namespace Renlerix.WindowsForms.InfragisticsHelper
{
	/// <summary>
	/// The draw filter a tool factory's manager is given so tool icons are drawn as icons; the
	/// toolbar stand-in draws the icons' bitmaps itself, so nothing is filtered.
	/// </summary>
	public class IconDrawFilter : IUIElementDrawFilter
	{
	}
}
