namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// ElementContent enumerates the types of video elements available.
	/// </summary>
	public enum ElementContent
	{		
		/// <summary>
		/// NoValue is first, so a default or unset field reads as NoValue.
		/// </summary>
		NoValue,
		Video,
		Key,
		VideoAndKey,
		VideoContent = Video, KeyContent = Key, VideoAndKeyContent = VideoAndKey,
		VideoOnly = Video, AlphaOnly = Key, VideoAndAlpha = VideoAndKey, Alpha = Key, Undefined = NoValue,
		ContainsVideo = Video, ContainsKey = Key, ContainsKeyAndVideo = VideoAndKey, Normal = Video, PREVIEW = Video
	}
}
