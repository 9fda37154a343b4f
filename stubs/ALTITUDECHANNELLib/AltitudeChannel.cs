// Stand-in for the Altitude video board's channel library (COM library ALTITUDECHANNELLib), a
// device that can't be had here. One board is present; its channel keeps the settings and transport
// state the plug-in gives it and answers them back, moves through the play/record states and raises
// StateChange; it has no video, so levels are silent, proxies black and timecode 0.
using System;

namespace ALTITUDECHANNELLib
{
	public enum AltitudeChannelStates
	{
		AltitudeChannelStateIdle, AltitudeChannelStatePlayCued, AltitudeChannelStatePlaying, AltitudeChannelStateRecordCued,
		AltitudeChannelStateRecording, AltitudeChannelStatePaused, AltitudeChannelStateJogging, AltitudeChannelStateStopped,
		AltitudeChannelStateTransition
	}

	public enum AltitudeChannelResults
	{
		AltitudeChannelOK, AltitudeChannelErrorInControl, AltitudeChannelBadInput, AltitudeChannelExceptionThrown
	}

	public delegate void _IAltitudeChannelEvents_StateChangeEventHandler(AltitudeChannelStates currentState);
	public delegate void _IAltitudeChannelEvents_NewFrameEventHandler(int currentFrameNumber);

	public class AltitudePlaySpec
	{
		public string filename, KeyFileName, WipeFilename, FirstFrameOverlayText, audioFile;
		public int StartFrame, EndFrame, KeyStartFrame, KeyEndFrame, KeyOffset, Offset, loopIn, loopOut, loopIterations, GroupOutpoint;
		public int RegionX, RegionY, RegionWidth, RegionHeight, Position, Duration, Softness;
		public bool PlayImmediate, ToAir, HoldLastFrame, KeyHoldLastFrame, WithKey, LoopEnabled, FadeModeEnabled;
		public bool OverLayTextOnFirstFrameIfCueing, ShowFirstFrameIfCueing, SimulateSrc;
		public int SimulatedSrcFrames;
		public double playSpeed;
	}
	public class AltitudePlaySpecClass : AltitudePlaySpec { }
	public class AltitudeTransitionPlaySpec : AltitudePlaySpec { }
	public class AltitudeTransitionPlaySpecClass : AltitudeTransitionPlaySpec { }

	public class AltitudeAudioPlaySpec
	{
		public string filename;
		public int StartTrack, NumTracks, BitWidth, ToneFrequencyHz;
		public long InSample, OutSample, Offset;
		public bool EnableSampleRateConverters, HoldLastFrame, GenerateTone;
	}
	public class AltitudeAudioPlaySpecClass : AltitudeAudioPlaySpec { }

	public class AltitudeRecordSpec
	{
		public string TargetFileName, OutputFilePath;
		public int Preallocate, BitDepth, BitWidth, DataRate, MediaFileType, SimulatedSrcFrames, ToneFrequencyHz, Duration;
		public bool RecordImmediate, EnableCompression, SimulateSrc, GenerateTone;
	}

	public class AltitudeAudioRecordSpec
	{
		public string filename;
		public int StartTrack, NumTracksToRecord, AudioFrequency, AudioSampleSize, AudioChannels, BitWidth;
		public bool EnableSampleRateConverters, CompressAudio, Audio;
	}
	public class AltitudeAudioRecordSpecClass : AltitudeAudioRecordSpec { }

	public class AltitudeChannel
	{
		public event _IAltitudeChannelEvents_StateChangeEventHandler StateChange;
		public event _IAltitudeChannelEvents_NewFrameEventHandler NewFrame;

		AltitudeChannelStates mState = AltitudeChannelStates.AltitudeChannelStateIdle;
		int mAudioPlaySpecs, mAudioRecordSpecs;

		public int Card { get; set; }
		public bool HDTransitionMode { get; set; }
		public int ConfigGetNumBoards() { return 1; }
		public void ConfigureLogger(string configFile) { }

		void Enter(AltitudeChannelStates state)
		{
			mState = state;
			if (StateChange != null)
				StateChange(state);
		}

