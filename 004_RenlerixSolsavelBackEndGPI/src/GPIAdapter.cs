/*
 * Turns input-bit changes from a GENERICGPILib GenericGPI device into stream and record-control
 * actions. The constructor subscribes to InputChanged. Channels registered with Add are addressed
 * by list position: each group of eight input bits selects one channel, and the bit's position
 * within the group picks an Actions value. BitSense sets whether a set or a cleared bit triggers.
 * GetDeviceNames splits the detected-device string into names.
 */
using System;
using System.Collections;
using GENERICGPILib;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.PublicStreams;

namespace Renlerix.Solsavel.BackEnd.GPI {
	public enum Actions {
		PlayCue = 0,
		Start,
		RecordCue,
		PausePlaying,
		Stop
	}

	public struct GPIChannel {
		public IStream			Strm;
		public RecordControl	RecordCtrl;
	}

	public class GPIAdapter {
		//---------------------------------------Protected-Members------------------------------------------------------------------//

		protected bool mBitSense;
		protected int mDeviceID;
		protected ArrayList mChannels;
		protected GenericGPI mGPIListener;

		//---------------------------------------Public-Methods---------------------------------------------------------------------//

		public GPIAdapter (int deviceID) {
			mDeviceID = deviceID;
			mChannels = new ArrayList();
			mGPIListener = new GenericGPI();
			mGPIListener.InputChanged += new _IGenericGPIEvents_InputChangedEventHandler (mGPIListener_InputChanged);
		}

		public bool BitSense {
			get {return mBitSense;}
			set {mBitSense = value;}
		}

		public static ArrayList GetDeviceNames() {
			GenericGPI		GPIListener = new GenericGPI();
			string			DeviceList;
			string			DeviceName;
			ArrayList		DeviceNames	= new ArrayList();
			int				i			= 0;
			int				slice		= 0;

			DeviceList = GPIListener.GetDetectedDevices();

			// After the first pass, slice starts one character past the previous comma, and the
			// loop ends once IndexOf finds no further comma; for "A,B", "A" is added, then "B".
			do {
				if (i == 0)
					slice = i;
				else 
					slice = i + 1;

				i = DeviceList.IndexOf (',', slice);

				if (i > slice) {
					DeviceName = DeviceList.Substring (slice,i - slice);
					DeviceNames.Add (DeviceName);
				}
				else if ((DeviceList.Length - slice) > 0) {
					DeviceName = DeviceList.Substring (slice,DeviceList.Length - slice);
					DeviceNames.Add (DeviceName);
				}
			}
			while (i > 0);
			
			return DeviceNames;
		}

		public void Add (GPIChannel channel) {
			mChannels.Add (channel);
		}

		//---------------------------------------Private-Methods--------------------------------------------------------------------//

		void mGPIListener_InputChanged (int DeviceID, int Bit, bool Set)
		{
			// Events from other devices are ignored because the listener reports all devices.
			if (DeviceID != mDeviceID)
				return;

			// Bit 12 gives channel 12 / 8 = 1 and action 12 % 8 = 4, which is Stop.
			int ch = Convert.ToInt32 (Bit / 8);

			if (ch >= mChannels.Count)
				return;

			if ((ch < 0))
				return;

			// Only the edge matching BitSense acts.
			if (Set != mBitSense)
				return;

			int action = Convert.ToInt32 (Bit % 8);

			GPIChannel channel;

			if (mChannels[ch] is GPIChannel)
				channel = (GPIChannel)mChannels[ch];

			else
				throw new Exception ("GPI information corrupted");

			switch ((Actions)action) {
				case Actions.PlayCue:
					channel.Strm.PlayCue(channel.Strm.Group);
					break;
				case Actions.Start:
					//After a stream is cued, play causes record to start, not play
					if (channel.Strm.Status == StreamStatus.PlayingCue)
						channel.RecordCtrl.StartRecord();
					else if (channel.Strm.Status != StreamStatus.LoadingCue)
						channel.Strm.StartPlay();
					break;
				case Actions.RecordCue:
					channel.RecordCtrl.CueRecord();
					break;
				case Actions.PausePlaying:
					channel.Strm.Pause();
					break;
				case Actions.Stop:
					// While a cue is playing or recording, Stop ends the recording and cues the
					// record control's group instead of stopping the stream.
					if (channel.Strm.Status == StreamStatus.PlayingCue || channel.Strm.Status == StreamStatus.RecordingCue) {
						channel.RecordCtrl.StopRecord();
						channel.Strm.PlayCue(channel.RecordCtrl.Group);
					}
					else
						channel.Strm.Stop();
					break;
				// Actions 5 to 7 have no meaning and do nothing.
				default:
					break;
			}
		}
	}
}
