using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	// public delegate definition
	public delegate void FrameRateChangedEventHandler(Renlerix.Utility.TimeCode.FrameRates rate);
}
