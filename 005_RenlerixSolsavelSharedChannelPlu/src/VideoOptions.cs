using System;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// The options of a video element to record: its name and description. The video twin of
	/// AudioOptions.
	/// </summary>
	public class VideoOptions : BasicItemOptions
	{
		/// <summary>
		/// Each read builds a new element with a new Identifier.
		/// </summary>
		public override Element Item
		{
			get
			{
				VideoElement e = new VideoElement();
				e.Name = txtName.Text;
				e.Description = txtDescription.Text;
				e.Identifier = Guid.NewGuid().ToString();
				return e;
			}
			set
			{
				if (value is VideoElement)
				{
					txtName.Text = value.Name;
					txtDescription.Text = value.Description;
				}
			}
		}
	}
}
