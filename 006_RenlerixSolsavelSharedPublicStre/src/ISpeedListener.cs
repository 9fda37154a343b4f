namespace Renlerix.Solsavel.Shared.PublicStreams
{
	/// <summary>
	/// Summary description for SpeedListener.
	/// </summary>
	public interface ISpeedListener
	{
      /// <summary>
      /// Called with the new speed as an integer.
      /// </summary>
      void UpdateSpeed(int speed);
    }
}
