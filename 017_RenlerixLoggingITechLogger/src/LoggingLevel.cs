namespace Renlerix.Logging.ITechLogger
{
	///<summary>
	/// Defines which level to log at
	///</summary>
	public enum LoggingLevel 
	{
		///<summary>
		///</summary>
		Info = (int)(0x01),
		///<summary>
		///</summary>
		Warning = (int)(0x01 | 0x02),
		///<summary>
		///</summary>
		Error = (int)(0x01 | 0x02 | 0x04),
		///<summary>
		///</summary>
		Alarm = (int)(0x01 | 0x02 | 0x04 | 0x08)
	};
}
