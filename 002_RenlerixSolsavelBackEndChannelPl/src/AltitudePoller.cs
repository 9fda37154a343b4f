/*
 * Polls an Altitude proxy for its thumbnail and publishes it to listeners through IProxyProvider.
 */
using Renlerix.Solsavel.Shared.ChannelPlugIn;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    public class AltitudePoller : ChannelPoller, IProxyProvider
    {
        public AltitudePoller(IChannelController c, IAltitudeProxy proxy)
            : base(c)
        {
            mProxy = proxy;
        }

        private byte[] mThumbnail;

        protected override void GetValues()
        {
            // The bytes are cached before the event is raised, so handlers reading ProxyThumbnail
            // see this poll's bytes.
            mThumbnail = mProxy.ProxyThumbnail;
            if (UpdateProxyEvent != null)
                UpdateProxyEvent();
        }
        #region IProxyProvider Members

        /// <summary>
        /// Returns null until the first poll has run.
        /// </summary>
        public byte[] ProxyThumbnail
        {
            get
            {
                return mThumbnail;
            }
        }

        public event UpdateProxy UpdateProxyEvent;


        #endregion

        private IAltitudeProxy mProxy;

    }
}
