/*
 * Builds the remoting factory that clients use to reach the lyric target registry service. A
 * static constructor runs once per process and reads the registry port and IP from app settings,
 * then wraps that IP in a system definer and a service definer with a fixed ID and name. Each
 * factory instance passes that definer and the resolved port to RemotingServiceFactory.
 * GetLyricRegistry then casts the fetched service to ILyricTargetRegistry.
 */
using System;
using System.Runtime.InteropServices;
using Renlerix.Communications;
using Renlerix.Communications.Remoting;

namespace Renlerix.Lyric {
	[ComVisible(false)]
	public class NamespaceDoc { }

	/// <summary>
	/// Summary description for LyricTargetRegistryFactory.
	/// </summary>
	[ComVisible(false)]
	public class LyricTargetRegistryFactory : RemotingServiceFactory {

        #region members

		private const string LyricRegistryPortAppString = "TargetRegistryPort";
		private const string LyricRegistryIPAppString = "TargetRegistryIP";
		public const string LyricRegistryServiceName = "LyricRegistry";
		public const string LyricRegistryServiceID = "159F48F7-78F6-4f5d-B518-525DDAA53618";
		private static IServiceDefiner mLyricRegistryServiceDefiner = null;
		private static int mLyricRegistryPort = -1;
		private static string mLyricRegistryIP = "127.0.0.1";

		#endregion members

		#region static

		/// <summary>
		/// The prototype system definer is set before any definer is built. If anything in the try
		/// block throws, such as Convert.ToInt32 on a non-numeric port, the remaining steps are
		/// skipped and the service definer stays null.
		/// </summary>
		static LyricTargetRegistryFactory() {
			if (SystemInfo.SystemDefiner == null) {
				SystemDefiner.SetAsPrototype();
			}
			// Get the port to communicate on.
			try {
				string port = System.Configuration.ConfigurationSettings.AppSettings[LyricRegistryPortAppString];
				if (port != null) {
					mLyricRegistryPort = Convert.ToInt32(port);
				}
				string ip = System.Configuration.ConfigurationSettings.AppSettings[LyricRegistryIPAppString];
				if (ip != null) {
					mLyricRegistryIP = ip;
				}
				ISystemDefiner system = new SystemDefiner(new Connection(mLyricRegistryIP, AddressType.IP));
				mLyricRegistryServiceDefiner = new BaseServiceDefiner(LyricRegistryServiceID, LyricRegistryServiceName, system);
			}
			catch (Exception) {
				// No shutdown - the default values will be used.
			}
		}

		public static IServiceDefiner LyricRegistryServiceDefiner {
			get {
				return mLyricRegistryServiceDefiner;
			}
		}

		public static int LyricRegistryPort {
			set {
				mLyricRegistryPort = value;
			}
			get {
				// A value of -1 means no port was set, so any value from 0 up is used as is. For
				// example, a setting of "9000" gives 9000, while an absent setting falls back to
				// the remoting default TCP port.
				if (mLyricRegistryPort > -1) {
					return mLyricRegistryPort;
				}
				else {
					// Return the default for remoting.
					return RemotingHelper.GetRemotingTcpPort();
				}
			}
		}

		#endregion static

		#region construction

		/// <summary>
		/// The static constructor has run before this base call reads the static properties, so
		/// configured values are used.
		/// </summary>
		public LyricTargetRegistryFactory() : base(typeof(ILyricTargetRegistry), LyricRegistryServiceDefiner, LyricRegistryPort) { }

		#endregion construction

		#region get service

		public ILyricTargetRegistry GetLyricRegistry() {
			// Returns null if the registry is not running.
			return GetService() as ILyricTargetRegistry;
		}

		#endregion get service
	}
}
