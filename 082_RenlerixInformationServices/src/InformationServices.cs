using System;
using System.Collections.Generic;
using Renlerix.InformationDataStructures;
using Renlerix.Utility.Logging;

namespace Renlerix.InformationServices
{
	[Serializable]
	public class InfoPacket : IInfoPacket
	{
		private string mKind;

		public InfoPacket(string kind)
		{
			mKind = kind;
		}

		public string Kind { get { return mKind; } }
		public string Module {get; set;}
		public string Case {get; set;}
		public string Message {get; set;}
		public IList<InformationDestination> MessageDestinations {get; set;}
	}

	/// <summary>
	/// Makes the packets that tell of deleted and saved groups.
	/// </summary>
	public class PacketFactory
	{
		private static readonly PacketFactory mInstance = new PacketFactory();

		public static PacketFactory Instance
		{
			get { return mInstance; }
		}

		public IInfoPacket CreateDeletionPacket()
		{
			return new InfoPacket("Deletion");
		}

		public IInfoPacket CreateSavingPacket()
		{
			return new InfoPacket("Saving");
		}
	}

	/// <summary>
	/// Records information packets: into the log for AMPLogger, and into the central information
	/// list (Messages) for CentralInformationLogger. The diagnostic and environment databases are
	/// not kept here.
	/// </summary>
	public class CentralInfoRecorder
	{
		private static readonly CentralInfoRecorder mInstance = new CentralInfoRecorder();
		private readonly List<string> mMessages = new List<string>();

		public static CentralInfoRecorder Instance
		{
			get { return mInstance; }
		}

		public IList<string> Messages
		{
			get { lock (mMessages) return mMessages.ToArray(); }
		}

		public void LogMessage(IInfoPacket packet)
		{
			string kind = packet is InfoPacket ? ((InfoPacket)packet).Kind + ": " : "";
			if (packet.MessageDestinations == null)
				return;
			if (packet.MessageDestinations.Contains(InformationDestination.AMPLogger))
				Logger.LogInfo(packet.Module, packet.Case, kind + packet.Message);
			if (packet.MessageDestinations.Contains(InformationDestination.CentralInformationLogger))
				lock (mMessages) mMessages.Add(kind + packet.Message);
		}
	}
}
