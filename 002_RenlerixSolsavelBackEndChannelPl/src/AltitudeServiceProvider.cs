/*
 * Exposes the Altitude board channels to the host as a channel service provider and connects this
 * plug-in's job processors to the job framework. RegisterMORepository must run first. It gives the
 * repository to AltitudeChannelDefiner, captures the processor singletons, hands them a shared
 * job-list agent and remoting client, and registers progress and job factories. CreateChannels
 * then uses that repository's licensing reader to cap how many boards get a channel manager. The
 * managers are kept in a Hashtable keyed by MOID, which Channels, FindChannel, ShuttingDown and
 * AddToConfigServer all read. At exit, CanShutDown asks the user whether to quit if ingest is
 * busy, and PrepareToShutDown stops each processor.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using Star.SettingsXpress;

using Renlerix.Utility;
using Renlerix.Configuration;
using Renlerix.Utility.GeometryTools;
using Renlerix.Utility.Imaging.IS3;
using QTOControlLib;
using Leitch;

using Renlerix.Solsavel.Shared;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Jobframework;
using Renlerix.Licensing;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeServiceProvider : IChannelServiceProvider, IManagedObject, IConfigurableObject, IShutDownManagement
	{
		#region Public Members

		/// <summary>
		/// Serves as ServiceProviderID and MOID, and is the prefix of every channel's second name
		/// built in CreateChannels.
		/// </summary>
		public const string ID = "7384100E-771D-439c-9697-7CAE1D3ABAAE";
		#endregion


		#region Protected Members

		protected const string ChannelIDXml = "ID";
		protected const string ChannelNameXml = "Channel";

		/// <summary>
		/// Setting name under System/Channels. When it is true, CreateChannels builds a single
		/// HD-transition channel instead of one per board.
		/// </summary>
		protected const string HDTransitionEnabledSystem = "HDTransitionEnabledSystem";

		// Job Processors
		protected AltitudeIngestJobProcessor mAltitudeIngestJobProcessor;
		protected AltitudeMovieJobProcessor	mAltitudeMovieJobProcessor;
		protected ImageExportJobProcessor	mImageExportJobProcessor;
		protected MovieExportJobProcessor	mMovieExportJobProcessor;
		protected VideoProxyJobProcessor	mVideoProxyJobProcessor;
		protected GroupProxyJobProcessor	mGroupProxyJobProcessor;

		/// <summary>
		/// Maps each channel manager's MOID to its AltitudeChannelManager; it is filled only by
		/// CreateChannels.
		/// </summary>
		protected Hashtable					mAltitudeChannelManagers;

		#endregion

		#region Private Members
		private Renlerix.Utility.ILogger				mLogger;
		/// <summary>
		/// Holds a channel only for the board-count query in CreateChannels and is cleared right
		/// after.
		/// </summary>
		private ALTITUDECHANNELLib.AltitudeChannel	mCreationChannel;
		#endregion
		

		#region Protected Properties

		/// <summary>
		/// Calls CreateSubKey for System and then Channels on every access; the key is not cached.
		/// </summary>
		protected SettingsKey GlobalChannelKey { get { return Star.SettingsXpress.SettingsFile.Settings.CreateSubKey("System").CreateSubKey("Channels"); } }
		#endregion

		//========================================= Start of code section

		public AltitudeServiceProvider() 
		{
			mAltitudeChannelManagers = new Hashtable();
			mLogger = Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("AlitutudePlugIn", "ServiceProvider" );
		}


		#region IChannelServiceProvider Members

		public IChannelDefiner ChannelDefiner { get { return AltitudeChannelDefiner.Instance; } }

		public IChannel[] Channels 
		{ 
			get 
			{
				// Returns a new array snapshot whose order follows Hashtable enumeration, not
				// channel number.
				AltitudeChannelManager[] channels = new AltitudeChannelManager[mAltitudeChannelManagers.Count];
				mAltitudeChannelManagers.Values.CopyTo(channels, 0);
				return channels;
			}
		}

		public string ServiceProviderID { get { return ID; } }
		
		public IChannel FindChannel(XmlNode node) 
		{
			try
			{						
				// A null node or a missing ID attribute throws here. The catch logs it and returns
				// null, the same result as an unknown ID.
				string channelID = node.Attributes[ChannelIDXml].Value;
				if (mAltitudeChannelManagers.ContainsKey(channelID))
				{
					return (IChannel)mAltitudeChannelManagers[channelID];
				}
				else
				{
					return null;
				}
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				return null;
			}
		}

		public XmlNode SaveChannel(string channelID)
		{
			try
			{		
				XmlDocument doc = new XmlDocument();
				// The element belongs to a fresh XmlDocument and is not appended to it. A caller
				// placing it in another document must import it first.
				XmlElement node = doc.CreateElement(ChannelNameXml);
				node.SetAttribute(ChannelIDXml, channelID);

				return node;
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				return null;
			}
		}

		public void RegisterMORepository( ManagedObjectRepository mo ) {
			try{
				// Set first, because CreateChannels later fetches the licensing reader through
				// this repository.
				AltitudeChannelDefiner.Instance.MORepository = mo;
			
				// Capture the ingest job processor.
				mAltitudeIngestJobProcessor = AltitudeIngestJobProcessor.Instance as AltitudeIngestJobProcessor;
				mAltitudeMovieJobProcessor = AltitudeMovieJobProcessor.Instance as AltitudeMovieJobProcessor;
				mImageExportJobProcessor = ImageExportJobProcessor.Instance as ImageExportJobProcessor;
				mMovieExportJobProcessor = MovieExportJobProcessor.Instance as MovieExportJobProcessor;
				mVideoProxyJobProcessor = VideoProxyJobProcessor.Instance as VideoProxyJobProcessor;
				mGroupProxyJobProcessor = GroupProxyJobProcessor.Instance as GroupProxyJobProcessor;
			
				// The agent and repository client are handed out only when the job list exists.
				// Without it, the processors get neither and ingest is not started.
				JobList jobList = (JobList) mo.GetManagedObjectByID(JobList.ListName, JobList.ID );
				if( jobList != null ) {
					JobListAgent agent = new JobListAgent( jobList );
					mAltitudeIngestJobProcessor.Agent = agent;
					mAltitudeMovieJobProcessor.Agent = agent;
					mImageExportJobProcessor.Agent = agent;
					mMovieExportJobProcessor.Agent = agent;
					mVideoProxyJobProcessor.Agent = agent;
					mGroupProxyJobProcessor.Agent = agent;

					// One remoting client to the local repository on the default TCP port is
					// shared by all six processors.
					String tcpUrl = RemotingUrlBuilder.TCPUrl( "127.0.0.1", RemotingConsts.DefaultTCPPort );

					RemotingRepositoryObjectFactory rvf = new RemotingRepositoryObjectFactory( tcpUrl );
					RepositoryClient MOClient = new RepositoryClient( rvf, true );
				
					mAltitudeIngestJobProcessor.RepoClient = MOClient;
					mAltitudeMovieJobProcessor.RepoClient = MOClient;
					mImageExportJobProcessor.RepoClient = MOClient;
					mMovieExportJobProcessor.RepoClient = MOClient;
					mVideoProxyJobProcessor.RepoClient = MOClient;
					mGroupProxyJobProcessor.RepoClient = MOClient;

					// Only the ingest processor is started here.
					mAltitudeIngestJobProcessor.Start();
				}
				JobProgressUpdaterFactoryMap progressUpdaterFactoryMap = 
					(JobProgressUpdaterFactoryMap) mo.GetManagedObjectByID( JobProgressUpdaterFactoryMap.ListName, JobProgressUpdaterFactoryMap.ID );
				// If the factory map is missing, this call throws and the catch logs it, so the
				// job factories below are not registered either.
				progressUpdaterFactoryMap.RegisterFactory( JobTypeGuids.AltitudeIngestJobGuid,	new AltitudeJobProgressFactory() );
				progressUpdaterFactoryMap.RegisterFactory( JobTypeGuids.AltitudeMovieJobGuid,	new AltitudeMovieJobProgressFactory() );
				progressUpdaterFactoryMap.RegisterFactory( JobTypeGuids.ImageExportJobGuid,		new ImageExportJobProgressFactory() );
				progressUpdaterFactoryMap.RegisterFactory( JobTypeGuids.MovieExportJobGuid,		new MovieExportJobProgressFactory() );
				progressUpdaterFactoryMap.RegisterFactory( JobTypeGuids.VideoProxyJobGuid,		new MovieExportJobProgressFactory() );	// VideoProxyJob can utilize MovieExportJobProgress.
				progressUpdaterFactoryMap.RegisterFactory( JobTypeGuids.GroupProxyJobGuid,		new MovieExportJobProgressFactory() );	// GroupProxyJobProgress can utilize MovieExportJobProgress.

				// Job factories are registered for four job types; the video and group proxy types
				// get progress factories only.
				JobFactoryMap jobFactoryMap = (JobFactoryMap) mo.GetManagedObjectByID(JobFactoryMap.ListName, JobFactoryMap.ID );
				jobFactoryMap.RegisterFactory( JobTypeGuids.AltitudeIngestJobGuid,	new AltitudeIngestJobFactory() );
				jobFactoryMap.RegisterFactory( JobTypeGuids.AltitudeMovieJobGuid,	new AltitudeMovieJobFactory() );
				jobFactoryMap.RegisterFactory( JobTypeGuids.ImageExportJobGuid,		new ImageExportJobFactory() );
				jobFactoryMap.RegisterFactory( JobTypeGuids.MovieExportJobGuid,		new MovieExportJobFactory() );
			}
			catch(Exception e)
			{
				// An exception at any step skips all later steps. For example, if a processor's
				// Instance is not of the cast type, `as` yields null and the later Agent
				// assignment throws.
				mLogger.LogException(e);
			}
		}
		#endregion

		#region IManagedObject Members
		public bool Local { get { return true; } }
		public object ManagedObject { get { return this; } }
		public string MOID { get { return ServiceProviderID; } }
		public string MOName { get { return AltitudeChannelDefiner.Instance.Name; } }
		#endregion

		#region IModifiableManagedObject Members
		/// <summary>
		/// Always reports false; nothing is created.
		/// </summary>
		public bool Create() { return false; }
		#endregion

		#region IShutdown Members

		public void ShuttingDown()
		{
			try {
				// An exception from one manager stops the remaining managers from being notified.
				foreach(AltitudeChannelManager channelManager in mAltitudeChannelManagers.Values) {
					channelManager.ShuttingDown();
				}
			}
			catch(Exception e) {
				mLogger.LogException(e);
			}
		}
		#endregion

		#region IConfigurableObject Members
		public bool AddToConfigServer( IConfigExplorerServer theServer ) 
		{
			// Unlike ShuttingDown, exceptions here are not caught. The method returns true
			// whenever the loop finishes.
			foreach(AltitudeChannelManager channelManager in mAltitudeChannelManagers.Values) {
				channelManager.AddToConfigServer(theServer);
			}
			return true;
		}
		#endregion

		#region public methods

		/// <summary>
		/// Create the AltitudeChannel objects you need and put them in mAltitudeChannel list
		/// </summary>
		internal void CreateChannels(string configFile) 
		{
			try
			{
				// A temporary channel object is created only to ask how many boards are
				// configured.
				mCreationChannel = new ALTITUDECHANNELLib.AltitudeChannelClass();
				int numEFXChannels = mCreationChannel.ConfigGetNumBoards();
				mCreationChannel = null;

				int chanNum = 0;
				ILicensingReader mr = (ILicensingReader)AltitudeChannelDefiner.Instance.MORepository.GetManagedObjectByID( "LicensingReader","7F39D15A-DECC-4d49-9859-C270C0FC79C4" );
				// Caps the channel count at the licensed value. With 4 boards and a licence value
				// of 2, only cards 0 and 1 get managers.
				chanNum = (int)mr.GetUnsignedInteger(65549);
				if(numEFXChannels > chanNum){
					numEFXChannels = chanNum;
				}
				string name;
				string name2;
				AltitudeChannelController controller;
				AltitudeChannelManager channelManager;

				bool altitudeHDTransitionSystemEnabled = GlobalChannelKey.GetSetting(HDTransitionEnabledSystem, false);
				// This branch makes exactly one channel, on card 0, whatever the board count or
				// licence value.
				if (altitudeHDTransitionSystemEnabled)
				{
					chanNum = 0;
					ALTITUDECHANNELLib.AltitudeChannel altitudeChannel = new ALTITUDECHANNELLib.AltitudeChannelClass();
			
					altitudeChannel.Card = chanNum;
					altitudeChannel.ConfigureLogger( Renlerix.Utility.Logging.Logger.ConfigFile );
					// Each pass overwrites Case, so it ends up naming the last channel created.
					mLogger.Case = String.Format( "EFX Channel {0}", chanNum );	// Used to identify logger output.

					controller = new AltitudeChannelController(altitudeChannel);
					// For card 0 this gives ID followed by "0" as the second name, and "EFX 0" as
					// the display name.
					name2 = AltitudePlugIn.AltitudeServiceProvider.ID + (chanNum);
					name = "EFX " + (chanNum);
					channelManager = new AltitudeChannelManager(controller, name, name2);

					channelManager.LoadConfig(configFile, channelManager.MOID); 
					
					// This has to be set to true, before Transition Enabled flag is set true, else we
					// will need extra Enable/Disable cycle.
					altitudeChannel.HDTransitionMode = true;
					controller.TransitionEnabledChannel = true;
					// Hashtable.Add throws on a key already present. The catch then logs it and no
					// further channels are made, though earlier ones stay registered.
					mAltitudeChannelManagers.Add(channelManager.MOID, channelManager);
				}
				else
				{
					for(chanNum = 0; chanNum < numEFXChannels; chanNum++)
					{
						ALTITUDECHANNELLib.AltitudeChannel altitudeChannel = new ALTITUDECHANNELLib.AltitudeChannelClass();
			
						altitudeChannel.Card = chanNum;
						altitudeChannel.ConfigureLogger( Renlerix.Utility.Logging.Logger.ConfigFile );
						mLogger.Case = String.Format( "EFX Channel {0}", chanNum );	// Used to identify logger output.

						controller = new AltitudeChannelController(altitudeChannel);
						name2 = AltitudePlugIn.AltitudeServiceProvider.ID + (chanNum);
						name = "EFX " + (chanNum);
						channelManager = new AltitudeChannelManager(controller, name, name2);

						channelManager.LoadConfig(configFile, channelManager.MOID); 

						// The loaded setting is kept only for non-HD standards.
						bool transitionEnabled = channelManager.GetTransitionEnabled();
						if (AltitudeChannelController.IsHD(channelManager.GetVideoStandard()))
						{
							// If Hd, this flag should not be true, else duplicate frames
							// are generated due to double conversion of video pixels, from SD to HD and back to SD.
							transitionEnabled = false;
						}
						// The board and the controller receive the same resolved value.
						altitudeChannel.HDTransitionMode = transitionEnabled;
						controller.TransitionEnabledChannel = transitionEnabled;
						mAltitudeChannelManagers.Add(channelManager.MOID, channelManager);
					}
				}
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// Determine whether shut down is possible
		/// </summary>
		public bool CanShutDown()
		{	
			// Prompts only while ingest is busy; Yes allows shutdown and No vetoes it.
			if( mAltitudeIngestJobProcessor.Busy ) {
				string warningLevel = "Currently Injesting on EFX Channel.  Exit anyway?";
				string warningLevelCaption = "Processor Busy";
				MessageBoxButtons msgBoxBtns = MessageBoxButtons.YesNo;
				DialogResult result = MessageBox.Show(warningLevel, warningLevelCaption, msgBoxBtns);
				if( result == DialogResult.Yes )
					return true;
				else
					return false;
			}
			else
				return true;

		}

		/// <summary>
		/// Just before shutting down, this will be called
		/// </summary>
		public void PrepareToShutDown()
		{
			// Each processor is null-checked because its field stays null if RegisterMORepository
			// never ran or stopped before capturing it. They are shut down one after another in
			// this order.
			if( mAltitudeIngestJobProcessor != null ) 
			{
				mAltitudeIngestJobProcessor.Shutdown();
			}

			if( mAltitudeMovieJobProcessor != null ) 
			{
				mAltitudeMovieJobProcessor.Shutdown();
			}

			if( mImageExportJobProcessor != null ) 
			{
				mImageExportJobProcessor.Shutdown();
			}

			if( mMovieExportJobProcessor != null ) 
			{
				mMovieExportJobProcessor.Shutdown();
			}

			if( mGroupProxyJobProcessor != null ) 
			{
				mGroupProxyJobProcessor.Shutdown();
			}

			if( mVideoProxyJobProcessor != null ) 
			{
				mVideoProxyJobProcessor.Shutdown();
			}
		}

		#endregion
	}

	/// <summary>
	/// Wraps a wipe file path. The setter ignores null, so the path is never null.
	/// </summary>
	public class AltitudeWipeItem
	{
		#region Private Members
		
		private string mWipeFile;
		
		#endregion

		#region Public Properties
		
		public string WipeFile { get { return mWipeFile; } set { if( value != null ) mWipeFile = value; } }
		
		#endregion

		#region Constructor
		
		public AltitudeWipeItem() { mWipeFile = string.Empty; }
		public AltitudeWipeItem( string wipeFile ) {
			if( wipeFile != null ) mWipeFile = wipeFile;
			else mWipeFile = string.Empty;
		}
		#endregion

		public override string ToString() 
		{
			string wipeName = string.Empty;
			
			// The name is the text between the last backslash and the last dot.
			// @"C:\wipes\circle.wpe" gives "circle", and "circle.wpe" also gives "circle" because
			// -1 plus 1 is 0. A path with no dot after its last backslash, such as @"a.b\c", gives
			// an empty string.
			int startPos = mWipeFile.LastIndexOf( @"\" ) + 1;
			int endPos = mWipeFile.LastIndexOf( "." );

			if( startPos >= 0 && endPos > startPos ) wipeName = mWipeFile.Substring( startPos, endPos - startPos );

			return wipeName;
		}
	}
}
