using System;
using System.ComponentModel.Design;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Edits a job's list of group IDs (strings) in a property grid.
	/// </summary>
	public class CustomCollectionEditor : CollectionEditor
	{
		public CustomCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(string);
		}
	}
}
