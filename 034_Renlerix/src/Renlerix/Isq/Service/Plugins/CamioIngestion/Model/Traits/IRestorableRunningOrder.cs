namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits
{
    /// <summary>
    /// A running order that is held back until it may be released.
    /// </summary>
    public interface IRestorableRunningOrder
    {
        bool CanRestore();
    }
}
