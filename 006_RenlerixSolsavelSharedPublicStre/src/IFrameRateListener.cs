namespace Renlerix.Solsavel.Shared.PublicStreams
{
	/// <summary>
	/// Summary description for FramerateListener.
	/// </summary>
	public interface IFrameRateListener
	{
		/// <summary>
		/// Called with the new frame rate as an integer.
		/// </summary>
		void UpdateFrameRate(int frameRate);
	}
}
