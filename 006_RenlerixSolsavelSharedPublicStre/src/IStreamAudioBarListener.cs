namespace Renlerix.Solsavel.Shared.PublicStreams
{
	/// <summary>
	/// Summary description for StreamAudioBarListeners.
	/// </summary>
	public interface IStreamAudioBarListener
	{
		/// <summary>
		/// Receives one value per audio bar.
		/// </summary>
		void UpdateAudioBars(int[] audioBars);
	}
}
