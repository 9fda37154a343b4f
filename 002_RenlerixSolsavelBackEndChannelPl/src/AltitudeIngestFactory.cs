/*
 * Produces Altitude ingest controls preset from adjustable defaults. The factory keeps the job
 * list it was built with and four default settings that callers may change through the properties.
 * Each CreateIngestControl call copies the current defaults into a new control and connects that
 * control to the shared job list.
 */
using System.Windows.Forms;

// Project Includes
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeIngestFactory  : Renlerix.Solsavel.Shared.ChannelPlugIn.ChannelIngestControlFactory
	{

		/// <summary>
		/// This job list is shared by every control the factory creates, and each control reaches
		/// it through its own agent.
		/// </summary>
		protected Renlerix.Jobframework.JobList mIngestJobList;

		public int DefaultCompressionRate
		{
			get
			{
				return mDefaultCompressionRate;
			}
			set
			{
				mDefaultCompressionRate = value;
			}
		}

		public bool DefaultCompressVideo
		{
			get
			{
				return mDefaultCompressVideo;
			}
			set
			{
				mDefaultCompressVideo = value;
			}
		}

		public long DefaultThumbnailFrame
		{
			get
			{
				return mDefaultThumbnailFrame;
			}
			set
			{
				mDefaultThumbnailFrame = value;
			}
		}

		public VideoStandard DefaultVideoStandard
		{
			get
			{
				return mDefaultVideoStandard;
			}
			set
			{
				mDefaultVideoStandard = value;
			}
		}

		#region Members that are specific to the Altitude PlugIn
		protected int mDefaultCompressionRate = 110;

		protected bool mDefaultCompressVideo = true;

		protected long mDefaultThumbnailFrame;

		protected VideoStandard mDefaultVideoStandard = VideoStandard.VS1920x1080_59I;

		#endregion Members that are specific to the Altitude PlugIn



		/// <summary>
		/// Sets the four defaults to the same values as the field initializers. A new factory
		/// therefore starts with compression rate 110, compression on, thumbnail frame 0 and
		/// VS1920x1080_59I.
		/// </summary>
		public AltitudeIngestFactory(Renlerix.Jobframework.JobList list)
		{
			mIngestJobList = list;
			mDefaultCompressionRate = 110;
			mDefaultCompressVideo = true;
			mDefaultThumbnailFrame = 0;
			mDefaultVideoStandard = VideoStandard.VS1920x1080_59I;
		}


		public override IngestVideoElement CreateIngestControl()
		{
			AltitudeIngestControl control = new AltitudeIngestControl();

			#region Members that are specific to the Altitude PlugIn

			// The defaults are read at call time, so changing a property affects only controls
			// created afterwards.
			control.CompressVideo = mDefaultCompressVideo;
			control.CompressionRate = (int)mDefaultCompressionRate;
			control.ThumbnailFrame = mDefaultThumbnailFrame;
			control.VideoStandard = mDefaultVideoStandard;

			#endregion Members that are specific to the Altitude PlugIn

			// Each control gets a fresh agent, and every agent is bound to the one job list given
			// to the constructor.
			control.Agent = new Renlerix.Jobframework.JobListAgent(mIngestJobList);
			// The delimiters come from the application-wide AppMO object, not from the factory, so
			// they can't be set for one factory alone.
			control.IngestTagDelimeter = Renlerix.Solsavel.Shared.BackEndCommon.AppMOFactory.AppMO.IngestTagDelimeter;
			control.IngestValueDelimeter = Renlerix.Solsavel.Shared.BackEndCommon.AppMOFactory.AppMO.IngestValueDelimeter;
			return control;
		}
	}
}
