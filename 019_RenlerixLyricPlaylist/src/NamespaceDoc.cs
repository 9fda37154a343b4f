using System.Runtime.InteropServices;
namespace Renlerix.Lyric.Playlist
{
	// This namespace defines the lyric playlist.
	[ComVisible(false)]
	public class NamespaceDoc
	{
		/// <summary>
		/// Has no state or behaviour; it only carries the namespace description.
		/// </summary>
		public NamespaceDoc()
		{
		}
	}
}
