/*
 * Contract that drives one channel's playback and recording: play, cue, transition, jog, pause and
 * stop commands, record start, cue and cancel, thumbnails, and hardware reset or shutdown.
 * Listeners for pending, status, timecode, dropped-frame and audio-bar updates are added and
 * removed through matching pairs of methods. The FrameRateChanged event reports the new frame
 * rate. Properties expose the current status, frame rate, audio bar levels and cached record and
 * compression settings.
 */
using System.Collections;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for ChannelControl.
	/// </summary>
	public interface IChannelController
	{
		void VerifyGroupForPlay(ElementGroup group);
		void UpdateLoopParameters(ElementGroup group);
		void Pause();
		void UnPause();
		void SetEEMode(EEMode newMode);
		/// <summary>
		/// issuer is a CommandOriginator, where Preview has its own value and every other name
		/// equals Air.
		/// </summary>
		void StartPlay(CommandOriginator issuer);
		void UpdatePlaybackSpeed(double playSpeed);
		void Play(PlayArguments info);		
		void PlayCue(PlayArguments info);
		void TransitionCue(TransitionArguments info);
		void GoToFrame(ElementGroup group, int frame);
		void StartRecord();
		void Record(ChannelRecordArgs args);
		void RecordCue(ChannelRecordArgs args);
		void CancelRecord(ArrayList elementsToCancel);
		/// <summary>
		/// Unlike Stop, this returns an int frame count to the caller.
		/// </summary>
		int StopWithFrameCount();
		void Stop();	
		void JogBegin(PlayArguments info);
		void JogEnd();
		void JogLocate(int theFrame);
		void BlackOutBuffers();
		void ResetHardware();
		byte[] GetThumbFromFrame(string theFile, long theFrame);
		byte[] GetProxyThumbnail();
		IProxyControlFactory GetProxyControlFactory(bool supplyProvider);
		void ShutDown();

		//properties
		StreamStatus Status{get;}
		Renlerix.Utility.TimeCode.FrameRates FrameRate{get;} 
		string WipeFileLocation{get;}

		//public event
		event FrameRateChangedEventHandler FrameRateChanged;

		/// <summary>
		/// Every Add has a matching Remove taking the same listener type, so a listener can be
		/// detached when it goes away.
		/// </summary>
		void AddPendingListener(IPendingListener user);
		void RemovePendingListener(IPendingListener user);

		void AddStatusChangeListener(IStatusChangeListener user);
		void RemoveStatusChangeListener(IStatusChangeListener user);

		void AddTimecodeListener(IChannelTimecodeListener listener);
		void RemoveTimecodeListener(IChannelTimecodeListener listener);
		
		void AddDropFrameListener(IDropFrameListener listener);
		void RemoveDropFrameListener(IDropFrameListener listener);

		void AddAudioBarListener(IChannelAudioBarListener listener);
		void RemoveAudioBarListener(IChannelAudioBarListener listener);

		int[] AudioBars{get;}
		RecordBundle RecordInfo{set;get;} // set record time etc.
		bool TransitionEnabledChannel{set;get;} 
		int DefaultCompression{set;get;} // the cached user selected combo index of default compression 

		/// <summary>
		/// The array overload takes the track selection as ints; the parameterless overload takes
		/// no selection.
		/// </summary>
		int[] GetAudioTrackValues(int[] TracksAsIntArray);
		int[] GetAudioTrackValues();
	}
}
