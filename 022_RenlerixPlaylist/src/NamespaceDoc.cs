/*
 * Declares an empty class in the playlist namespace.
 */
namespace Renlerix.Playlist
{
	public class NamespaceDoc
	{
	}
}
