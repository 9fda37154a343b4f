namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for IOTypes.
	/// </summary>
	public class IOTypes
	{
		public IOTypes()
		{
		}

		// for the controller to play back a video only media type
		public const string VideoElement = "B1868896-0D29-4f47-93F8-8C6E12992960";

		//for the controller to play back a audio only media type
		public const string AudioElement = "B992B4F0-E79B-40ad-9713-F0CDA03760E7";
	}
}
