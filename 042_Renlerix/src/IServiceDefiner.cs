namespace Renlerix
{
	/// <summary>
	/// Defines a service: its ID, a display Name, the ServiceName it is published under (the
	/// remoting URI) and the system it runs on.
	/// </summary>
	public interface IServiceDefiner : IDefiner
	{
		string ServiceName
		{
			get;
		}

		ISystemDefiner SystemDefiner
		{
			get;
		}
	}
}