		public int Play(AltitudePlaySpec spec)
		{
			Enter(spec.PlayImmediate ? AltitudeChannelStates.AltitudeChannelStatePlaying : AltitudeChannelStates.AltitudeChannelStatePlayCued);
			return (int)AltitudeChannelResults.AltitudeChannelOK;
		}
		public int CueTransition(AltitudeTransitionPlaySpec spec) { Enter(AltitudeChannelStates.AltitudeChannelStateTransition); return 0; }
		public int Record(AltitudeRecordSpec spec)
		{
			Enter(spec.RecordImmediate ? AltitudeChannelStates.AltitudeChannelStateRecording : AltitudeChannelStates.AltitudeChannelStateRecordCued);
			return (int)AltitudeChannelResults.AltitudeChannelOK;
		}
		public void StartPlaying() { Enter(AltitudeChannelStates.AltitudeChannelStatePlaying); }
		public void StartRecording() { Enter(AltitudeChannelStates.AltitudeChannelStateRecording); }
		public bool Pause() { Enter(AltitudeChannelStates.AltitudeChannelStatePaused); return true; }
		public bool UnPause() { Enter(AltitudeChannelStates.AltitudeChannelStatePlaying); return true; }
		public void Stop(ref int returnFrames) { returnFrames = 0; Enter(AltitudeChannelStates.AltitudeChannelStateStopped); }
		public void JogBegin(AltitudePlaySpec spec) { Enter(AltitudeChannelStates.AltitudeChannelStateJogging); }
		public void JogEnd() { Enter(AltitudeChannelStates.AltitudeChannelStatePaused); }
		public void JogLocate(int frame) { if (NewFrame != null) NewFrame(frame); }
		public void BlackOutBuffers() { }
		public void ResetHardware() { Enter(AltitudeChannelStates.AltitudeChannelStateIdle); }
		public void UpdatePlayLoopParameters(bool enabled, int loopIn, int loopOut, int iterations) { }
		public void UpdatePlaybackSpeed(double speed) { }
		public bool HasKey(string file) { return false; }
		public int GetTimeCode() { return 0; }
		public object GetAudioValues(object tracks) { return new int[((int[])tracks).Length]; }
		public void ClearAudioPlaySpecList() { mAudioPlaySpecs = 0; }
		public void AddToAudioPlaySpecList(AltitudeAudioPlaySpec spec) { mAudioPlaySpecs++; }
		public void ClearAudioRecordSpecList() { mAudioRecordSpecs = 0; }
		public void AddToAudioRecordSpecList(AltitudeAudioRecordSpec spec) { mAudioRecordSpecs++; }
		public void GetProxyImage(int buffer) { }
		public void StartProxyRealtimeExport(int source, int instance, int height, int width) { }
		public void StopProxyRealtimeExport() { }

		public bool ConfigOutput() { return true; }
		public bool ConfigRouting() { return true; }
		public void ConfigDisableGraphics(bool disable) { }
		public void Keyer(bool enable) { }
		public bool ConfigGetHorizontalLockStatus() { return true; }
		public bool ConfigGetSystemLockStatus() { return true; }
		public bool ConfigGetVerticalLockStatus() { return true; }
		public void ConfigSetCallbackMode(int mode) { }
		public bool ConfigSetDownconverterRaster(int mode) { return true; }
		public void ConfigSetDownconverterSource(int source) { }
		public bool ConfigSetDownconverterStandard(int standard) { return true; }
		public bool ConfigSetMixEffectsDissolve(int value) { return true; }
		public void ConfigSetOffset(int value) { }
		public void ConfigSetOutput(int output, int source) { }
		public void ConfigSetOutput1Source(int source) { }
		public void ConfigSetOutput2Source(int source) { }
		public void ConfigPlayBuffer(int queueLimit, int bufferSize, int prefetcher, int predictor, int eBufferSize, int eMegabytesPerRead) { }
		public void ConfigSetVideoTimingHorizontal(int value) { }
		public void ConfigSetVideoTimingVirtical(int value) { }
		public bool ConfigSetGenlockSource(int source) { return true; }
		public bool ConfigSetVgaFrameFactor(int value) { return true; }
		public bool ConfigSetVgaHorizontalPosition(int value) { return true; }
		public bool ConfigSetVgaHorizontalScale(int value) { return true; }
		public bool ConfigSetVgaOutputMode(int mode) { return true; }
		public void ConfigSetVgaSource(int source) { }
		public bool ConfigSetVgaVerticalPosition(int value) { return true; }
		public void ConfigSetVideoStandard(int standard) { }
	}

	public class AltitudeChannelClass : AltitudeChannel { }
}
