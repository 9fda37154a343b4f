namespace Renlerix.Utility.Options
{
    /// <summary>
    /// A definer that belongs to a service.
    /// </summary>
    public interface IObjectDefiner : IDefiner
    {
        IServiceDefiner ServiceDefiner
        {
            get;
        }
    }
}
