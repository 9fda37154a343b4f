namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for ControlFactory.
	/// </summary>
	public class ChannelIngestControlFactory
	{
		public ChannelIngestControlFactory()
		{
		}

		/// <summary>
		/// Virtual so a channel plug-in can return its own ingest control; the base returns a plain
		/// IngestVideoElement.
		/// </summary>
		public virtual IngestVideoElement CreateIngestControl() 
		{
			return new IngestVideoElement();
		}
	}
}
