namespace Renlerix.Solsavel.Shared.AppUtility
{
	/// <summary>
	/// Returns a bool for each requested TransportState.
	/// </summary>
	public delegate bool Transport(TransportState key);

	public enum TransportState
	{ Stop, Play, Pause, UnPause, Cue, StartFromCue, none, StandBy, CueEnd, 
	    RecordCue, Record,
	    // The names the stream views map stream states to (a parked stream out of standby holds mid-clip).
	    Ready = Play, None = none, NotReady = StandBy, Playing = Pause, Starting = Cue, Stopping = Stop, Finished = Stop}

	public delegate void UpdateButtonsDelegate(TransportState key);

}
