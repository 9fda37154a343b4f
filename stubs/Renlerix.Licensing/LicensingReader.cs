// Stand-in for the licence reader of the clip server (the product's licensing library and its
// licence server, which can't be had here). It always refuses: every licensed value reads 0, so
// the channel plug-ins create no licensed channels.
namespace Renlerix.Licensing
{
	public interface ILicensingReader
	{
		uint GetUnsignedInteger(uint key);
	}

	/// <summary>
	/// Kept in the ManagedObjectRepository list "LicensingReader" under the MOID the plug-ins ask for.
	/// </summary>
	public class LicensingReader : ILicensingReader, Renlerix.IManagedObject
	{
		public const string ListName = "LicensingReader";
		public const string ReaderID = "7F39D15A-DECC-4d49-9859-C270C0FC79C4";

		public uint GetUnsignedInteger(uint key)
		{
			return 0;
		}

		public void ShuttingDown() { }
		public object ManagedObject { get { return this; } }
		public string MOName { get { return ListName; } }
		public bool Create() { return true; }
		public string MOID { get { return ReaderID; } }
		public bool Local { get { return true; } }
	}
}
