namespace Renlerix.Time
{
	/// <summary>
	/// The <see cref="Renlerix.Time"/> namespace holds a number of extra time functionalities.
	/// </summary>
	public class NamespaceDoc
	{
	}
}
