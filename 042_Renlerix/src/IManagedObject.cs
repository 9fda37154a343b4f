namespace Renlerix
{
	/// <summary>
	/// An object that is kept in the ManagedObjectRepository under a list name and its MOID.
	/// </summary>
	public interface IManagedObject
	{
		void ShuttingDown();

		object ManagedObject
		{
			get;
		}

		string MOName
		{
			get;
		}

		bool Create();

		string MOID
		{
			get;
		}

		bool Local
		{
			get;
		}
	}
}
