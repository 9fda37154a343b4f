/*
 * Builds the fixed asset statuses once, in the static constructor, before any static member is
 * first used. Each of the four BasicStatus instances uses the same type identifier and its own
 * identifier, name and description. A StatusCollection is created with the collection identifier
 * and given a name.
 */
using Renlerix.Status;

namespace Renlerix.Asset
{
	/// <summary>
	/// Summary description for AssetStatus.
	/// </summary>
	public class AssetStatus
	{
		#region Public Constants

		public const string AssetStatusID = "75E87BE3-7DFD-4ce6-85F2-127D90FD6730";
		/// <summary>
		/// Type identifier passed as the first argument to every status built below.
		/// </summary>
		public const string AssetStatusTypeID = "1CD3F3AA-87F0-4135-8C76-E19073856FD3";
		public const string AssetAvailableID = "AAA43C16-712C-4c96-9FF4-4ADE7A53E81B";
		public const string AssetUnknownID = "F1F1AEB8-3BAE-4901-BCCB-E2DAE97CE045";
		public const string AssetNotFoundID = "4691B531-F3DA-46df-BC2E-555AB5292409";
		public const string AssetNotAvailableID = "7FC05AEA-743F-424c-9B18-443B072FF592";

		#endregion
		
		#region Static Public Members

		/// <summary>
		/// Readonly fixes only the references; the constructor still sets Name and Description
		/// through IStatus after creating each object.
		/// </summary>
		static public readonly IStatus AvailableStatus;
		static public readonly IStatus UnknownStatus;
		static public readonly IStatus NotFoundStatus;
		static public readonly IStatus NotAvailableStatus;
		
		/// <summary>
		/// Only its identifier and name are set in this constructor.
		/// </summary>
		static public readonly StatusCollection AssetStatusCollection;
		#endregion
		
		#region Static Constructor

		static AssetStatus()
		{
			AvailableStatus = new BasicStatus(AssetStatusTypeID, AssetAvailableID);
			AvailableStatus.Name = "Available";
			AvailableStatus.Description = "Asset is available";

			UnknownStatus = new BasicStatus(AssetStatusTypeID, AssetUnknownID);
			UnknownStatus.Name = "Unknown";
			UnknownStatus.Description = "Asset is unknown to the system";

			NotFoundStatus = new BasicStatus(AssetStatusTypeID, AssetNotFoundID);
			NotFoundStatus.Name = "Not Found";
			NotFoundStatus.Description = "The asset cannot be found";

			NotAvailableStatus = new BasicStatus(AssetStatusTypeID, AssetNotAvailableID);
			NotAvailableStatus.Name = "Not Available";
			NotAvailableStatus.Description = "The asset is not available, it may be in use";

			AssetStatusCollection = new StatusCollection(AssetStatusID);
			AssetStatusCollection.Name = "Asset Status";
		}

		#endregion
	}
}
