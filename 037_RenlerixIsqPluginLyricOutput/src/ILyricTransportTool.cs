/*
 * Lists the operations a Lyric transport exposes, each keyed by a channel index: transitions,
 * taking, stopping and unpausing items, loading items, running macros and shutting down.
 */
namespace Renlerix.Isq.Plugin.LyricOutput
{
	public interface ILyricTransportTool
	{
		void ActivateTransition(int channel, string SceneName, string TransitionName);
		void Take(string theItem, int channel);
		void Stop(string theItem, int channelIndex);
		void SpecificStop(string theItem, int ChannelIndex);
		void Unpause(string theItem, int channelIndex);
		void UnpauseAll(int channelIndex);
		bool LoadItem(int Channel, string file, string itemId);
		/// <summary>
		/// Unlike the bool-returning overload above, this one takes effect names, durations and
		/// directions and returns nothing.
		/// </summary>
		void LoadItem(int channel, string fileName, string theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration, string inDir, string outDir);
		bool LoadItemNumber(int channel, string msgNumber, string itemId);
		void ExecuteMacro(Renlerix.Isq.Utilities.Macros.Macro macro, int channel);
		void Shutdown();
	}
}
