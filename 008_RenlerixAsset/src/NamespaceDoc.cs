/*
 * Declares an empty public class with a parameterless constructor.
 */
namespace Renlerix.Asset
{
	public class NamespaceDoc
	{
		public NamespaceDoc()
		{
		}
	}
}
