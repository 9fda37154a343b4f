namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Data bearing struct with a checked state
	/// </summary>
	public struct ElementData
	{
		public string Data;
		public bool Checked;
        public ElementData(string data, bool isChecked)
		{
			Data = data;
			Checked = isChecked;
		}
		/// <summary>
		/// The checked state is left out, so two entries with the same data and different check
		/// states display alike.
		/// </summary>
		public override string ToString()
		{
			return Data;
		}
	}
}
