namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for CommandOriginators.
	/// </summary>
	public enum CommandOriginator
	{
		Preview,
		Air,
		COMMAND_FROM_CLIENT = Air, COMMAND_FROM_REMOVECLIENT = Air, External = Air
	}
}
