/*
 * Serializable read-only contract for a media type's identifier, display name, file flag and
 * extensions.
 */
using System.Runtime.Serialization;
using System.Collections;

namespace Renlerix.Asset
{
	public interface IMediaType : ISerializable
	{
		string ID
		{
			get;
		}

		string DisplayName
		{
			get;
		}

		bool IsFile
		{
			get;
		}

		IList FileExtensions
		{
			get;
		}
	}
}
