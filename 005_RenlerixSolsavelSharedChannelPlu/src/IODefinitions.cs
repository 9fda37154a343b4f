namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public class AudioElementIO : ElementIO
	{
		public AudioElementIO(string [] inputNames, string [] outputNames) : base(inputNames, outputNames)
		{
			// Each subclass fixes its own ID and default description; the base constructor leaves
			// both unset.
			mID = "B992B4F0-E79B-40ad-9713-F0CDA03760E7";
			mDescription = "Audio Element";
		}
	}

	public class VideoElementIO : ElementIO
	{
		public VideoElementIO(string [] inputNames, string [] outputNames) : base(inputNames, outputNames)
		{
			mID = "B1868896-0D29-4f47-93F8-8C6E12992960";
			mDescription = "HD Video Element";
		}
	}
}
