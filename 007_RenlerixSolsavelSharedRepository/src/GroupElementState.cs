namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// GroupElementState reflects whether an element in a group is newly added or recently deleted. This enum is used
	/// when persisting groups.
	/// </summary>
	public enum GroupElementState
	{		
		/// <summary>
		/// Nothing is the default for new group elements, and it differs from Active.
		/// </summary>
		Nothing,
		Added,
		Removed,
		Active,
		Loaded = Active,
		IdenticalIDPointsToExisting,
		Mute
	}
}
