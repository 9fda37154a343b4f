using System.Collections;
using Renlerix.Communications;
using Renlerix.Communications.Remoting;

namespace Renlerix.Lyric {
	#region mediator

	/// <summary>
	/// The purpose of this interface is to permit the UI to
	/// interact with any of the channels registered with the
	/// registry remotely over the .Net Remoting framework.
	/// </summary>
	public interface ILyricFacade : IPingable {
		/// <summary>
		/// Members marked Async return without waiting for the work to finish.
		/// </summary>
		void Stop(LyricChannelDefiner theChannel);
		/// <summary>
		/// The number of channels for which this Facade is responsible.
		/// </summary>
		int ChannelCount {
			get;
		}
		/// <summary>
		/// A list of the ChannelDefiner objects which we have.
		/// </summary>
		IList Channels {
			get;
		}
		/// <summary>
		/// Find a channel with a given board number.
		/// </summary>
		/// <param name="theBoardNumber"></param>
		/// <returns></returns>
		LyricChannelDefiner FindChannel(int theBoardNumber);
		/// <summary>
		/// The system to which we are connected.
		/// </summary>
		ISystemDefiner SystemDefiner {
			get;
		}
		/// <summary>
		/// Load a message onto a given channel.
		/// </summary>
		/// <param name="theArgs"></param>
		/// <returns></returns>
		LoadResult LoadMessage(LoadArgs theArgs);
		/// <summary>
		/// Load a message asynchronously - it returns quickly.
		/// </summary>
		void LoadMessageAsync(LoadArgs theArgs);
		/// <summary>
		/// Play the lyric channels. Client should check status before trying to play or expect illegal operations.
		/// </summary>
		/// <param name="theArgs"></param>
		void PlayMessage(PlayArgs theArgs);
		/// <summary>
		/// Returns at once; the outcome can only be seen through status changes.
		/// </summary>
		void PlayMessageAsync(PlayArgs theArgs);
		/// <summary>
		/// Release the pause on the specified lyric channel
		/// </summary>
		/// <param name="theChannel"></param>
		/// <returns>True if pause now released, else false;</returns>
		bool ReleasePause(LyricChannelDefiner theChannel);
		/// <summary>
		/// Every Facade must also represent the status provider of the mediator for it's channel.
		/// </summary>
		ILyricStatusProvider StatusProvider {
			get;
		}
	}
	#endregion mediator
}
