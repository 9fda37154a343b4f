/*
 * Video sources a proxy can export; AltitudeBufferProxy casts them to int, and Max aliases Matte.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public enum VideoSource
	{
		VideoStream = 0,
		GraphicsVideo,
		DveVideo,
		LiveVideo,
		GraphicsAlpha,
		DveAlpha,
		Recording,
		Wipe,
		Program,
		Key,
		MixEffects,
		MixLayer,
		ColorProcessor,
		Matte,
		Max = Matte	//Specify last type always for enumeration
	};
};
