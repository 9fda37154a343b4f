namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits
{
    /// <summary>
    /// A running order that the processor queue holds, parsed or not.
    /// </summary>
    public interface IParseableRunningOrder
    {
        string Bmml { get; }

        T Accept<T>(IParseableRunningOrderVisitor<T> visitor);
    }
}
