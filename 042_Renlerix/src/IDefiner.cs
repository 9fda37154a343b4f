using System;

namespace Renlerix
{
	/// <summary>
	/// Something that is known by a stable ID and carries a display name and description.
	/// </summary>
	public interface IDefiner : ICloneable
	{
		string ID
		{
			get;
		}

		string Name
		{
			get;
			set;
		}

		string Description
		{
			get;
			set;
		}
	}
}
