namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for IChannelAudioBarListener.
	/// </summary>
	public interface IChannelAudioBarListener
	{
		/// <summary>
		/// Receives the current audio bar levels, one int per bar, from the controller.
		/// </summary>
		void UpdateAudioBars(int[] audioBars);
	}
}
