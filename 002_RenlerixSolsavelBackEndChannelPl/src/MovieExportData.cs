/*
 * Value bundle of movie export settings; quality is text here, unlike the integer in
 * VideoExportDetails.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	//Package details for video 
	public struct MovieExportData
	{
		public bool useAlpha;		
		public string codec;
		public string quality;
		public long width;
		public long height;
		public double frameRate;
		public FieldData fieldInfo;
	};
}
