using System;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
    /// <summary>
	/// This is a convienence class that provides the necesary implementation of the IProxyControlFactory interface.
	/// This class is intended to be SIMPLE!
	/// </summary>
	/// <remarks>
	/// This class may be inherited from to provide specialized behavior
	/// </remarks>
    [Serializable]
    public class ProxyControlFactory : IProxyControlFactory
    {
        /// <summary>
        /// Stays null until a provider is set, and ProxyProvider returns null while it is.
        /// </summary>
        protected IProxyController mProxyController = null; 
        public IProxyProvider ProxyProvider
        {
            get 
            {
                if (mProxyController == null)
                {
                    return null;
                }
                else
                {
                    return mProxyController.ProxyProvider;
                }
            }
        }

        public ProxyControlFactory()
        {
        }

        public ProxyControlFactory(IProxyProvider provider)
        {
            SetProxyProvider(provider);
        }

        public virtual IProxyControl GetProxyControl()
        {
            // Every control made here shares the one controller. Before a provider is set, null is
            // passed in.
            return new ProxyControl(mProxyController);
        }

        public virtual void SetProxyProvider(IProxyProvider provider)
        {
            // Replaces the controller; controls made earlier keep the old one.
            mProxyController = new ProxyController(provider);
        }
    }
}
