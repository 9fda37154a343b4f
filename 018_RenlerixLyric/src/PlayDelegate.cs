namespace Renlerix.Lyric {
	/// <summary>
	/// Given to the mediator to execute.
	/// </summary>
	/// 
	public delegate void PlayDelegate(PlayArgs theArgs);
}
