using Renlerix.Status;

namespace Renlerix.Playlist
{
	/// <summary>
	/// PlaylistItemState provides access to all defined playlist item status.
	/// </summary>
	public class PlaylistItemState
	{
		/// <summary>
		/// Every status below uses this type ID, which also identifies ItemStatusCollection.
		/// </summary>
		public const string PlaylistItemStatusTypeID = "B9936A27-ACC5-4917-83DC-1FBF9004F332";

		/// <summary>
		/// Unique ID used for when a status of Next is used.
		/// </summary>
		public const string NextID = "380E84BB-8AEB-4190-95EE-DCB2E464AD31";

        /// <summary>
        /// Unique ID used for when a status of Activated is used.
        /// </summary>
        public const string ActivatedID = "435B76C5-0EA8-45d2-A1DF-52348F8A041C";

		/// <summary>
		/// Unique ID for when a status of Started is used.
		/// </summary>
		public const string StartedID = "91536187-EB7D-47ba-957C-440B60527088";

		/// <summary>
		/// Unique ID for when a status of Paused is used.
		/// </summary>
		public const string PausedId = "38DE7C32-D3D4-47b6-8734-D7109343747F";

        /// <summary>
        /// Unique ID for when a status of Load is used
        /// </summary>
        public const string LoadedId = "1440E81A-0B4F-4108-A8C8-E524A11F01B6";

		/// <summary>
		/// Unique ID used for when a status of Completed is used.
		/// </summary>
		public const string CompletedID = "D791C95C-7116-430d-A649-19916760CB76";

		/// <summary>
		/// Provides the item status Next available on the static
		/// playlist item status list.
		/// </summary>
		public static readonly IStatus NextForTargetStatus;
        
        /// <summary>
        /// Provides the item status Activated available on the
        /// static playlist item status list. 
        /// </summary>
        public static readonly IStatus ActivatedStatus;

		/// <summary>
		/// Provides the item status Started available on the static
		/// playlist item status list.
		/// </summary>
		public static readonly IStatus StartedStatus;

		/// <summary>
		/// Provides the item status Paused available on the static
		/// playlist item status list.
		/// </summary>
		public static readonly IStatus PausedStatus;

        /// <summary>
        /// Provides the item status Loaded available on the static
        /// playlist item status list.
        /// </summary>
        public static readonly IStatus LoadedStatus;

		/// <summary>
		/// Provides the item status Completed available on the
		/// status playlist item status list.
		/// </summary>
		public static readonly IStatus CompletedStatus;

		/// <summary>
		/// Provides the item status Reset available on the
		/// status playlist item status list.
		/// </summary>
		public static readonly IStatus ResetStatus;

		/// <summary>
		/// Provides the playlist item status collection.
		/// </summary>
		public static readonly StatusCollection ItemStatusCollection;

		/// <summary>
		/// Static constructor provides definitions of all available
		/// playlist item status.
		/// </summary>
		static PlaylistItemState()
		{
			// Created in the order the assignments appear; none of these depend on one another.
			PlaylistItemState.StartedStatus = new BasicStatus(
				PlaylistItemState.PlaylistItemStatusTypeID, 
				PlaylistItemState.StartedID);
			PlaylistItemState.StartedStatus.Name = "Started";
			PlaylistItemState.StartedStatus.Description = "The playlist item has been started";

			PlaylistItemState.PausedStatus = new BasicStatus(
				PlaylistItemState.PlaylistItemStatusTypeID, 
				PlaylistItemState.PausedId);
			PlaylistItemState.PausedStatus.Name = "Paused";
			PlaylistItemState.PausedStatus.Description = "The playlist item is paused";

			PlaylistItemState.CompletedStatus = new BasicStatus(
				PlaylistItemState.PlaylistItemStatusTypeID, 
				PlaylistItemState.CompletedID); 
			PlaylistItemState.CompletedStatus.Name = "Completed";
			PlaylistItemState.CompletedStatus.Description = "The playlist item has completed";

			PlaylistItemState.ActivatedStatus = new BasicStatus(
				PlaylistItemState.PlaylistItemStatusTypeID, 
				PlaylistItemState.ActivatedID);
			// The status name shown is "Waiting for trigger", not "Activated", so UI text and this
			// constant name differ.
			PlaylistItemState.ActivatedStatus.Name = "Waiting for trigger";
			PlaylistItemState.ActivatedStatus.Description = "Waiting for trigger to start item";

			PlaylistItemState.NextForTargetStatus = new BasicStatus(
				PlaylistItemState.PlaylistItemStatusTypeID, 
				PlaylistItemState.NextID);
			PlaylistItemState.NextForTargetStatus.Name = "Next item";
			PlaylistItemState.NextForTargetStatus.Description = "Next item to be started by target";

			// Reset has no named ID constant; the literal GUID here is its only definition.
			PlaylistItemState.ResetStatus = new BasicStatus(
				PlaylistItemState.PlaylistItemStatusTypeID,
				"2B5B925A-2B97-4294-B8FA-2DA0A788269F");
			// Empty name and description, so a reset item shows no status text.
			PlaylistItemState.ResetStatus.Name = "";
			PlaylistItemState.ResetStatus.Description = "";

            PlaylistItemState.LoadedStatus = new BasicStatus(
                PlaylistItemState.PlaylistItemStatusTypeID,
                PlaylistItemState.LoadedId);
            PlaylistItemState.LoadedStatus.Name = "Loaded";
            PlaylistItemState.LoadedStatus.Description = "Item that is loaded.";

			// The collection gets only its type ID and name; none of the statuses above are added
			// to it here.
			PlaylistItemState.ItemStatusCollection = new StatusCollection(
				PlaylistItemState.PlaylistItemStatusTypeID);
			PlaylistItemState.ItemStatusCollection.Name = "Target State";
		}
	}
}
