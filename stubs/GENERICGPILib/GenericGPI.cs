// Stand-in for the GPI (general purpose interface) input card library GENERICGPILib, a device that
// can't be had here. It holds the input bits of the devices it lists, shared by every instance as the
// card's inputs are; SetInput, as a wired input would, changes a bit and raises InputChanged on each.
using System;
using System.Collections.Generic;

namespace GENERICGPILib
{
	public delegate void _IGenericGPIEvents_InputChangedEventHandler(int DeviceID, int Bit, bool Set);

	public class GenericGPI
	{
		/// <summary>The devices this stand-in has, as the card driver names them.</summary>
		public const string Devices = "GPI 0";

		static readonly Dictionary<long, bool> mInputs = new Dictionary<long, bool>();

		static event _IGenericGPIEvents_InputChangedEventHandler sInputChanged;

		public event _IGenericGPIEvents_InputChangedEventHandler InputChanged {
			add { sInputChanged += value; }
			remove { sInputChanged -= value; }
		}

		public string GetDetectedDevices()
		{
			return Devices;
		}

		public void SetInput(int deviceID, int bit, bool set)
		{
			long key = ((long)deviceID << 32) | (uint)bit;
			bool old;
			if (mInputs.TryGetValue(key, out old) && old == set)
				return;
			mInputs[key] = set;
			if (sInputChanged != null)
				sInputChanged(deviceID, bit, set);
		}
	}

	public class GenericGPIClass : GenericGPI { }
}
