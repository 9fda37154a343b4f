/*
 * Adds nothing to TargetDefiner beyond a fixed identifier string for the XClyps target; the
 * constructor passes its id, type, media types and transitions straight to the base.
 */
using System;
using System.Collections;

using Renlerix.Target;
using Renlerix.Lyric;
using Renlerix.Asset;
using Renlerix.Lyric.Playlist;

namespace iSQXClypsPlugin
{
    public class XClypsTargetDefiner : TargetDefiner
    {
        public const string XClypsTargetID = "129F54C2-9E77-4edc-AAD7-D7B77818D463";

        public XClypsTargetDefiner(String id,
            String targetTypeID, MediaTypeCollection supportedMediaTypes,
            Hashtable supportedTransitions)
            : base(id, targetTypeID, supportedMediaTypes, supportedTransitions)
        {
        }
    }
}
