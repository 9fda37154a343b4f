/*
 * Holds the run state of one playlist: status, direction, looping, connection, previous, current
 * and next indices, lock ID and item statuses. Every member has both get and set, so implementers
 * can be updated field by field.
 */
using System;
using System.Collections;

namespace Renlerix.Playlist
{
	/// <summary>
	/// This status represents the overall actions of a running playlist 
	/// </summary>
	public interface IOperationState
	{
		int PlaylistVersion { get; set; }

		OperationStatus Status { get; set; }

		OperationDirection Direction { get; set; }

		bool LoopEnabled { get; set; }

		bool IsConnected { get; set; }

		DateTime LastUpdate { get; set; }

		int PreviousIndex { get; set; }

		int CurrentIndex { get; set; }

		int NextIndex { get; set; }

		bool TargetsAvailable { get; set; }

		int StatusRollingCount { get; set; }

		bool NextVersionAvailable { get; set; }

		bool NextIsDummy { get; set; }

		Guid LockID { get; set; }

		IList ItemStatuses { get; set; }
        
		int StatusCount { get; set; }
	}
}
