/*
 * Two concrete ElementIO kinds, audio and video. Each passes the name arrays to the base and sets
 * its own ID from IOTypes and its own description.
 */
namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public class AudioElementIO : ElementIO
	{
		public AudioElementIO(string [] inputNames, string [] outputNames) : base(inputNames, outputNames)
		{
			mID = IOTypes.AudioElement;
			mDescription = "Audio Element";
		}
	}

	public class VideoElementIO : ElementIO
	{
		public VideoElementIO(string [] inputNames, string [] outputNames) : base(inputNames, outputNames)
		{
			mID = IOTypes.VideoElement;
			mDescription = "HD Video Element";
		}
	}
}
