namespace Renlerix.Solsavel.Shared.AppUtility
{
	/// <summary>
	/// Returns a bool for each requested TransportState.
	/// </summary>
	public delegate bool Transport(TransportState key);

	public enum TransportState
	{ Stop, Play, Pause, UnPause, Cue, StartFromCue, none, StandBy, CueEnd, 
	    RecordCue, Record}

	public delegate void UpdateButtonsDelegate(TransportState key);

}
