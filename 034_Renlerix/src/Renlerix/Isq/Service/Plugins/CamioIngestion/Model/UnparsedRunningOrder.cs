using Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Model
{
    /// <summary>
    /// Raw BMML as it came from the socket or a dropped file.
    /// </summary>
    public class UnparsedRunningOrder : IParseableRunningOrder
    {
        public UnparsedRunningOrder(string bmml)
        {
            Bmml = bmml;
        }

        public string Bmml { get; private set; }

        public T Accept<T>(IParseableRunningOrderVisitor<T> visitor)
        {
            return visitor.VisitUnparsedRunningOrder(this);
        }
    }
}
