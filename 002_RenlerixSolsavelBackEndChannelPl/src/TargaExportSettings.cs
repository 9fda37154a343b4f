namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	//Package details for video (valid for quicktime only)
	public struct TargaExportSettings
	{
		public FieldData fieldData;		
		public bool useAlpha;
	};
}
