/*
 * Abstract event argument carrying an asset's new status, fixed at construction and exposed
 * read-only.
 */
using Renlerix.Status;

namespace Renlerix.Asset
{
	/// <summary>
	/// Summary description for AssetStatusChangedEventArgs.
	/// </summary>
	public abstract class AssetStatusChangedEventArgs
	{
		#region Private Members
		private IStatus mNewStatus;
		#endregion

		#region Constructor
		/// <summary>
		/// Stores the reference as given; null is accepted.
		/// </summary>
		public AssetStatusChangedEventArgs(IStatus newStatus)
		{
			mNewStatus = newStatus;
		}
		#endregion

		#region Public Properties
		public IStatus NewStatus
		{
			get
			{
				return mNewStatus;
			}
		}

		#endregion
	}
}
