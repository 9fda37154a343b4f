namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
// Altitude Status
	public enum AltitudeStatus
	{
		Idle = 0,	//Device is in Stop State, Ready to play or record
		PlayCued,
		Playing,	//Device is playing
		Stopped,	//Device is in stop state, not ready to play/record
		RecordCued,	//Device is in Record Cued State, Ready to record
		Recording,	//Device is recording
		Paused,		//Device is in Pause State
		Jogging,	//Device is jogging
		Transitioning,	//device is transitioning to another state
		Unavailable,	//device is unavailable
		Unknown
	};

	//---------------------------
	//    Altitude Export Codecs
	//---------------------------

	public enum CodecType
	{
	  // WARNING: This list must correspond correctly with that presented
	  // by the exportFile.h header implementation, in the AltitudeUtility.
	  //
		Animation = 0,
		Cinepak,
		MPEG4,
		Sorenson,
		Sorenson3
	};


	public enum CodecQuality
	{
		Low = 0,
		Normal = 1,
		High = 2,
		Lossless = 3
	};

	public enum BoardNumber
	{
		Channel1
	};

	/// <summary>
	/// The Max member aliases the last real value and marks the upper bound for range checks or
	/// loops.
	/// </summary>
	public enum GenlockSource { SDVideo, HDTriLevel, SDIInput, FreeRun,
		Max = FreeRun };

	public enum VgaFrameFactor { Quad, Triple, Double, Max = Double };

	public enum VgaOutputMode { Rgb, Yuv, Max = Yuv };

	public enum PresetStatus { Loaded, NoPreset, Error };

	public enum RasterMode
	{
			Anamorphic, //16:9
			Letterbox14x9,
			Letterbox16x9,
			LetterboxCinema, //16:9
			NoScaling,
			Max = NoScaling
	};

	public enum FieldData
	{
		Both = 0,
		Field1 = 1,
		Field2 = 2
	};

	/// <summary>
	/// The values are the bit widths, and they are cast straight to int for
	/// AudioElement.SampleWidth.
	/// </summary>
	public enum SampleWidth
	{
		SixteenBit = 16,
		TwentyBit = 20,
		TwentyFourBit = 24
	};

	public enum AltitudeBitDepth
	{
		EightBit = 8,
		/// <summary>
		/// TenBit has the value 16, not 10, so do not use this value as a bit count.
		/// </summary>
		TenBit = 16
	};


	public enum VideoStandard
	{
		NotSpecified = 0,

		/// <summary>
		/// Values are derived from 160. For example, 50I is 150, 30PSF is 230, and 720p60 is 360.
		/// </summary>
		VS1920x1080_60I = 160,
		VS1920x1080_59I = VS1920x1080_60I - 1,
		VS1920x1080_50I = VS1920x1080_60I - 10,

		VS1920x1080_30PSF = VS1920x1080_60I + 70,
		VS1920x1080_29PSF = VS1920x1080_30PSF - 1,
		VS1920x1080_25PSF = VS1920x1080_30PSF - 5,
		VS1920x1080_24PSF = VS1920x1080_30PSF - 6,
		VS1920x1080_23PSF = VS1920x1080_30PSF - 7,

		VS1280x720_60P = VS1920x1080_60I + 200,
		VS1280x720_59P = VS1280x720_60P - 1,
		VS1280x720_50P = VS1280x720_60P - 10,

		VS1280x720_24P = VS1280x720_60P - 36,
		VS1280x720_23P = VS1280x720_24P - 1,

		/// <summary>
		/// The SD values equal the line counts, and the 24PSF values sit one below them.
		/// </summary>
		VS525_NTSC = 525,			// SD
		VS625_PAL = 625,			// SD

		VS720x486_24PSF = VS525_NTSC - 1,
		VS720x486_23PSF = VS720x486_24PSF - 1,

		VS720x576_24PSF = VS625_PAL - 1,

		Unrecognized = -1
	}

	//Package details for video (valid for quicktime only)
	public struct VideoExportDetails
	{
		public FieldData fieldData;		
		public string codec;
		public int quality;
		public bool useAlpha;
		public bool specifyResolution;
		public long width;
		public long height;
		public float ratio;
		public bool specifyFrameRate;
		public double exportFrameRate;
	};

	//Package details for audio
	public struct AudioExportDetails
	{
		public string format;
		public long frequency;
		public short sampleSize;
		public short channels;
	};

	//Type of file to export
	public enum ExportType
	{
		Quicktime,
		Targa
	};

	//Optimized read algorithms for linux platform
	public enum ReadAlgorithms
	{
		Original,
		Block
	};
	public struct AudioElementData
	{
		private double startTimeInSecs,
			  endTimeInSecs,
			  groupOffsetTimeInSecs;
	};
}
