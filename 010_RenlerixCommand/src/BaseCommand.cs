using System;
using System.Runtime.Serialization;
using Renlerix.Communications;
using Renlerix.Communications.Services;
using Renlerix.Utility.Heartbeat;

namespace Renlerix.Command
{
	/// <summary>
	/// This command class should be used by everyone that uses the Communications
	/// services and interfaces.
	/// </summary>
	[Serializable]
	public class BaseCommand : ICommand, ISerializable
	{
		/// <summary>
		/// These keys must match between GetObjectData and the deserialization constructor.
		/// Renaming one breaks reading data written under the old name.
		/// </summary>
		private const string CommandTypeIDString = "commandtypeid";
		private const string TimeCompletedString = "timecompleted";
		private const string IDString = "idstring";
		private const string TimeStartedString =  "timestarted";
		private const string CommandStatusString = "commandstatus";
		private const string HeartbeatSenderString = "heartbeat sender";
		private const string CommandClientString = "commandClient";
		private const string CommandParamsString = "commandParams";

		public BaseCommand(string commandType) : this(commandType, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the BaseCommand
		/// </summary>
		public BaseCommand(string commandType, IClientCommandServiceFactory theFactory)
		{
			mID = Guid.NewGuid().ToString();

			mCommandType = commandType;

			// The status is created with a reference back to this command.
			mCommandStatus = new CommandStatus(this);
			mCommandStatus.CommandState = CommandState.None;

			// All three times start equal, so TimeCompleted matches TimeSubmitted until the server
			// sets it.
			mTimeCreated = DateTime.Now;
			mTimeSubmitted = mTimeCreated;
			mTimeCompleted = mTimeCreated;

			CommandClient = theFactory;
		}

		protected object CommandParams
		{ get{ return mCommandParams; } set{ mCommandParams = value; } }

		public IClientCommandServiceFactory CommandClient
		{ get {return mClientFactory; } set { mClientFactory= value; } }

		/// <summary>
		/// Holds this command's ID's
		/// </summary>
		public string ID
		{
			get{return mID;}
		}

		/// <summary>
		/// Holds the IP and Port for the HeartbeatHostListener that initated this command
		/// </summary>
		public virtual IHeartbeatSenderInfo HeartbeatSenderInfo
		{
			get{return mHeartbeatSenderInfo;}
			set{mHeartbeatSenderInfo = value;}
		}

		public virtual CommandStatus CommandStatus
		{
			get{return mCommandStatus;}
			set { mCommandStatus = value; }
		}

		/// <summary>
		/// Holds the DateTime from when a client started the command
		/// </summary>
		public DateTime TimeSubmitted
		{
			get{return mTimeSubmitted;}
			set { mTimeSubmitted = value; }
		}

		/// <summary>
		/// Holds the DateTime of when the command finished on the server
		/// </summary>
		public DateTime TimeCompleted
		{
			get{return mTimeCompleted;}
			set { mTimeCompleted = value; }
		}

		/// <summary>
		/// Holds the Command Type ID for this particular command
		/// </summary>
		public string CommandTypeID
		{
			get{	return mCommandType; }
		}

		/// <summary>
		/// Derived serializable commands must chain to this constructor and call the base
		/// GetObjectData, or these fields are lost in transit.
		/// </summary>
		protected BaseCommand(SerializationInfo info, StreamingContext context)
		{
			// The ID is restored rather than regenerated, so both processes refer to the same
			// command.
			mID = info.GetString(IDString);
			mCommandType = info.GetString(CommandTypeIDString);
			TimeCompleted = info.GetDateTime(TimeCompletedString);
			TimeSubmitted = info.GetDateTime(TimeStartedString);
			this.CommandStatus = info.GetValue(CommandStatusString, typeof(CommandStatus)) as CommandStatus;
            try
            {
                // GetObjectData leaves this key out when the factory is null, and GetValue throws
                // on a missing key, so the catch restores null.
                this.CommandClient = info.GetValue(CommandClientString, typeof(IClientCommandServiceFactory)) as IClientCommandServiceFactory;
            }
            catch (Exception)
            {
                this.CommandClient = null;
            }
            try
			{
				// The heartbeat key is likewise only written when non-null; a missing key ends up
				// as null.
				this.HeartbeatSenderInfo = info.GetValue(HeartbeatSenderString, typeof(IHeartbeatSenderInfo)) as IHeartbeatSenderInfo;
			}
			catch(Exception)
			{
				this.HeartbeatSenderInfo = null;
			}

			// No try is needed here because GetObjectData always writes this key, even when the
			// value is null.
			CommandParams =info.GetValue(CommandParamsString, typeof(object));
		}

		/// <summary>
		/// Sets the properties for all members of this class
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(CommandTypeIDString, CommandTypeID);
			info.AddValue(TimeCompletedString, TimeCompleted);
			info.AddValue(IDString, ID);
			info.AddValue(TimeStartedString, TimeSubmitted);
			info.AddValue(CommandStatusString, this.CommandStatus);
			if (HeartbeatSenderInfo != null)
				info.AddValue (HeartbeatSenderString, HeartbeatSenderInfo);
			if (CommandClient!=null)
				info.AddValue (CommandClientString, CommandClient);
			info.AddValue(CommandParamsString, CommandParams);
		}

		private string mID;
		private string mCommandType;
		private object mCommandParams;

		/// <summary>
		/// Holds the date time for when this command was created
		/// </summary>
		private readonly DateTime mTimeCreated;

		/// <summary>
		/// Holds the time the command was sent on the client side
		/// </summary>
		private DateTime mTimeSubmitted;

		/// <summary>
		/// Holds the DateTime for when the server completed this command
		/// </summary>
		private DateTime mTimeCompleted;
		private CommandStatus mCommandStatus;
		private IHeartbeatSenderInfo mHeartbeatSenderInfo;
		private IClientCommandServiceFactory mClientFactory;
	}
}
