/*
 * Adds stepping forward and back through items, a take that names a stage, unpausing an item and
 * the current operation state to the base transport.
 */
using Renlerix.Asset;
using Renlerix.Command;
using Renlerix.Command.DataType;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Isq.Utilities.MacroValue;
using Renlerix.Target;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist
{
	public interface ITransport : IBaseTransport
	{
		IOperationState CurrentOperationState
		{ get; }

		void Next();
		void Previous();
		/// <summary>
		/// The caller passes the ID of the take stage it expects.
		/// </summary>
		void Take(string expectedTakeStageID);
	    void Unpause(IPlaylistItem theItem, int count);
	}
}
