namespace Renlerix.Logging.ITechLogger
{
	/// <summary>
	/// Summary description for NamespaceDoc.
	/// </summary>
	public class NamespaceDoc
	{
		public NamespaceDoc()
		{
		}
	}
}
