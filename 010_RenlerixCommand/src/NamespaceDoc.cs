using System.Runtime.InteropServices;

namespace Renlerix.Command
{
	/// <summary>
	/// A providerNamespaces which provide a command pattern system as a .Net application with subsystems.
	/// The Commands system seeks to provide both a command queue process for implementing a command pattern system
	/// as well as an explicit command .Net pattern object for use with the command queue.
	/// </summary>
	[ComVisible(false)]
	public class NamespaceDoc
	{
	}
}
