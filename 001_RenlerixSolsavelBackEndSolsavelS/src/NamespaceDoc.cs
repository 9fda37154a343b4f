/*
 * Declares an empty NamespaceDoc class in the SolsavelServer back-end namespace.
 */
namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
	public class NamespaceDoc
	{
	}
}
