/*
 * Persists one stream's configuration in the application settings file and its icons as files.
 * Values live in a key named "sc" plus the stream ID, beneath a parent key whose path is set
 * through UpdateChannel. LoadConfiguration and LoadTransitionConfiguration read them into the held
 * StreamConfiguration and a TransitionArguments. The Save methods write them back and flush with
 * SettingsFile.Update. Without a parent path StreamKey is null, so a path must be set before
 * loading or saving. Icons are small and large .ico files named by ID, kept in a Streams folder
 * under the configuration path, which the static constructor creates.
 */
using System;
using Renlerix.Configuration;
using Renlerix.Interfaces.Common;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Utility;
using Star.SettingsXpress;
using System.IO;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
    /// <summary>
    /// Summary description for StreamSettings.
    /// </summary>
    [Serializable]
    public class StreamSettings
    {
        #region Data Members
        /// <summary>
        /// The icon names are format patterns where {0} becomes the configuration ID, so ID "7"
        /// gives small7.ico and large7.ico in IconFilePath.
        /// </summary>
        private const string IconFolder = "Streams";
        private const string SmallName = "small{0}.ico";
        private const string LargeName = "large{0}.ico";

        /// <summary>
        /// Names of the values stored under the stream's settings key; renaming one leaves values
        /// already saved under the old name unread.
        /// </summary>
        private const string NameXml		                = "Name";
		private const string StreamIDXml	                = "ID";
        private const string ChannelIDXml                   = "ChannelID";
		private const string EnableProxyXml	                = "EnableProxy";
		private const string EnableRemotingXML              = "EnableRemoting";
		private const string EnableRemoteProxyXML           = "EnableRemoteProxy";
		private const string SmallThumbFileXML              = "SmallThumbFile";
        private const string LargeThumbFileXML              = "LargeThumbFile";
        private const string TransitionDurationXML          = "TransitionDuration";
        private const string TransitionModeXML              = "TransitionMode";
        private const string TransitionSoftnessXML          = "TransitionSoftness";
        private const string TransitionWipeFileXML          = "TransitionWipeFile";
        private const string TransitionWipeIndexXML         = "TransitionWipeIndex";
        private StreamConfiguration	mStreamConfiguration;
        /// <summary>
        /// Normalised path of the parent key, or null when none is set; StreamKey and ParentKey are
        /// built from it.
        /// </summary>
        private string	mPathToParentKey;
        private string  mChannelID;
        private ILogger mLogger;

        /// <summary>
        /// The last TransitionArguments loaded by LoadTransitionConfiguration or assigned through
        /// Info.
        /// </summary>
        private TransitionArguments info;
        #endregion Data Members

        #region Property accessors
        public string ChannelID
        {
            // this is NOT the stream ID, that is in StreamConfiguration
            // SHOULD BE PUBLIC.
            // Public since Engines need to determine which
            // stream the message should be sent to
            get { return mChannelID; }
        }
        public StreamConfiguration StreamConfiguration
        {
            get { return mStreamConfiguration;	}
        }
        protected string PathToParentKey
        {
            get { return mPathToParentKey; }
            set
            {
                // Null or empty clears the path, which makes ParentKey and StreamKey null.
                if (value == null || value.Length == 0)
                    mPathToParentKey = null;
                else  // remove unwanted start
                {
                    // When the text contains "Settings", everything up to and including the first
                    // '/' after position 0 is dropped, so "/Settings/Channels/A" becomes
                    // "Channels/A". If there is no such slash, IndexOf gives -1, the start is 0,
                    // and the value is kept whole.
                    if (value.IndexOf("Settings") > -1)
                        mPathToParentKey = value.Substring(value.IndexOf("/", 1) + 1);
                    else
                        mPathToParentKey = value;
                }
            }
        }
        protected SettingsKey ParentKey
        {
            get
            {
                // Each read calls CreateSubKey on the settings root again with the stored path.
                if (mPathToParentKey != null)
                    return SettingsFile.Settings.CreateSubKey(mPathToParentKey);
                else
                    return  null;
            }
        }
        protected SettingsKey StreamKey
        {
            get
            {
                // The stream key is "sc" followed by the configuration ID. GetIDFromKey reverses
                // this by dropping the first two characters, so ID "42" maps to "sc42" and back.
                if (mPathToParentKey != null)
                    return ParentKey.CreateSubKey("sc" + mStreamConfiguration.ID);
                else
                    return null;
            }
        }

        protected static string IconFilePath
        {
            get { return Path.Combine(AppUtility.DriveManager.ConfigPath, StreamSettings.IconFolder); }
        }
        protected string SmallIconPath
        {
            get 
            {
                string name;
                name = string.Format(SmallName, mStreamConfiguration.ID);
                return System.IO.Path.Combine(IconFilePath, name); 
            }
        }
        protected string LargeIconPath
        {
            get
            {
                string name;
                name = string.Format(LargeName, mStreamConfiguration.ID);
                return System.IO.Path.Combine(IconFilePath, name); 
            }
        }

        public TransitionArguments Info
        {
            get => info;
            set => info = value;
        }

        #endregion Property accessors
        #region Constructors

        public StreamSettings(string name)
            : this(StreamConfiguration.CreateDefaultConfiguration(name))
        {
        }

        public StreamSettings(StreamConfiguration configuration)
        {
            mStreamConfiguration = configuration;
            mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ElementEngineCommon", IconFolder);
        }

        static StreamSettings()
        {
            try
            {
                // Runs once, before the type is first used. A failure is only logged, so icon
                // writes in SaveConfiguration may later fail and be logged there.
                if (!Directory.Exists(IconFilePath))
                    Directory.CreateDirectory(IconFilePath);
            }
            catch (Exception e)
            {
                EmptyLoggerFactory.GetFromMORepo().CreateNewLogger().LogException(e);
            }
        }
        #endregion Constructors

        #region Public methods
        public void UpdateChannel(string channelID, string pathToParentKey)
        {
            // The new path is applied only to learn its normalised form; the old value is then
            // restored so RemoveFromConfiguration deletes the key at the old location. For
            // example, old "Channels/A" and new "/Settings/Channels/B" normalise differently, so
            // the old key is deleted. Passing "/Settings/Channels/A" again would match, and
            // nothing is deleted.
            string oldPath = mPathToParentKey;
            this.PathToParentKey = pathToParentKey;
            bool pathChanged = mPathToParentKey != oldPath;
            mPathToParentKey = oldPath;
            if (pathChanged)
                this.RemoveFromConfiguration();
            // Set after the removal because RemoveFromConfiguration clears both the channel ID and
            // the path.
            mChannelID = channelID;
            this.PathToParentKey = pathToParentKey;  // pathToParentKey can be null (but not channelID)
        }          

        public void LoadConfiguration()
        {
            mStreamConfiguration.SuspendUpdate();
            SettingsKey key;
            // With no parent path StreamKey is null, and the first GetSetting call throws; this
            // method does not catch that.
            key = this.StreamKey;
            // When no ID is stored, a new GUID string becomes the ID. The key was fetched under
            // the previous ID, so the remaining reads still come from that key, while the icon
            // paths below use the new ID.
            mStreamConfiguration.ID = key.GetSetting(StreamIDXml, Guid.NewGuid().ToString());
            mStreamConfiguration.Name = key.GetSetting(NameXml, mStreamConfiguration.Name);
            mStreamConfiguration.Type = mStreamConfiguration.Type;
		    mStreamConfiguration.ProxyEnabled = key.GetSetting(EnableProxyXml, mStreamConfiguration.ProxyEnabled);
		    mStreamConfiguration.RemoteAccessEnabled = key.GetSetting(EnableRemotingXML, mStreamConfiguration.RemoteAccessEnabled);
            mStreamConfiguration.RemoteProxyEnabled = key.GetSetting(EnableRemoteProxyXML, mStreamConfiguration.RemoteProxyEnabled);

            mStreamConfiguration.IconSmall = IconFactory.GetIconBytes(this.SmallIconPath);
            mStreamConfiguration.IconLarge = IconFactory.GetIconBytes(this.LargeIconPath);

            // A stored channel ID overrides the one given to UpdateChannel, which serves only as
            // the default.
            mChannelID = key.GetSetting(ChannelIDXml, mChannelID);
            mStreamConfiguration.ResumeUpdate();
        }

        public void SaveConfiguration()
        {
            // Declared outside the try so the finally block can close the last icon stream.
            FileStream iconStream = null;
            try
            {
                try
                {
                    SettingsKey key = this.StreamKey;
                    key.StoreSetting(StreamIDXml, mStreamConfiguration.ID);
                    key.StoreSetting(NameXml, mStreamConfiguration.Name);
                    key.StoreSetting(ChannelIDXml, mChannelID);
			        key.StoreSetting(EnableProxyXml, mStreamConfiguration.ProxyEnabled);
			        key.StoreSetting(EnableRemotingXML, mStreamConfiguration.RemoteAccessEnabled);
                    key.StoreSetting(EnableRemoteProxyXML, mStreamConfiguration.RemoteProxyEnabled);
                    // Settings are flushed before the icons are written, so an icon failure does
                    // not lose them.
                    SettingsFile.Update();

                    // Each icon has its own try, so a failure on the large icon is logged and the
                    // small icon is still attempted. A null icon deletes any file left from an
                    // earlier save.
                    if (mStreamConfiguration.IconLarge != null)
                    {
                        try
                        {
                            // The icon's byte length is passed as the file buffer size.
                            iconStream = System.IO.File.Create(this.LargeIconPath, mStreamConfiguration.IconLarge.Length);
                            using (iconStream)
                                mStreamConfiguration.GetLargeIcon().Save(iconStream);
                        }
                        catch (Exception e)
                        {
                            mLogger.LogException(e);
                        }
                    }
                    else if (System.IO.File.Exists(this.LargeIconPath))
                        System.IO.File.Delete(this.LargeIconPath);

                    if (mStreamConfiguration.IconSmall != null)
                    {
                        try
                        {
                            iconStream = System.IO.File.Create(this.SmallIconPath, mStreamConfiguration.IconSmall.Length);
                            using (iconStream)
                                this.mStreamConfiguration.GetSmallIcon().Save(iconStream);
                        }
                        catch (Exception e)
                        {
                            mLogger.LogException(e);
                        }
                    }
                    else if (System.IO.File.Exists(this.SmallIconPath))
                        System.IO.File.Delete(this.SmallIconPath);
                }
                catch (Exception e)
                {
                    mLogger.LogException(e);
                }
            }
            finally
            {
                if (iconStream != null)
                    iconStream.Close();
            }
        }

        public TransitionArguments LoadTransitionConfiguration()
        {
            // A new object is created and kept in info on each call. If reading fails partway, the
            // exception is logged and the partly filled object is still returned.
            info = new TransitionArguments();
            try
            {
                SettingsKey key = this.StreamKey;
                // Defaults when nothing is stored are duration 0, mode Cut, softness 0 and an
                // empty wipe filename.
                info.Duration = key.GetSetting(StreamSettings.TransitionDurationXML, 0);
                string tempMode = key.GetSetting(StreamSettings.TransitionModeXML, TransitionModes.Cut.ToString());
                if (tempMode != null)
                {
                    // The mode is matched by exact, case-sensitive name: "Fade" gives Fade, "Wipe"
                    // gives Wipe, and anything else, including "fade", falls back to Cut.
                    if (tempMode.Equals(TransitionModes.Fade.ToString()))
                        info.Mode = TransitionModes.Fade;
                    else if (tempMode.Equals(TransitionModes.Wipe.ToString()))
                        info.Mode = TransitionModes.Wipe;
                    else
                        info.Mode = TransitionModes.Cut;
                }
                info.Softness = key.GetSetting(StreamSettings.TransitionSoftnessXML, 0);
                info.WipeFilename = key.GetSetting(StreamSettings.TransitionWipeFileXML, String.Empty);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
            return info;
        }
        public void SaveTransitionConfiguration(TransitionArguments args)
        {
            try
            {
                SettingsFile.Create(AppUtility.DriveManager.ConfigFilePath);
                SettingsKey key = this.StreamKey;
                key.StoreSetting(TransitionDurationXML, args.Duration);
                key.StoreSetting(TransitionModeXML, args.Mode.ToString());
                key.StoreSetting(TransitionSoftnessXML, args.Softness);
                // An empty wipe filename is not stored, so a filename saved earlier stays in the
                // settings.
                if (args.WipeFilename.Length > 0)
                    key.StoreSetting(TransitionWipeFileXML, args.WipeFilename);
                SettingsFile.Update();
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        public void RemoveFromConfiguration()
        {
            try
            {
                // Deletes this stream's subkey from the parent only when a parent path is set.
                if (ParentKey != null && StreamKey != null)
                {
                    ParentKey.DeleteSubKey(StreamKey.Name);
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
            finally
            {
                // Runs even if deletion failed. The empty string makes the setter store null, so
                // StreamKey is null afterwards.
                mChannelID = "";
                this.PathToParentKey = "";
            }
        }


        public static string GetIDFromKey(SettingsKey key)
        {
            // Strips the two-character "sc" prefix that StreamKey puts before the ID.
            return key.Name.Substring(2);
        }


		#endregion Public methods

    }
}
