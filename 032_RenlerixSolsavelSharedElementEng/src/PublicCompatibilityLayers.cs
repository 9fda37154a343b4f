/*
 * Declares the callback signature for handlers that receive a StreamConfiguration.
 */
namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{   
    /// <summary>
    /// The IStreamMonitor.StreamConfigurationUpdated event uses this delegate type.
    /// </summary>
    public delegate void StreamConfigurationDel(StreamConfiguration  config);
}
