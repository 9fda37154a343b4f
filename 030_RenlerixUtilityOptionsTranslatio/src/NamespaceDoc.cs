namespace Renlerix.Utility.Options.Translation
{
    /// <summary>
    /// This class is only there so that the auto doc tool
    /// can document this namespace.
    /// </summary>
    public class NamespaceDoc
    {
    }

}
