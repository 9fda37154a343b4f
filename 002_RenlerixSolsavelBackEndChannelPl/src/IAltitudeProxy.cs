/*
 * Contract for a thumbnail proxy source: sizing, starting, switching source, stopping and reading
 * the latest frame bytes.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
using System.Drawing;
using Renlerix.Utility;



public interface IAltitudeProxy
{
	void SetBestFitSize(Size resolution);
	void Start();
	void ChangeProxySource(VideoSource newVideoSource, int newInstance);
	void Stop();
	byte[] ProxyThumbnail{get;}
}
}
