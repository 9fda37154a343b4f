using System.Collections;
using Renlerix.Utility;
using Renlerix.Utility.Logging;
using Renlerix.Solsavel.Shared.AppUtility;
namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
    /// <summary>
    /// Aggregation and management of all streams (local and remote)that are relevant to this App
    /// </summary>
    public interface IStreamManager
    {
        /// <summary>
        /// Gets a collection of all streams managed
        /// </summary>
        ArrayList Streams { get;}
        /// <summary>
        /// Gets the default stream
        /// </summary>
        IStream DefaultStream {get;}
        /// <summary>
        /// Gets the default frame rate
        /// </summary>
        Renlerix.Utility.TimeCode.FrameRates DefaultFrameRate { get;}
        /// <summary>
        /// Gets a stream by ID
        /// </summary>
        /// <param name="id">UniqueID</param>
        /// <returns></returns>
        IStream GetStream(string id);
    }

}
