/*
 * Wraps an Altitude channel controller for the plug-in host and exposes it through the channel,
 * configurable-object and config-explorer interfaces. Both constructors call Initialize, which
 * stores the controller, builds an AltitudeConfigManager from the name, guid and controller, and
 * creates a logger. Loading config, the video standard, the transition flag and config-server
 * registration are passed on to that config manager. Saving reports false, and the click and
 * activation handlers do nothing. ShuttingDown stops the config manager and then the controller.
 */
using System;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Configuration;
using System.Windows.Forms;
using Renlerix.Solsavel.Shared.CommonDataTypes;
using Renlerix.Utility;
using Renlerix.Mdi.CoreApp.ManageWindows;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeChannelManager:IConfigExplorerClient, IConfigurableObject, IChannel
	{
		#region Member Variables

		public const string ListName = "EFXChannels";
		public const string ChannelName = "EFX ";
		
		// Altitude Channel Controller

		protected AltitudeChannelController mAltitudeController;

		// Altitude Config Manager
		
		protected AltitudeConfigManager mAltitudeConfig;

		// Instance Name 

		protected string mName;
		protected string mGuid;

		// Logging facility
		protected ILogger mLogger;

	    /// <summary>
	    /// Replaces the logger that Initialize creates.
	    /// </summary>
	    public ILogger Logger
	    {
	        get { return mLogger; }
            set { mLogger = value; }
	    }

	    #endregion

		/// <summary>
		/// Leaves mName and mGuid null, so MOName and MOID return null and the config manager is
		/// built with nulls.
		/// </summary>
		public AltitudeChannelManager(AltitudeChannelController altitudeController)
		{
			Initialize(altitudeController);
		}

		public AltitudeChannelManager(AltitudeChannelController altitudeController,string name,string guid)
		{
			// These must be set before Initialize, which hands them to the config manager when it
			// is created.
			mName = name;
			mGuid = guid;

			Initialize(altitudeController);
		}

		#region IChannel Implementation
		
		public void ShuttingDown()
		{
			mLogger.LogInfo("Shutting Down EFX Channel Stream");
            try
            {
                // The config manager stops before the controller. If it throws, the controller is
                // not shut down, and the exception is logged rather than rethrown.
                mAltitudeConfig.Shutdown();

                if (mAltitudeController != null)
                {
                    mAltitudeController.ShutDown();
                    // Clearing the reference makes ChannelController return null afterwards and
                    // lets a repeat call skip the controller.
                    mAltitudeController = null;
                }
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
		}

		public bool LoadConfig(string theConfigurationFilePath, string theID)
		{
			return mAltitudeConfig.LoadConfig(theConfigurationFilePath,theID);
		}

		public void BecomingActive()
		{
		}

		#endregion

		#region IConfigExplorerClient Implementation

		public bool SaveConfig(string theConfigurationFilePath, string theID)
		{
			// Reports that nothing was saved on every call.
			return false;
		}

		public void RightClicked(ConfigItemDef theInfo, Control theParentControl, System.Drawing.Point theClickPoint)
		{
		}

		public void Clicked(ConfigItemDef theInfo, Control theParentControl, System.Drawing.Point theClickPoint)
		{
		}

		public void BecomingInactive()
		{
		}

		#endregion

		#region Public Members

		public VideoStandard GetVideoStandard()
		{
			return mAltitudeConfig.GetVideoStandard();
		}

		public bool GetTransitionEnabled()
		{
			return mAltitudeConfig.GetTransitionEnabled();
		}

		#endregion

		#region IConfigurableObject Implementation

		public IChannelController ChannelController
		{
			get
			{
				return mAltitudeController;
			}
		}

		public IChannelDefiner ChannelDefiner
		{
			get
			{
				// All instances share the same singleton definer.
				return AltitudeChannelDefiner.Instance;
			}
		}

		public bool AddToConfigServer(IConfigExplorerServer theServer)
		{
			return mAltitudeConfig.Create(theServer);
		}

		public IConfigExplorerClient ChannelConfigClient
		{
			get
			{
				// The manager acts as its own config-explorer client.
				return this;
			}
		}

		public string MOID
		{
			get
			{
				return mGuid;
			}
		}

		public string MOName
		{
			get
			{
				return mName;
			}
		}

		#endregion

		#region Private Members

		protected void Initialize(AltitudeChannelController altitudeController)
		{
			mAltitudeController = altitudeController;

			// Initialize the Altitude Config Tree
			mAltitudeConfig = new AltitudeConfigManager(mName, mGuid, altitudeController);

            // The logger is created after the config manager, so it does not exist yet while
            // AltitudeConfigManager is being constructed.
            mLogger =Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("EFXPlugIn", "ChannelManager");
		}

		#endregion

	}
}
