namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits
{
    /// <summary>
    /// Handles each kind of queued running order.
    /// </summary>
    public interface IParseableRunningOrderVisitor<T>
    {
        T VisitUnparsedRunningOrder(UnparsedRunningOrder runningOrder);

        T VisitRunningOrder(RunningOrder runningOrder);

        T VisitEmptyRunningOrder(EmptyRunningOrder runningOrder);
    }
}
