using System;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// The media format of an element, named by its GUID (MOID) and display name (MOName).
	/// </summary>
	[Serializable]
	public class MediaType
	{
		public static readonly MediaType NoType = new MediaType("", "None");
		public static readonly MediaType UncompressedHDVideo = new MediaType(Renlerix.Solsavel.Shared.ChannelPlugIn.IOTypes.VideoElement, "Uncompressed HD Video");
		public static readonly MediaType WaveAudio = new MediaType(Renlerix.Solsavel.Shared.ChannelPlugIn.IOTypes.AudioElement, "Wave Audio");

		private string mMOID;
		private string mMOName;

		public MediaType(string id, string name)
		{
			mMOID = id;
			mMOName = name;
		}

		public string MOID
		{
			get { return mMOID; }
		}

		public string MOName
		{
			get { return mMOName; }
		}

		/// <summary>
		/// A media type is valid when it has an ID.
		/// </summary>
		public bool IsValid()
		{
			return !string.IsNullOrEmpty(mMOID);
		}

		public override string ToString()
		{
			return mMOName;
		}
	}
}
