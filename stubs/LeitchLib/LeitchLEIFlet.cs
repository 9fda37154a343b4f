// Stand-in for the Leitch effects panel library (LeitchLib, and the namespace Leitch that the plug-in
// imports), a device that can't be had here. No panel is attached: reading a preset for a board
// reports failure.
namespace LeitchLib
{
	public class LeitchLEIFlet
	{
		public void OnReadWithDeviceID(string preset, int deviceID, ref bool success)
		{
			success = false;
		}
	}
}

