using System;
using System.Runtime.Serialization;
using Renlerix.Utility.Options;

namespace Renlerix.Asset
{
	public interface IPlayableItem : IObjectDefiner, System.Runtime.Serialization.ISerializable, ICloneable
	{
		/// <summary>
		/// Compared with a service's accepted types through MediaTypeCollection.ValidType, where
		/// one matching ID is enough.
		/// </summary>
		MediaTypeCollection MediaTypes
		{
			get;
		}
		/// <summary>
		/// Used to show decoded after retrieved from the 
		/// remote server
		/// </summary>
		byte[] ThumbnailBytes
		{
			get;
		}

		Renlerix.Utility.Options.OptionCollection OptionCollection
		{
			get;
		}
	}
}
