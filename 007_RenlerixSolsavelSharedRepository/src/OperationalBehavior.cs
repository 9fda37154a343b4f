namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// Reflects the different methods that can be used to configure primary and secondary
	/// servers.
	/// </summary>
	public enum OperationalBehavior
	{
		/// <summary>
		/// Both means one server takes the primary and secondary roles together.
		/// </summary>
		Primary,
		Secondary,
		Both,
		PrimaryIfAvailable = Primary, CreateAndKeepPrimary = Primary,
		SecondaryIfAvailable = Secondary, CreateAndKeepSecondary = Secondary, SecondaryAvailabilityOnly = Secondary,
		PrimaryAndSecondary = Both, CreateUseSourceDeleteSecondary = Both
	}
}
