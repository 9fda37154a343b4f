namespace Renlerix.Communications
{
	/// <summary>
	/// Something that can be asked whether it is alive; a call that returns is the answer.
	/// </summary>
	public interface IPingable
	{
		void Ping();
	}
}
