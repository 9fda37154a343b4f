namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for EEModes.
	/// </summary>
	public enum EEMode
	{
		Off,
		On,
		Auto,
		Disable = Off, Live = On
	}
}
