/*
 * Extends the generic record arguments with a sample converter switch and an audio sample width,
 * both checked and applied when Validate runs after the base checks.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	using System;
	using System.Collections;
	using Renlerix.Solsavel.Shared.ChannelPlugIn;
	using Renlerix.Solsavel.Shared.RepositoryCommon;

	[Serializable()]
	public class AltitudeRecordArgs : ChannelRecordArgs
	{
		#region Member objects

		protected bool		mDisableSampleConverter;
		protected SampleWidth mSampleWidth;

		#endregion

		#region Accessors

		public bool DisableSampleConverter
		{
			get { return mDisableSampleConverter; }
			set { mDisableSampleConverter = value; }
		}

		public SampleWidth SampleWidth
		{
			get { return mSampleWidth; }
			set { mSampleWidth = value; }
		}

		#endregion

		public AltitudeRecordArgs()
		{
			// Element limits come from the Altitude channel definer singleton; the sample
			// converter starts enabled and the width at 16 bits.
			MaxAudioElements = AltitudeChannelDefiner.Instance.MaxAudioRecordElements;
			MaxVideoElements = AltitudeChannelDefiner.Instance.MaxVideoRecordElements;
			mAudioElementBundles = new ArrayList();
			mVideoElementBundles = new ArrayList();
			mDisableSampleConverter = false;
			mSampleWidth = SampleWidth.SixteenBit;

		}

		public AltitudeRecordArgs(ChannelRecordArgs args)
		{
			MaxAudioElements = AltitudeChannelDefiner.Instance.MaxAudioRecordElements;
			MaxVideoElements = AltitudeChannelDefiner.Instance.MaxVideoRecordElements;
			AudioElementBundles = args.AudioElementBundles;
			VideoElementBundles = args.VideoElementBundles;
			Group = args.Group;
			mDisableSampleConverter = false;
			mSampleWidth = SampleWidth.SixteenBit;

		}

		public override void Validate()
		{
			base.Validate();
			CheckAudioSettings();
		}


		#region Utility functions

		/// <summary>
		/// This makes sure that when the user selects no sample converter the 
		/// recording job is created that will work.
		/// </summary>
		protected void CheckAudioSettings()
		{
			// With no audio bundles there is nothing to check and no element receives a sample
			// width.
			if (mAudioElementBundles == null || mAudioElementBundles.Count == 0)
			{
				return;
			}

			// Without the converter only a single bundle recording on track 1 passes: two bundles,
			// or one bundle on track 2, throw a ChannelException.
			if (mDisableSampleConverter)
			{
				if (mAudioElementBundles.Count > 1)
				{
					throw new ChannelException("Only 1 audio element permitted when Sample Converter disabled.", ChannelErrorType.RecordError);
				}
				else if (((RecordBundle)mAudioElementBundles[0]).RecordTrack != 1)
				{
					throw new ChannelException("Sample Converter disabled requires use of track 1 only");
				}
			}
			
			// Every element across all bundles gets the width as its bit count, so TwentyFourBit
			// stores 24.
			foreach (AudioElement element in RecordBundle.GetElementsFromBundleList(mAudioElementBundles))
			{
				element.SampleWidth = (int)mSampleWidth;
			}
		}

		#endregion
	}
}
