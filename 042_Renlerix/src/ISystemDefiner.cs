using Renlerix.Communications;

namespace Renlerix
{
	/// <summary>
	/// Defines a system: the machine (ID, MachineName) and the process on it that serves remoting
	/// (ProcessIdentifier), reached through Connection.
	/// </summary>
	public interface ISystemDefiner : IDefiner
	{
		string MachineName
		{
			get;
		}

		string ProcessIdentifier
		{
			get;
		}

		Connection Connection
		{
			get;
		}
	}
}
