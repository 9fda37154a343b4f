namespace Renlerix.Isq.Utilities.Processing
{
    /// <summary>
    /// An item of a CommandQueue; derived classes carry what their queue's ProcessCommand needs.
    /// </summary>
    public class Command
    {
    }
}
