using System;
using System.Runtime.Serialization;
using Renlerix.Communications.Services;

namespace Renlerix.Lyric {
	[Serializable, System.Runtime.InteropServices.Guid("05A569E8-49F4-48f4-9C96-581E8BB66F2F")]
		[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
		public class LyricChannelDefiner : Definer {
		/// <summary>
		/// The definer ID is the board number as text, so two definers for the same board share an
		/// ID and a status cache slot.
		/// </summary>
		public LyricChannelDefiner(int boardNumber, string channelName, bool isHD, string boardName) :
			base(GetIDForBoard(boardNumber)) {
			mBoardNumber = boardNumber;
			Name = channelName;
			mSupportsHideFirstFrame = false;
			mIsHD = isHD;
			mBoardName = boardName;
		}

		#region board properties

		/// <summary>
		/// Some Lyric machines support hiding the first frame of the message this machine is preloaded with.
		/// It's up to the UI to present the real world meaning to the Mediator, which doesn't distinguish
		/// between different machines. Note that support for this type of SR (dark wallpaper) does not currently
		/// exist in Lyric APIs.
		/// </summary>
		public bool SupportsHideFirstFrame {
			get {
				return mSupportsHideFirstFrame;
			}
			set {
				mSupportsHideFirstFrame = value;
			}
		}

		/// <summary>
		/// The board number associated with this definer.
		/// </summary>
		public int BoardNumber {
			get {
				return mBoardNumber;
			}
		}

		/// <returns>The definer ID for the given board number.</returns>
		public static string GetIDForBoard(int theBoardNumber) {
			return theBoardNumber.ToString();
		}
		#endregion board properties

		#region copy

		protected override IDefiner CreateCopy(IDefiner theCopy) {
			// If the base copy is not a LyricChannelDefiner, theCopy is returned with the
			// hide-first-frame flag left unset.
			LyricChannelDefiner ret = base.CreateCopy(theCopy) as LyricChannelDefiner;
			if (ret == null) {
				return theCopy;
			}
			ret.SupportsHideFirstFrame = this.SupportsHideFirstFrame;
			return ret;

		}
		/// <summary>
		/// The hide-first-frame flag is not passed here; CreateCopy sets it afterwards.
		/// </summary>
		protected override IDefiner CreateNew() {
			return new LyricChannelDefiner(mBoardNumber, this.Name, IsHD, BoardName);
		}

		#endregion copy

		#region serialize

		/// <summary>
		/// The key names must match those written in GetObjectData; renaming one breaks reading
		/// back data that was already serialized.
		/// </summary>
		protected LyricChannelDefiner(SerializationInfo info, StreamingContext context) : base(info, context) {
			mBoardNumber = info.GetInt32(BoardNumberName);
			mSupportsHideFirstFrame = info.GetBoolean(SupportsHide);
			mIsHD = info.GetBoolean(IsHDName);
			mBoardName = info.GetString(BoardNameString);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData (info, context);
			info.AddValue(BoardNumberName, BoardNumber);
			info.AddValue(SupportsHide, SupportsHideFirstFrame);
			info.AddValue(BoardNameString, BoardName);
			info.AddValue(IsHDName, IsHD);
		}

		private int mBoardNumber;
		private const string BoardNumberName = "boardnum";
		private bool mSupportsHideFirstFrame;
		private const string SupportsHide = "support";
		private string mBoardName;
		private const string BoardNameString = "boardname";
		private bool mIsHD;
		private const string IsHDName = "ishd";

		#endregion serialize

		#region constant board properties

		/// <summary>
		/// Whether the board is high definition.
		/// </summary>
		public bool IsHD {
			get {
				return mIsHD;
			}
		}

		/// <summary>
		/// Name of the board is fixed with the driver and used to follow upstream logic.
		/// </summary>
		public string BoardName {
			get {
				return mBoardName;
			}
		}
		#endregion constant board properties
	}

}
