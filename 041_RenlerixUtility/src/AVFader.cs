using System.Windows.Forms;

namespace Renlerix.Utility
{
	/// <summary>
	/// A vertical fader: a track bar with its maximum at the top.
	/// </summary>
	public class AVFader : TrackBar
	{
		public AVFader()
		{
			Orientation = Orientation.Vertical;
			TickStyle = TickStyle.Both;
		}
	}
}
