using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	// public delegate definition
	public delegate void FrameRateChangedEventHandler(TimeCode.FrameRates rate);
}
