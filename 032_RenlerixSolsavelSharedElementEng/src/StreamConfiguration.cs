/*
 * Adds proxy and remote-access flags and large and small icon bytes to StreamInfo, and calls a
 * single ConfigurationChanged callback when one of them is set. Each setter goes through
 * UpdateConfiguration, which stays silent while updates are suspended; CopyValues suspends, copies
 * and resumes, so its own setters notify once at the end rather than per field. Null icons fall
 * back to shared defaults loaded once from the config folder, or from the built-in air channel
 * icons. The added fields are serialized by name alongside those of StreamInfo.
 */
namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	using System;
	using Renlerix.Solsavel.Shared.PublicStreams;
	using altapro.Control;
	using System.Drawing;
	using System.IO;

	using Renlerix.Utility;
	using Renlerix.Utility.Settings;
	using Renlerix.Solsavel.Shared.AppUtility;
	using System.Runtime.Serialization;

	/// <summary>
	/// Summary description for StreamConfiguration.
	/// </summary>
	[Serializable]
	public class StreamConfiguration : StreamInfo, ISerializable
	{
		#region Protected Data Members
		protected bool mProxyEnabled;
		protected bool mRemoteAccessEnabled;
		protected bool mRemoteProxyEnabled;
		protected byte[] mIconLarge;
		protected byte[] mIconSmall;
		/// <summary>
		/// While true, UpdateConfiguration does not call the callback.
		/// </summary>
		protected bool mSuspendUpdate;
		#endregion

		#region Events
		/// <summary>
		/// Exposed through the ConfigurationChanged property as a plain delegate, so assigning it
		/// replaces every subscriber, while += on the property combines delegates and writes the
		/// result back.
		/// </summary>
		private event EmptyDelegate mConfigurationChanged;
		#endregion
		#region Public Properties/Constructors
		public StreamConfiguration()
		{
			// Every new instance refers to the same static default arrays.
			mIconLarge = DefaultLargeIcon;
			mIconSmall = DefaultSmallIcon;
			Type = StreamType.File;
		}

		private const string DefaultSmallFilename = "streamSmall.ico";
		private const string DefaultLargeFilename = "streamLarge.ico";

		/// <summary>
		/// Each default first tries the icon file in the config folder and uses the built-in icon
		/// only when reading that file gives null.
		/// </summary>
		static StreamConfiguration()
		{
			DefaultLargeIcon = IconFactory.GetIconBytes(Path.Combine(DriveManager.ConfigPath, DefaultLargeFilename));
			if (DefaultLargeIcon == null)
			{
				DefaultLargeIcon = IconFactory.GetIconBytes(IconFactory.AirChannelLarge);
			}
			DefaultSmallIcon = IconFactory.GetIconBytes(Path.Combine(DriveManager.ConfigPath, DefaultSmallFilename));
			if (DefaultSmallIcon == null)
			{
				DefaultSmallIcon = IconFactory.GetIconBytes(IconFactory.AirChannel);
			}
		}
		
		public static StreamConfiguration CreateDefaultConfiguration(string name)
		{
			StreamConfiguration config = new StreamConfiguration();
			// A fresh GUID gives every call its own ID.
			config.ID = Guid.NewGuid().ToString();
			config.Name = name;
			return config;
		}

		public EmptyDelegate ConfigurationChanged
		{
			get
			{
				return mConfigurationChanged;
			}
			set
			{
				mConfigurationChanged = value;
			}
		}

		public virtual bool RemoteAccessEnabled
		{
			get
			{
				return mRemoteAccessEnabled;
			}
			set
			{
				mRemoteAccessEnabled = value;
				UpdateConfiguration();
			}
		}

		public virtual bool ProxyEnabled
		{
			get
			{
				return mProxyEnabled;
			}
			set
			{
				mProxyEnabled = value;
				UpdateConfiguration();
			}
		}
		public virtual bool RemoteProxyEnabled
		{
			get
			{
				return mRemoteProxyEnabled;
			}
			set
			{
				mRemoteProxyEnabled = value;
				UpdateConfiguration();
			}
		}

		public byte[] IconSmall
		{
			get
			{
				return mIconSmall;
			}
			set
			{
				// Passing null restores the shared default icon instead of storing null.
				if (value == null)
				{
					mIconSmall = DefaultSmallIcon;
				}
				else
				{
					mIconSmall = value;
				}
				UpdateConfiguration();
			}
		}

		public byte[] IconLarge
		{
			get
			{
				return mIconLarge;
			}
			set
			{
				if (value == null)
				{
					mIconLarge = DefaultLargeIcon;
				}
				else
				{
					mIconLarge = value;
				}
				UpdateConfiguration();
			}
		}

		public void SuspendUpdate()
		{
			mSuspendUpdate = true;
		}

		public void ResumeUpdate()
		{
			// Does nothing unless updates were suspended, so only a suspend followed by a resume
			// calls the callback.
			if (mSuspendUpdate == false)
			{
				return;
			}
			mSuspendUpdate = false;
			UpdateConfiguration();
		}

		public void UpdateConfiguration()
		{
			if (mSuspendUpdate == false)
			{
				// The property returns the private event's delegate, which is null when nothing is
				// attached.
				if (ConfigurationChanged != null)
				{
					ConfigurationChanged();
				}
			}
		}
		#endregion

		#region Public Methods
		public void LoadLargeIcon()
		{
		}

		public Icon GetLargeIcon()
		{
			return IconFactory.GetIconFromBytes(mIconLarge, 32);
		}

		public Icon GetSmallIcon()
		{
			return IconFactory.GetIconFromBytes(mIconSmall, 16);
		}
		#endregion

		/// <summary>
		/// A null source changes nothing. The flag setters are virtual, so a subclass such as
		/// RemoteStreamConfiguration gets its own override called here.
		/// </summary>
		public void CopyValues(Renlerix.Solsavel.Shared.ElementEngineCommon.StreamConfiguration config)
		{
			if (config == null)
			{
				return;
			}
			this.SuspendUpdate();
			base.CopyValues(config);
			this.IconSmall = config.IconSmall;
			this.IconLarge = config.IconLarge;
			this.ProxyEnabled = config.ProxyEnabled;
			this.RemoteAccessEnabled = config.RemoteAccessEnabled;
			this.RemoteProxyEnabled = config.RemoteProxyEnabled;
			this.ResumeUpdate();
		}

		#region Serialization Constructor
		protected StreamConfiguration(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
			// Goes through the setters so a null stored icon becomes the default; no callback is
			// attached yet, so no notification is raised.
			this.IconSmall = info.GetValue("mIconSmall", typeof(byte[])) as byte[];
			this.IconLarge = info.GetValue("mIconLarge", typeof(byte[])) as byte[];
			this.mProxyEnabled = info.GetBoolean("mProxyEnabled");
			this.mRemoteAccessEnabled = info.GetBoolean("mRemoteAccessEnabled");
			this.mRemoteProxyEnabled = info.GetBoolean("mRemoteProxyEnabled");
			this.ConfigurationChanged = null;
		}
		#endregion

		/// <summary>
		/// These key names must match the ones read in the serialization constructor, or data
		/// written earlier can no longer be read.
		/// </summary>
		public override void GetObjectData(
			SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("mIconSmall", mIconSmall);
			info.AddValue("mIconLarge", mIconLarge);
			info.AddValue("mProxyEnabled", this.mProxyEnabled);
			info.AddValue("mRemoteAccessEnabled", this.mRemoteAccessEnabled);
			info.AddValue("mRemoteProxyEnabled", this.mRemoteProxyEnabled);
		}
		private static byte[] DefaultSmallIcon;
		private static byte[] DefaultLargeIcon;
	}
}
