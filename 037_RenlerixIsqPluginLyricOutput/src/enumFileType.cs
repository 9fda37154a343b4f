/*
 * FrameBuffersEnum counts from zero, one below AvailableFrameBufferIndex, and uses -1 for no
 * buffers. FrameBufferScenesType selects all, canvas or output scenes.
 */
namespace Renlerix.Isq.Plugin.LyricOutput
{
	public enum FrameBufferScenesType
	{
		All = 0,
		Canvas = 1,
		Output = 2
	}

	public enum FrameBuffersEnum
	{
		NoFrameBuffers = -1,
		FrameBuffer1 = 0,
		FrameBuffer2 = 1,
		FrameBuffer3 = 2,
		FrameBuffer4 = 3,
	}
}
