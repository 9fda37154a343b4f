using System;
using System.Runtime.Serialization;
using Renlerix.Utility.Options;

namespace Renlerix.NorreNor
{
	/// <summary>
	/// Summary description for IThumbnailProvider.
	/// </summary>
	public interface IThumbnailProvider : IDefiner, ISerializable, ICloneable
	{
			/// <summary>
			/// Returns a string that indentifies the soure of the thumbnail
			/// </summary>
			string ThumbnailSourceType{get;}
			/// <summary>
			/// returns a byte stream representaion of a thumbnail image
			/// </summary>
			/// <param name="theOptions">a collection of optionas whcih thumbnail providers can extract information from</param>
			/// <returns>a byte array describing the thumbnale</returns>
			byte[] GetThumbnail(OptionCollection theOptions);
	}
}
