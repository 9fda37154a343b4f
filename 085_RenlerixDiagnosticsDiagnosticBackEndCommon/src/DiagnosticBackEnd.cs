using System;

namespace Renlerix.Diagnostics.DiagnosticBackEndCommon
{
	/// <summary>
	/// The server's diagnostics object, published as "DiagnosticBackEnd".
	/// </summary>
	public class DiagnosticBackEnd : MarshalByRefObject
	{
		private static readonly DiagnosticBackEnd mInstance = new DiagnosticBackEnd();

		public static DiagnosticBackEnd Instance
		{
			get { return mInstance; }
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
