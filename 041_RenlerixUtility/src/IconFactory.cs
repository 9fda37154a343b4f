namespace Renlerix.Utility
{
	/// <summary>
	/// The icon catalogue under the name its callers use; the icons and helpers are those of
	/// Renlerix.NorreNor.IconFactory, inherited.
	/// </summary>
	public class IconFactory : Renlerix.NorreNor.IconFactory
	{
	}
}
