/*
 * A parameterless callback, so it carries no detail about the change.
 */
namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	public delegate void NewGroupChangedDel();
}
