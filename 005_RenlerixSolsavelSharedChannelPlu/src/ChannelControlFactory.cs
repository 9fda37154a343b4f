/*
 * Creates RecordControl instances for a record controller. It refuses a controller that the
 * remoting services report as living outside the current AppDomain. The method is virtual, so
 * subclasses can return their own control.
 */
using System;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for ControlFactory.
	/// </summary>
	[Serializable()]
	public class ChannelControlFactory
	{
		public ChannelControlFactory()
		{
		}


		public virtual RecordControl CreateRecordControl(IRecordController controller, string theID, string theConfigurationFilePath)
		{
			// This check runs before construction, so no RecordControl is built for an
			// out-of-domain controller.
			if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(controller)) 
			{
              throw new Exception("Owner must not live outside AppDomain");
			}
			return new RecordControl(controller, theID, theConfigurationFilePath);
		}
	}
}
