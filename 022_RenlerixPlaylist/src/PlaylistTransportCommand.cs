using System;
using System.Runtime.Serialization;
using System.Collections;
using Renlerix.Command;
using Renlerix;

namespace Renlerix.Playlist
{
	/// <summary>
	/// Serializable version of IPlaylistCommand
	/// </summary>
	[Serializable]
	public class PlaylistTransportCommand : BaseCommand {

		#region CONST
		/// <summary>
		/// This is the existing command class
		/// </summary>
		public const string PlaylistTransportCommandID = "74B26DE2-AA09-4f5f-9AD6-EEFC9300A5CA";

		/// <summary>
		/// Used to take the playlist (Take runtime object, take next command).
		/// </summary>
		public const string TakeCommand = "FAABE7C7-2B02-46ce-9F10-DA69EB59EC41";

		/// <summary>
		/// Used to stop the playlist (Stop runtime object, take empty item command).
		/// </summary>
		public const string StopCommand = "E74858C6-BFE2-4bb9-8BA3-482BB1E39BD3";

		/// <summary>
		/// Used to execute the playlist runtime object (Take runtime object).
		/// </summary>
		public const string GoToCommand = "7B0CDCA4-55E5-477a-BFA0-45352432067A";

		public const string LoopEnabledCommand = "4C2A9D5D-2D92-4ad1-A480-15F9E9F59D4C";

		public const string OperationDirectionCommand = "0DE1B2ED-CD75-428e-82B5-5693B21E80C9";

		/// <summary>
		/// Used to activate the playlist in preview channel (Activate runtime object).
		/// </summary>
		public const string ActivateCommand = "3B6139E9-D8B5-4d55-9BAC-75B06F3A5A22";

		/// <summary>
		/// Set the specified item to the current playlist item
		/// </summary>
		public const string SetCurrentCommand = "8C9A1CD6-74BE-4a38-AA8E-09F0F076EE4B";

		/// <summary>
		/// Set the specified item to the next playlist item
		/// </summary>
		public const string SetNextCommand = "71F37F57-E14A-4e23-94D4-73C5C7E0C853";

		/// <summary>
		/// Unpauses a playlist. Optional List of Expected Stage memberids
		/// </summary>
		public const string UnpauseCommand = "7487D12F-983B-4608-8B35-D4EF60F75841";
		#endregion

		#region Static serialization names
		/// <summary>
		/// This string is the key stored in serialized data, so changing it stops earlier
		/// serialized commands from reading back.
		/// </summary>
		private const string PlaylistIdSerializationName = "54F73C53-D446-4cf8-9E56-D2CFEFDFBD2A";
		private const string CommandIDName = "commandid";
		#endregion
		

		#region Static Fields
		private static Hashtable mCommandNames;

		#endregion

		private string mCommandID;
		private string mPlaylistId;

