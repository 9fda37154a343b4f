/*
 * Three enums. Frame buffer indexes run from 1 to 4. Each scene-erase value is its index plus 4,
 * so FrameBufferOne maps to 5. FileStatus runs from missing through pending to present.
 */
namespace Renlerix.Isq.Plugin.LyricOutput
{
	public enum AvailableFrameBufferIndex
	{
		FrameBufferOne = 1,
		FrameBufferTwo = 2,
		FrameBufferThree = 3,
		FrameBufferFour = 4,
	}

	public enum SceneEraseFrameBuffer
	{
		FrameBufferOne = 5,
		FrameBufferTwo = 6,
		FrameBufferThree = 7,
		FrameBufferFour = 8,
	}

	public enum FileStatus
	{
		eMissing = 0,
		ePending = 1,
		ePresent = 2,
	}
}
