/*
 * Pushes the provider's thumbnail bytes to each held proxy control while locked on this
 * controller; a null thumbnail means nothing is updated.
 */
using System.Windows.Forms;

using Renlerix.Solsavel.Shared.ChannelPlugIn;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeProxyController : ProxyController
	{
		public AltitudeProxyController(IProxyProvider provider)
			 : base(provider)
		{}

		protected override void SetThumbs()
		{
			byte[] thumbnail;
			lock(this)
			{
				thumbnail = this.ProxyProvider.ProxyThumbnail;
				if(thumbnail == null)
					return;

				// The typed foreach casts each element, so every entry must be an
				// AltitudeProxyControl.
				foreach (AltitudeProxyControl control in mProxyControls)
					control.UpdateThumbnail(thumbnail);
			}
		}
	}
}
