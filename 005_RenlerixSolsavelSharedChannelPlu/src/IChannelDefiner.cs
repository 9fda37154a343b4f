/*
 * Describes what a channel supports. It supplies the factories for record and ingest controls,
 * limits on audio and video play and record elements, and the supported media types and I/O
 * definitions. It also provides audio naming helpers, a video file reader and a proxy manager.
 */
using Renlerix.Configuration;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for IChannelDefiner.
	/// </summary>
	public interface IChannelDefiner
	{
		ChannelControlFactory RecordFactory{get;}
		ChannelIngestControlFactory IngestFactory{get;}

		int							MaxAudioPlayElements	{get;}
		int							MaxVideoPlayElements	{get;}
		int							MaxAudioRecordElements	{get;}
		int							MaxVideoRecordElements	{get;}
		MediaTypeCollection			SupportedMediaTypes		{get;}

		IIODefinition[]	InputOutputDefinitions{get;}

		string AudioIndexToString(int index);
		string AudioTrackToString(int track);

		IVideoFileReader VideoFileReader{get;}
		bool EnableAuditPlayout{get;}

		IProxyManager ProxyManager{get;}

	}
}
