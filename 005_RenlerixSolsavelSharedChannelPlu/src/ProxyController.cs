using System;
using System.Runtime.Remoting;
using System.Collections;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Polls Proxy Provider for thumbnails and sets the thumbnails on the proxy controls
	/// </summary>
	public class ProxyController : IProxyController
	{
		private IProxyProvider mProvider;
		/// <summary>
		/// Provider of the proxy thumbnails
		/// </summary>
		public IProxyProvider ProxyProvider
		{
			get 
			{
				return mProvider;
			}
			set 
			{
				// The handler on the old provider is removed before replacing it, so the same
				// controller is not notified twice.
				if(mProvider!= null)
				{
					mProvider.UpdateProxyEvent -= new UpdateProxy(mProvider_UpdateProxyEvent);
				}
				mProvider = value;
				if(mProvider!=null)
				{
					mProvider.UpdateProxyEvent += new UpdateProxy(mProvider_UpdateProxyEvent);
				}
			}
		}
		/// <summary>
		/// List of registered proxy controls
		/// </summary>
		protected ArrayList mProxyControls = new ArrayList();

		/// <summary>
		/// Creates a proxy controller for the given provider
		/// </summary>
		/// <param name="p">The provider to poll for thumbs</param>
		/// <remarks>
		/// Provider must be in this AppDomain
		/// </remarks>
		public ProxyController(IProxyProvider p)
		{
			// A provider in another AppDomain is refused, so thumbnail events are always raised
			// inside this process.
			if(RemotingServices.IsObjectOutOfAppDomain(p))
			{
				throw new Exception("Proxy poller must be in this AppDomain");
			}
			ProxyProvider = p;
		}

		/// <summary>
		/// Add a proxy control to poll
		/// </summary>
		/// <param name="control">Proxy control to poll</param>
		public void AddProxyControl(IProxyControl control)
		{
			// The list is locked on this instance, the same lock SetThumbs holds while it loops
			// over the list.
			lock(this)
			{
				mProxyControls.Add(control);
			}
		}
		/// <summary>
		/// Remove proxy control from the list of polled controls
		/// </summary>
		/// <param name="control">proxy to remove</param>
		public void RemoveProxyControl(IProxyControl control)
		{
			lock(this)
			{
				mProxyControls.Remove(control);
			}
		}

		/// <summary>
		/// Polls the proxy provider to update the proxy thumbnails
		/// </summary>
		protected virtual void SetThumbs()
		{
			// Holding the lock while updating the controls keeps Add and Remove from changing the
			// list during the loop.
			lock(this)
			{
				byte[] image;
				
				// The thumbnail property is read twice, so a provider that changes it between
				// reads may hand over a different image than the one checked.
				if(mProvider.ProxyThumbnail ==null)
				{
					// We have a provider but the provider isn't returning thumbnails
					// This will show proxy controls as being lost
					image = null;
				}
				else
				{
					image = mProvider.ProxyThumbnail;
				}
				
				foreach(IProxyControl proxyControl in mProxyControls)
				{
					// Every registered control gets the same array, or null when the provider has
					// no thumbnail.
					proxyControl.UpdateThumbnail(image);
				}
			}
		}

		private void mProvider_UpdateProxyEvent()
		{
			this.SetThumbs();
		}
	}
}
