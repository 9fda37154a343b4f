/*
 * Empty public class in this namespace, with no members or code.
 */
#region


#endregion

namespace Renlerix.NorreNor
{
	public class NamespaceDoc
	{
	}
}
