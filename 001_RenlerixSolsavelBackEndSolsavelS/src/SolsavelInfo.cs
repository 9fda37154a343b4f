using System;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
	/// <summary>
	/// The system info service object, published as "SolsavelInfo".
	/// </summary>
	public class SolsavelInfo : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
