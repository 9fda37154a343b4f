using System.Collections.Generic;

namespace Renlerix.InformationDataStructures
{
	/// <summary>
	/// Where an information message is recorded.
	/// </summary>
	public enum InformationDestination {AMPLogger, CentralDiagnosticDbase, CentralInformationLogger, SystemEnvironmentDbase}

	/// <summary>
	/// One message about a change to the clip database, with the places it is recorded.
	/// </summary>
	public interface IInfoPacket
	{
		string Module {get; set;}
		string Case {get; set;}
		string Message {get; set;}
		IList<InformationDestination> MessageDestinations {get; set;}
	}
}
