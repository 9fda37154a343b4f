using Renlerix.Communications;
using Renlerix.Communications.Services;

namespace Renlerix.Playlist
{
	/// <summary>
	/// Verision of the PlaylistUtility located in the playlist namespace in the core.
	/// This library is not used in the core.  It exists for communicating to playlist
	/// services from the outside.  
	/// </summary>
	public class PlaylistUtility
	{

		private const string PlaylistServicePort = "PlaylistServicePort";
		public const string PlaylistMOListName = "PlaylistServices";
		public const string PlaylistMOName = "PlaylistServiceMO";
		public const string PlaylistMOID = "F8408C33-181F-4379-8CA8-76B7684CDFD8";

		public const string PlaylistServiceID = "C056A101-FBF4-4143-B421-516B30C31CC8";
		public const string PlaylistServiceName = "PlaylistService";
		public const string PlaylistType = "C66DD7A2-B1FE-4747-A166-52A00E0EDFEF";

		private static IServiceDefiner mPlaylistDefiner;

		/// <summary>
		/// Sets a prototype system definer first if none exists, because the description reads the
		/// machine name from it.
		/// </summary>
		static PlaylistUtility()
		{
			if( SystemInfo.SystemDefiner == null )
				SystemDefiner.SetAsPrototype();

			mPlaylistDefiner = new BaseServiceDefiner(PlaylistServiceID, PlaylistServiceName);
			mPlaylistDefiner.Name = "Playlist Service";
			mPlaylistDefiner.Description = "Playlist Service on " + mPlaylistDefiner.SystemDefiner.MachineName;
		}

		public static IServiceDefiner PlaylistServiceDefiner
		{
			get
			{
				return(mPlaylistDefiner);
			}
		}

		/// <summary>
		/// Same service ID and name as the static definer, bound to the given system instead.
		/// </summary>
		public static IServiceDefiner CreateServiceDefiner(ISystemDefiner theSystem)
		{
			return (new BaseServiceDefiner(PlaylistServiceID, PlaylistServiceName, theSystem));
		}
	}
}
