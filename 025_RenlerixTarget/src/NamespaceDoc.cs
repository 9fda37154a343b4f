namespace Renlerix.Target {
	/// <summary>
	/// Holds documentation for the Renlerix.Target namespace.
	/// </summary>
	public class NamespaceDoc {
		public NamespaceDoc() {
		}
	}
}