		static PlaylistTransportCommand() {
			// Filled once before first use. Every command id must be added here to get a name.
			PlaylistTransportCommand.mCommandNames = new Hashtable();
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.TakeCommand] = "Take";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.StopCommand] = "Stop";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.GoToCommand] = "GoTo";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.LoopEnabledCommand] = "Loop";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.ActivateCommand] = "Activate";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.SetCurrentCommand] = "Current";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.SetNextCommand] = "Next";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.UnpauseCommand] = "Unpause";
			PlaylistTransportCommand.mCommandNames[PlaylistTransportCommand.OperationDirectionCommand] = "Direction";
		}


		#region Constructor/Destructor
		public PlaylistTransportCommand(string commandID, IClientCommandServiceFactory theFactory):base(PlaylistTransportCommand.PlaylistTransportCommandID, theFactory)
		{
			// Arguments are null here, so GoTo, OperationDirection and LoopEnabled ids throw from
			// this constructor.
			SetCommandID(commandID, null);
		}

		public PlaylistTransportCommand(string commandID): this(commandID, null) {}


		/// <summary>
		/// With no arguments the command defaults to Take.
		/// </summary>
		public PlaylistTransportCommand(): this(TakeCommand, null) {}

		#endregion

		#region Public properties

		/// <summary>
		/// The current item ID.
		/// </summary>
		public string CurrentItemID {
			get {
				// Reads the same string param as ExpectedTakeStage. It is null when the params are
				// not a string.
				string theID = this.CommandParams as string;
				return theID;
			}
		}

		/// <summary>
		/// Null unless the params hold an IPlaylistItem, as after SetNext or SetCurrent.
		/// </summary>
		public IPlaylistItem NextCurrentItem {
			get {
				IPlaylistItem theItem = this.CommandParams as IPlaylistItem;
				return theItem;
			}
		}

		/// <summary>
		/// Indicates whether or not the loop is enabled on the command
		/// </summary>
		public bool LoopEnabled {
			get {
				// Valid only after LoopEnabledCommand. Any other params, or null, throws on
				// unboxing.
				bool theParam = (bool)this.CommandParams;
				return theParam;
			}
		}

		/// <summary>
		/// Indicates which location in the playlist to go to.
		/// </summary>
		public Location GoToLocation {
			get {
				// Valid only after GoToCommand. Otherwise the unbox throws.
				Location theParam = (Location)this.CommandParams;
				return theParam;
			}
		}

		public bool OperationDirection {
			get {
				bool theDir = (bool)this.CommandParams;
				return theDir;
			}

		}

		public OperationDirection Direction {
			get {
				OperationDirection theDir = (OperationDirection)this.CommandParams;
				return theDir;
			}

		}


		/// <summary>
		/// The command ID. Indicates to both sides which command is executed.
		/// </summary>
		public string CommandID {
			get {
				return this.mCommandID;
			}
		}


		public string ExpectedTakeStage
		{
			get
			{
				string aStageMemberId = this.CommandParams as string;
				return aStageMemberId;
			}
		}


		public System.Collections.ArrayList UnpauseCount
		{
			get
			{
				// When no list was supplied, a new empty list is returned each time, so items
				// added to it are not kept.
				System.Collections.ArrayList aCollection = this.CommandParams as System.Collections.ArrayList;
				if (aCollection == null) aCollection = new System.Collections.ArrayList(2);

				return aCollection;
			}
		}


		public string PlaylistId {
			get {
				return this.mPlaylistId;
			}

			set
			{
				this.mPlaylistId = value;
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Sets the command ID and command Params. 
		/// </summary>
		public void SetCommandID(string id, object commandArgs)
		{
			// Each command fixes the type CommandParams must hold. Take uses "as", so a non-string
			// argument becomes null. Stop, SetNext and SetCurrent cast, so a wrong type throws but
			// null passes. GoTo, direction and loop unbox, so both null and a wrong type throw.
			if (id == TakeCommand) {
				this.mCommandID = id;
				this.CommandParams = commandArgs as string;
			}

			else if (id == StopCommand) {
				this.mCommandID = id;
				this.CommandParams = (string)commandArgs;
			}

			else if (id == GoToCommand) {
				this.mCommandID = id;
				this.CommandParams = (Location)commandArgs;
			}
			else if (id == OperationDirectionCommand) {
				this.mCommandID = id;
				this.CommandParams = (OperationDirection)commandArgs;
			}
			else if (id == LoopEnabledCommand) {
				this.mCommandID = id;
				this.CommandParams = (bool)commandArgs;
			}

			else if (id == ActivateCommand) {
				// Activate takes no argument and leaves the previous CommandParams as they were.
				this.mCommandID = id;
			}
			else if (id == SetNextCommand) {
				this.mCommandID = id;
				this.CommandParams = (IPlaylistItem)commandArgs;
			}
			else if (id == SetCurrentCommand) {
				this.mCommandID = id;
				this.CommandParams = (IPlaylistItem)commandArgs;
			}
			else if (id == UnpauseCommand) {
				this.mCommandID = id;
				this.CommandParams = commandArgs as ArrayList;
			}
			else {
				// An unknown id throws before any field changes, so the command keeps its prior id
				// and params.
				throw new Exception("Unknown command id");
			}
		}

		public static string GetCommandName(string theCommandID)
		{
			// The Hashtable indexer returns null for an unregistered id, so this and ToString can
			// return null.
			return (string)PlaylistTransportCommand.mCommandNames[theCommandID];
		}


		public override string ToString()
		{
			return GetCommandName(CommandID);
		}
		#endregion

		#region Serialization
		#region Constructor
		/// <summary>
		/// The serialization constructor
		/// </summary>
		protected PlaylistTransportCommand(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Keys must match those written in GetObjectData. CommandParams is not restored here.
			this.mCommandID = info.GetString(PlaylistTransportCommand.CommandIDName);
			this.PlaylistId = info.GetString(PlaylistIdSerializationName);
		}
		#endregion
		
		#region Public methods

		/// <summary>
		/// Serializes the object.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue(PlaylistTransportCommand.CommandIDName, this.mCommandID);
			info.AddValue(PlaylistTransportCommand.PlaylistIdSerializationName, this.PlaylistId);
		}
		#endregion
		#endregion
	}
}
