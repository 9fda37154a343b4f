namespace Renlerix.Status
{
	/// <summary>
	/// One status value; statuses of the same type replace each other in a StatusCollection.
	/// </summary>
	public interface IStatus : IDefiner
	{
		string StatusTypeID
		{
			get;
		}
	}
}
