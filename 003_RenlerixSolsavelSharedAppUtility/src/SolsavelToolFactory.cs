/*
 * Builds the application's Infragistics toolbars, popup menus and combo tools from a fixed
 * catalogue of static ToolData descriptors, using helpers inherited from ToolFactory to create and
 * register the tools themselves. Each Add* method assembles one screen's toolbar, often under the
 * shared MainToolbar key. Several of them call AddStreamTools first, because that method builds
 * the cue, play, transition and edit-all popups that their context menus then list as entries.
 * Assigning StreamToolData or SystemToolData stores the collection and rebuilds the stream or
 * system-select toolbar from it. Most builders catch failures and log them through mLogger, but
 * AddDeleteToolbar, AddRefreshToolbar, AddSystemSelect and ModifyMainToolbar let exceptions reach
 * the caller.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using Renlerix.WindowsForms.InfragisticsHelper;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;

#endregion

namespace Renlerix.Solsavel.Shared.AppUtility
{
	/// <summary>
	/// Holds the descriptors as static fields, so every instance of the factory shares the same
	/// ToolData objects. Each instance builds into the UltraToolbarsManager handed to its
	/// constructor.
	/// </summary>
	public class SolsavelToolFactory:ToolFactory
	{
		/// <summary>
		/// Serves as the context menu for the browser, video-element and audio-element setups. Each
		/// of those methods passes its own item list under this one "contextMenu" key.
		/// </summary>
		public static  ToolData PopupMenu = new ToolData("contextMenu","", null);
		/// <summary>
		/// The key "cuekey" is the same string as CueMenuKey. Its popup entries come from
		/// mStreamToolData in AddStreamTools.
		/// </summary>
		public static  ToolData CueMenuTool = new ToolData("cuekey","Select cue channel", "Cue", Renlerix.Utility.IconFactory.CueGroupIcon);
		/// <summary>
		/// The key "playkey" is the same string as PlayMenuKey. Like the cue menu, it is filled
		/// with one entry per item of mStreamToolData.
		/// </summary>
		public static  ToolData PlayMenuTool = new ToolData("playkey","Select play channel", "Play", Renlerix.Utility.IconFactory.PlayGroupIcon);
		public static ToolData AudioTool = new ToolData("audio", "View Audio Elements", "Audio",Renlerix.Utility.IconFactory.AudioIcon);
		public static ToolData VideoTool = new ToolData("video", "View Video Elements", "Video",Renlerix.Utility.IconFactory.VideoIcon); 
		public static ToolData GroupTool = new ToolData("group", "View Group", "Groups",Renlerix.Utility.IconFactory.GroupIcon); 
		public static ToolData AudioDetailsTool = new ToolData("audiodetails", "View Audio Details", "View Details", Renlerix.Utility.IconFactory.InfoIcon,true,false,false); 
		public static ToolData VideoDetailsTool = new ToolData("videodetails", "View Video Details", "View Details",Renlerix.Utility.IconFactory.InfoIcon,true,false,false); 
		public static ToolData GroupDetailsTool = new ToolData("groupdetails", "View Group Details", "View Details", Renlerix.Utility.IconFactory.GroupDetailsIcon,true,false,false); 
		/// <summary>
		/// Parent popup for EditAllDesc and EditAllName. AddStreamTools attaches those two entries,
		/// so it must run before any context menu that lists this tool.
		/// </summary>
		public static ToolData EditAllMenuTool = new ToolData("multiEdit", "Edit All Groups", "Edit All",Renlerix.Utility.IconFactory.GroupDetailsIcon); 
		public static ToolData EditAllDesc = new ToolData("multiEditDesc", "Edit All Descriptions", "Descriptions", Renlerix.Utility.IconFactory.GroupDetailsIcon,true,true,false); 
		public static ToolData EditAllName = new ToolData("multiEditName", "Edit All Names", "Names", Renlerix.Utility.IconFactory.GroupDetailsIcon,true,true,false); 
		public static ToolData AddAudioTool = new ToolData("addaudio", "Add Audio Elements", "Add Audio", Renlerix.Utility.IconFactory.AddAudioToGroupIcon); 
		public static ToolData AddVideoTool = new ToolData("addvideo", "Add Video Elements", "Add Video", Renlerix.Utility.IconFactory.AddVideoToGroupIcon); 
		public static ToolData AddGroupTool = new ToolData("addgroup", "Add Group", "Add Group", Renlerix.Utility.IconFactory.AddGroupIcon); 
		public static ToolData AddToNewGroupTool = new ToolData("addtonewgroup", "Add to New Group", "Add to New Group", Renlerix.Utility.IconFactory.AddGroupIcon,true,false,false,false); 
		public static ToolData RecordVideoTool = new ToolData("recordvideo", "Record Video", Renlerix.Utility.IconFactory.RecordVideoIcon); 
		public static ToolData RecordAudioTool = new ToolData("recordaudio", "Record Audio", Renlerix.Utility.IconFactory.RecordAudioIcon);
		public static ToolData ExportTargaTool = new ToolData("exporttarga", "Export Selected Group(s)", Renlerix.Utility.IconFactory.ExportTargaIcon,true,true,false);
		public static ToolData CreateProxyTool = new ToolData("createproxy", "Create Proxy for Selected Group(s)", Renlerix.Utility.IconFactory.MovieIcon, true,true,false);
		public static ToolData ViewProxyTool = new ToolData("viewproxy", "View Proxy", Renlerix.Utility.IconFactory.TelevisionIcon, true, true, false);
		public static ToolData CopyProxyTool = new ToolData("copyproxy", "Copy Proxy to Clipboard",Renlerix.Utility.IconFactory.DefaultIcon, true,true,false);
		public static ToolData ProBelStausTool = new ToolData("ProBelStatus", "ProBel Status",Renlerix.Utility.IconFactory.ProBelIcon);
        public static ToolData VDCPStausTool = new ToolData("VDCPStatus", "VDCP Status", Renlerix.Utility.IconFactory.VDCPIcon);
		public static ToolData PBusIIStausTool = new ToolData("PBusIIStatus", "PBusII Status", Renlerix.Utility.IconFactory.PBusIIIcon);
		public static ToolData RecordTool = new ToolData("record","Record Video/Audio",Renlerix.Utility.IconFactory.RecordGeneralIcon); 
		public static ToolData ViewJobList = new ToolData("viewJobs","View Job List",Renlerix.Utility.IconFactory.GearIcon); 
		public static ToolData ViewTransfers = new ToolData("viewTransfers","View Transfers",Renlerix.Utility.IconFactory.TransferGroupIcon); 
		public static ToolData PlayTool = new ToolData("play","Play Selected",Renlerix.Utility.IconFactory.PlayGroupIcon,true,true,false); 
		public static ToolData CueTool = new ToolData("cue","Cue Selected",Renlerix.Utility.IconFactory.CueGroupIcon,true,true,false); 
		public static ToolData StopTool = new ToolData("stop","Stop",Renlerix.Utility.IconFactory.DefaultIcon); 
		public static ToolData IngestVideoTool = new ToolData("ingestVideo","Ingest Sequence", Renlerix.Utility.IconFactory.IngestVideoIcon); 
		public static ToolData ImportAudioTool = new ToolData("importAudio","Import Audio", Renlerix.Utility.IconFactory.IngestAudioIcon); 
		public static ToolData ImportVideoTool = new ToolData("importVideo","Import Video", Renlerix.Utility.IconFactory.IngestVideoIcon); 
		public static ToolData TransferGroupTool = new ToolData("transfer","Transfer Selected Item(s)", Renlerix.Utility.IconFactory.TransferGroupIcon,true,true,false); 
		public static ToolData PlayNextGroupTool = new ToolData("playnext","Play Next Group","Play Next Group", Renlerix.Utility.IconFactory.PlayNextGroup,true,true,false,true); 
		public static ToolData ToggleCardView = new ToolData("toggleCardView","Toggle Browser View","Toggle Browser View", Renlerix.Utility.IconFactory.ToggleBrowserView,true,true,true,false); 
		public static ToolData StreamCombo = new ToolData("streamcombo","Default Channel", "Select Channel",null,true,true,false,true);
		public static ToolData SystemCombo = new ToolData("systemcombo","Active System", "Select System",null,true,true,false,true);
		public static ToolData DeleteTool = new ToolData("delete","Delete Selected Item(s)", Renlerix.Utility.IconFactory.DeleteIcon,true,true,false); 
		public static ToolData RefreshTool = new ToolData("refresh","Refresh list", Renlerix.Utility.IconFactory.RefreshIcon); 
		public static ToolData ThumbSmallTool = new ToolData("thumbsmall","Show Small List", Renlerix.Utility.IconFactory.ThumbSmallIcon);
		public static ToolData ThumbMedTool = new ToolData("thumbmed","Show Meduim List", Renlerix.Utility.IconFactory.ThumbMedIcon);
		public static ToolData ThumbLargeTool = new ToolData("thumblarge","Show Large List", Renlerix.Utility.IconFactory.ThumbLargeIcon);
		public static ToolData AirChannelTool = new ToolData("airchannel","Air Channel","Air Channel", Renlerix.Utility.IconFactory.AirChannel,true,false,false,true);
		public static ToolData PreviewChannelTool = new ToolData("prevchannel","Preview Channel","Preview Channel", Renlerix.Utility.IconFactory.PreviewChannel,true,false,false,true);
		public static ToolData AdminLogInTool = new ToolData("adminlog", "Administrator Log In",Renlerix.Utility.IconFactory.SystemIcon); 
		public static ToolData AboutTool = new ToolData("aboutdlb","About",Renlerix.Utility.IconFactory.GroupIcon); 
		public static ToolData UserManualTool = new ToolData("usermanual","User's Guide",Renlerix.Utility.IconFactory.GroupIcon);
		public static ToolData CueGroupTool = new ToolData("cueGroup","Cue Group",Renlerix.Utility.IconFactory.CueGroupIcon); 
		public static ToolData PlayGroupTool = new ToolData("playGroup","Play Group",Renlerix.Utility.IconFactory.PlayGroupIcon);
		public static ToolData AddToSelectionTool = new ToolData("addToSelection","Add To Selection",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData PlayChannelTool = new ToolData("playchannel","Play on Channel",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData CueChannelTool = new ToolData("cuechannel","Cue on Channel",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData SetSpeedTool = new ToolData("setspeed","Set Channel Speed",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData PauseTool = new ToolData("pause","Pause",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData AddNumberToSelectionTool = new ToolData("addNumberToSelection","Add Number to Selection",Renlerix.Utility.IconFactory.DefaultIcon,true,true,true);
		public static ToolData ClearSelectionTool = new ToolData("clearSelection","Clear Selection",Renlerix.Utility.IconFactory.DefaultIcon,true,true,false);
		public static ToolData GoToNextTool = new ToolData("goToNext", "Go To Next",Renlerix.Utility.IconFactory.DefaultIcon,true,true,false);
		public static ToolData GoToPreviousTool = new ToolData("goToPrevious", "Go To Previous",Renlerix.Utility.IconFactory.DefaultIcon,true,true,false);
		public static ToolData LoadSelectionTool = new ToolData("loadSelection","Load Selection",Renlerix.Utility.IconFactory.DefaultIcon,true,true,true);
		public static ToolData SaveSelectionTool = new ToolData("saveSelection","Save Selection",Renlerix.Utility.IconFactory.DefaultIcon,true,true,false);
		public static ToolData SetFocusOnGridTool = new ToolData("setFocusOnGrid","Set Focus On Grid",Renlerix.Utility.IconFactory.DefaultIcon,true,true,true);
		public static ToolData CueToPendingTool = new ToolData("cuetopending","Cue To Pending Selected",Renlerix.Utility.IconFactory.CueGroupIcon,true,true,false); 
		public static ToolData CueToPendingGroupTool = new ToolData("cuetopendinggroup","Cue To Pending Group",Renlerix.Utility.IconFactory.CueGroupIcon); 
		public static ToolData PlayTransitionTool = new ToolData("playtransition","Play Transition Selected",Renlerix.Utility.IconFactory.PlayGroupIcon,true,true,false); 
		public static ToolData PlayTransitionNextGroupTool = new ToolData("playtransitionnext","Play Transition Next Group",Renlerix.Utility.IconFactory.PlayNextGroup,true,true,false); 
		public static ToolData PlayTransitionGroupTool = new ToolData("playtransitiongroup","Play Transition Group",Renlerix.Utility.IconFactory.PlayGroupIcon); 
		public static ToolData CueToPendingMenuTool = new ToolData("cuetopendingkey","Select Cue To Pending Channel","Cue To Pending",Renlerix.Utility.IconFactory.CueGroupIcon);
		public static ToolData PlayTransitionMenuTool = new ToolData("playtransitionkey","Select Play Transition Channel","Play Transition", Renlerix.Utility.IconFactory.PlayGroupIcon);
		public static ToolData StartTransitionChannelTool = new ToolData("starttransitionchannel","Start Transition on Channel",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData Play1To2Tool = new ToolData("play1to2tool","Play 1 to 2",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData Play2To1Tool = new ToolData("play2to1tool","Play 2 to 1",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData Transition1To2Tool = new ToolData("transition1to2tool","Transition 1 to 2",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData Transition2To1Tool = new ToolData("transition2to1tool","Transition 2 to 1",Renlerix.Utility.IconFactory.DefaultIcon);
		public static ToolData CopyAllGroupTool = new ToolData("copyall","Copy All To Clipboard", Renlerix.Utility.IconFactory.DefaultIcon, true, true, false);
		public static ToolData CardViewConfigTool = new ToolData("cardviewconfig", "Configure Card View", Renlerix.Utility.IconFactory.DefaultIcon, true, true, false);

		/// <summary>
		/// Parent popup that AddBrowserToolbar fills with UploadToCamiowithDefaults and
		/// UploadToCamiowithNew. The main toolbar shows only the with-defaults entry directly.
		/// </summary>
		public static ToolData UploadToCamioTool = new ToolData("uploadtocamio", "Upload to CAMIO", "Upload to CAMIO", Renlerix.Utility.IconFactory.CamioIcon, true, true, false);
		public static ToolData UploadToCamiowithDefaults = new ToolData("uploadtocamiowithdefaults", "Upload with Default settings", "With Default Values", Renlerix.Utility.IconFactory.CamioIcon, true, true, false);
		public static ToolData UploadToCamiowithNew = new ToolData("uploadtocamiowithnew", "Upload with custom settings for this upload only", "With Custom Values", Renlerix.Utility.IconFactory.CamioIcon, true, true, false);
		public static ToolData DeleteFromCamioTool = new ToolData("deletefromcamio", "Delete from CAMIO", Renlerix.Utility.IconFactory.DeleteCamioIcon);
		
		public static ToolData ClearCurrentChannelTool = new ToolData("clearcurrentchannel","Clears the default channels output", Renlerix.Utility.IconFactory.DefaultIcon);

        public static ToolData ClearChannel1Tool = new ToolData("clearchannel1", "Clears channels 0 output", Renlerix.Utility.IconFactory.DefaultIcon);

        public static ToolData ClearChannel2Tool = new ToolData("clearchannel2", "Clears channels 1 output", Renlerix.Utility.IconFactory.DefaultIcon);

		/// <summary>
		/// Five channel selectors with indices 0 to 4. AddStreamTools checks for index 0 alone to
		/// decide whether the whole set is already on the stream toolbar.
		/// </summary>
		public static ToolData[] SelectedStreamTools = 
			{
				new ToolData("streamSelect0","SelectStream 0",Renlerix.Utility.IconFactory.AirChannel), 
				new ToolData("streamSelect1","SelectStream 1",Renlerix.Utility.IconFactory.AirChannel), 
				new ToolData("streamSelect2","SelectStream 2",Renlerix.Utility.IconFactory.AirChannel), 
				new ToolData("streamSelect3","SelectStream 3",Renlerix.Utility.IconFactory.AirChannel), 
				new ToolData("streamSelect4","SelectStream 4",Renlerix.Utility.IconFactory.AirChannel)
			};
		/// <summary>
		/// Ten system selectors followed by SetFocusOnGridTool, which is the same object as the
		/// static field. The array therefore has 11 entries, and AddSystemSelect hides and
		/// registers all of them together.
		/// </summary>
		public static ToolData[] SelectedSystemTools =
			{
				new ToolData("systemSelect0","SelectSystem 0",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect1","SelectSystem 1",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect2","SelectSystem 2",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect3","SelectSystem 3",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect4","SelectSystem 4",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect5","SelectSystem 5",Renlerix.Utility.IconFactory.DatabaseIcon), 				
				new ToolData("systemSelect6","SelectSystem 6",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect7","SelectSystem 7",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect8","SelectSystem 8",Renlerix.Utility.IconFactory.DatabaseIcon), 
				new ToolData("systemSelect9","SelectSystem 9",Renlerix.Utility.IconFactory.DatabaseIcon), 				
				SetFocusOnGridTool
			};
		
		/// <summary>
		/// Toolbar key for the small, medium and large thumbnail state buttons that
		/// AddThumbnailToolbar creates.
		/// </summary>
		public static string ThumbnailToolbar = "thumbbar";
		/// <summary>
		/// Shared toolbar key: the delete, refresh, browser, video, audio and element builders all
		/// pass their own tool lists to CreateToolbar under this same name.
		/// </summary>
		public const string MainToolbar = "main";
		public const string StreamToolbar = "streamtools";
		public const string SystemSelectToolbar = "sysselectools";
		public const string ProtocolToolbar = "protocoltools";
		public const string DatabaseRefreshNotificationToolbar = "databasenotification";
		public const string VideoToolbar = "videotools";
		public const string AudioToolbar = "audiotools";
		public const string VideoElementToolbar = "videoelementtools";
		public const string AudioElementToolbar = "audioelementtools";
		/// <summary>
		/// These two values equal the keys of CueMenuTool and PlayMenuTool, so code can reach those
		/// popups by key without the descriptor.
		/// </summary>
		public const string CueMenuKey = "cuekey";
		public const string PlayMenuKey = "playkey";
		public const string StreamMenuKey = "streamkey";

		private ICollection mStreamToolData;
		public ICollection StreamToolData 
		{
			get
			{
				return mStreamToolData;
			}
			set
			{
				// The field is stored before AddStreamTools runs so that the rebuild reads the new
				// collection. Every assignment, including a repeated one, rebuilds the stream
				// toolbar.
				mStreamToolData = value;
				AddStreamTools();
			}
		}
		protected ICollection mSystemToolData;
		public ICollection SystemToolData
		{
			get
			{
				return mSystemToolData;
			}
			set
			{
				// As with StreamToolData, the field is assigned first so that AddSystemSelect
				// builds its combo from the new value. AddSystemSelect has no try block, so its
				// exceptions surface from this setter.
				mSystemToolData = value;
				AddSystemSelect();
			}

		}
		public SolsavelToolFactory(UltraToolbarsManager Manager) : base(Manager)
		{
		}

		/// <summary>
		/// Has no try block, so an exception from CreateToolbar reaches the caller instead of being
		/// logged.
		/// </summary>
		public void AddDeleteToolbar()
		{
			CreateToolbar(MainToolbar,new ToolData[]{DeleteTool});
		}
		public void AddRefreshToolbar()
		{
			CreateToolbar(MainToolbar,new ToolData[]{RefreshTool});
		}

		/// <summary>
		/// The call order matters here. The main toolbar comes first, then AddStreamTools creates
		/// the play, cue, transition and edit-all popups, then the upload popup. Only after all of
		/// those does the context menu list them as entries.
		/// </summary>
		public void AddBrowserToolbar() 
		{
			try 
			{
				CreateToolbar(
					MainToolbar, 
					new ToolData[] {ToggleCardView, AddGroupTool, GroupDetailsTool, TransferGroupTool, ExportTargaTool, CreateProxyTool, ViewProxyTool, CopyAllGroupTool, CopyProxyTool, DeleteTool, RefreshTool, UploadToCamiowithDefaults, DeleteFromCamioTool}
					);
				// Builds the channel popups that the context menu below refers to. It also adds
				// the stream toolbar alongside the main one.
				AddStreamTools();
				//create popup menus
				CreatePopupMenu(UploadToCamioTool,new ToolData[] {UploadToCamiowithDefaults, UploadToCamiowithNew});
				// Every popup entry in this list was created earlier, either as a plain tool or by
				// the calls just above. Examples are PlayMenuTool from AddStreamTools and
				// UploadToCamioTool from the previous line.
				CreatePopupMenu(PopupMenu,new ToolData[] {GroupDetailsTool, TransferGroupTool, CopyAllGroupTool, CopyProxyTool, PlayMenuTool, CueMenuTool, PlayTransitionMenuTool, CueToPendingMenuTool, ExportTargaTool, CreateProxyTool, ViewProxyTool, UploadToCamioTool, DeleteFromCamioTool, DeleteTool, EditAllMenuTool, CardViewConfigTool});

			} 
			catch (Exception e) 
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// Builds the stream toolbar with 29 transport and selection tools and hides most of them.
		/// It then adds the channel combo, the stream selectors and the channel popups. This method
		/// is reached from the StreamToolData setter and from three toolbar builders, so it may run
		/// many times. The Exists checks keep the selector buttons from being added twice.
		/// </summary>
		public void AddStreamTools() 
		{
			try 
			{
				UltraToolbar toolbar = CreateToolbar(
					StreamToolbar, 
					new ToolData[] {
									   PlayTool, CueTool, PlayNextGroupTool, PlayGroupTool, CueGroupTool, StopTool,
									   CueChannelTool, PlayChannelTool, PauseTool, SetSpeedTool, ClearSelectionTool,
									   AddNumberToSelectionTool, SaveSelectionTool, LoadSelectionTool, GoToNextTool,
									   GoToPreviousTool, PlayTransitionTool, CueToPendingTool,
									   PlayTransitionNextGroupTool, PlayTransitionGroupTool, CueToPendingGroupTool,
									   StartTransitionChannelTool, Play1To2Tool, Play2To1Tool, 
									   Transition1To2Tool, Transition2To1Tool, ClearCurrentChannelTool, ClearChannel1Tool, ClearChannel2Tool
				});

				// Nineteen of the 29 tools are hidden with InstanceProps.Visible. They stay on the
				// toolbar under their keys, and only the ten play, cue and transition tools keep
				// their default visibility. Indexing by a key that is not on the toolbar throws,
				// and the catch below then skips every remaining step.
				toolbar.Tools[ClearCurrentChannelTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[ClearChannel1Tool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[ClearChannel2Tool.Key].InstanceProps.Visible = DefaultableBoolean.False;

				toolbar.Tools[CueChannelTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[PlayChannelTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[PauseTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[StopTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[SetSpeedTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[AddNumberToSelectionTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[ClearSelectionTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[GoToNextTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[GoToPreviousTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[LoadSelectionTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[SaveSelectionTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[StartTransitionChannelTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[Play1To2Tool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[Play2To1Tool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[Transition1To2Tool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[Transition2To1Tool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				
				// The combo is built from whatever mStreamToolData holds at this moment. When
				// StreamToolData is set later, this method runs again with the new collection.
				AddToolsToToolCollection(toolbar.Tools,new ToolBase[] { CreateComboTool(StreamCombo,mStreamToolData)});

				// Only the first selector's key is tested. For example, on a second run
				// "streamSelect0" already exists, so none of the five buttons is created or added
				// again.
				if (!toolbar.Tools.Exists(SelectedStreamTools[0].Key)) 
				{
					foreach (ToolData selectedTool in SelectedStreamTools) 
					{
						ButtonTool tool = CreateButtonTool(selectedTool);
						// Registers the button in the factory's collection and then places an
						// instance on the toolbar by key. Because the tool is hidden but kept in
						// the customizer, a user can still add it through the customize dialog.
						mToolCollection.AddTool(selectedTool,tool);
						toolbar.Tools.AddTool(selectedTool.Key);
						toolbar.Tools[selectedTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
						toolbar.Tools[selectedTool.Key].SharedProps.ShowInCustomizer = true;
					}
				}

				// Uses the same add-once pattern as the stream selectors, so repeat calls leave a
				// single hidden AddToSelectionTool instance.
				if (!toolbar.Tools.Exists(AddToSelectionTool.Key))
				{
					ButtonTool tool = CreateButtonTool(AddToSelectionTool);
					mToolCollection.AddTool(AddToSelectionTool,tool);
					toolbar.Tools.AddTool(AddToSelectionTool.Key);
					toolbar.Tools[AddToSelectionTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
					toolbar.Tools[AddToSelectionTool.Key].SharedProps.ShowInCustomizer = true;
				}
				
				ToolData popupTool = EditAllMenuTool;
				// Gives the edit-all popup its description and name entries. The context menus
				// built after this method can then list EditAllMenuTool.
				CreatePopupMenu(popupTool,
               new ToolData[] {EditAllDesc,EditAllName});
				
				//Create our popup menus	
				CreatePopupMenu(CueMenuTool,mStreamToolData);
				// All four channel menus take the same mStreamToolData collection. A channel
				// present in it therefore shows up under cue, play, cue to pending and play
				// transition alike.
				CreatePopupMenu(PlayMenuTool,mStreamToolData);
				CreatePopupMenu(CueToPendingMenuTool,mStreamToolData);
				CreatePopupMenu(PlayTransitionMenuTool,mStreamToolData);
			} 
			catch (Exception ex) 
			{
				mLogger.LogException(ex);
			}
		}

		
		/// <summary>
		/// Puts the ingest, record, import and add-video tools on the main toolbar. It does not
		/// build the stream toolbar or a context menu.
		/// </summary>
		public void AddVideoToolbar() 
		{
			try 
			{
				CreateToolbar(MainToolbar, 
					new ToolData[] {IngestVideoTool, RecordVideoTool,ImportVideoTool,AddVideoTool});
			} 
			catch (Exception ex) 
			{
				mLogger.LogException(ex);
			}
		}
		
		/// <summary>
		/// Audio counterpart of AddVideoToolbar. It adds three tools to the main toolbar and
		/// nothing else.
		/// </summary>
		public void AddAudioToolbar() 
		{
			try 
			{
				CreateToolbar(
					MainToolbar, 
					new ToolData[] {ImportAudioTool, RecordAudioTool, AddAudioTool});
			} 
			catch (Exception ex) 
			{
				mLogger.LogException(ex);
			}
		}

		/// <summary>
		/// Follows the same order as AddBrowserToolbar: main toolbar, then AddStreamTools for the
		/// channel popups, then a context menu that refers to those popups.
		/// </summary>
		public void AddVideoElementToolbar() 
		{
			try 
			{
				CreateToolbar(
					MainToolbar, 
					new ToolData[] {IngestVideoTool, RecordVideoTool, ImportVideoTool, VideoDetailsTool,AddToNewGroupTool});
				AddStreamTools();
				CreatePopupMenu(PopupMenu,new ToolData[] {VideoDetailsTool,AddToNewGroupTool,
															 PlayMenuTool, CueMenuTool, 
															 PlayTransitionMenuTool, CueToPendingMenuTool, ExportTargaTool, 
															 CreateProxyTool,ViewProxyTool,
															 DeleteTool});

			} 
			catch (Exception e) 
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// Audio version of the element toolbar. Its context menu has no export or proxy entries.
		/// </summary>
		public void AddAudioElementToolbar() 
		{
			try 
			{
				CreateToolbar(
					MainToolbar, 
					new ToolData[] {ImportAudioTool, RecordAudioTool, AudioDetailsTool, AddToNewGroupTool});
				AddStreamTools();
				CreatePopupMenu(PopupMenu,new ToolData[] {AudioDetailsTool,AddToNewGroupTool,
															 PlayMenuTool, CueMenuTool, 
															 PlayTransitionMenuTool, CueToPendingMenuTool, 
															 DeleteTool});
			} 
			catch (Exception e) 
			{
				mLogger.LogException(e);
			}
		} 

		public void AddThumbnailToolbar() 
		{
			try 
			{
				// Passes the three thumbnail size tools to the base helper under the group name
				// "thumbnails" on the thumbnail toolbar.
				AddStateButtonGroup(ThumbnailToolbar, "thumbnails",new ToolData[] {ThumbSmallTool, ThumbMedTool, ThumbLargeTool});
			}
			catch (Exception e) 
			{
				mLogger.LogException(e);
			}
		} 

		/// <summary>
		/// Creates Popup menus for standard file and help items.  May one day get it's data out of ToolFactory directly, but
		/// for now this is it.
		/// </summary>
		public void AddDatabaseMenu() 
		{
			try 	
			{
				// Returns without changes when the manager's toolbars collection already has an
				// entry named "Database" or "AboutMenu".
				if (Manager.Toolbars.Contains("Database")) 
				{
					return;
				}

				if (Manager.Toolbars.Contains("AboutMenu")) 
				{
					return;
				}

				//I hate this line, but infragistics only lets you set whether an tool is hot at the appearance, instead of specific values within the appearance
				Manager.FlatMode = true;

				PopupMenuTool filePopup = new PopupMenuTool("Database");
				PopupMenuTool helpMenuTool = new PopupMenuTool("AboutMenu");
				// The three popup keys "Database", "ViewMenu" and "AboutMenu" are what later code
				// looks up. ModifyMainToolbar, for one, fetches "AboutMenu" by key.
				PopupMenuTool viewPopup = new PopupMenuTool("ViewMenu");

				//Add the draw filter 
				if (Manager.DrawFilter ==null) 
				{
					// Installs the icon draw filter only when none is set, so a filter placed
					// earlier is kept.
					Manager.DrawFilter = new IconDrawFilter();
				}
                
				filePopup.SharedProps.Caption = "File";
				viewPopup.SharedProps.Caption = "View";
				helpMenuTool.SharedProps.Caption = "About";

				// The popups go into the manager's root Tools collection before anything refers to
				// their keys. The AddTool and AddToolRange calls below add instances by key.
				Manager.Tools.AddRange(new ToolBase[] {filePopup, viewPopup, helpMenuTool});

				//Create all the items we might want to show
				CreateButtonTool(RecordTool);
				CreateButtonTool(IngestVideoTool);
				CreateButtonTool(ImportAudioTool);
				CreateButtonTool(ImportVideoTool);
				CreateButtonTool(ExportTargaTool);
				CreateButtonTool(CreateProxyTool);
				CreateButtonTool(ViewProxyTool);
				CreateButtonTool(GroupDetailsTool);
				CreateButtonTool(AdminLogInTool);
				CreateButtonTool(AboutTool);
				CreateButtonTool(ViewJobList);
				CreateButtonTool(ViewTransfers);
 
				// Sets the File menu's order: administrator log in first, then record, the ingest
				// and import tools, export, the proxy tools and group details.
				filePopup.Tools.AddToolRange(new string[] {AdminLogInTool.Key,RecordTool.Key,IngestVideoTool.Key,ImportAudioTool.Key,
															  ImportVideoTool.Key,ExportTargaTool.Key,CreateProxyTool.Key,
															  ViewProxyTool.Key,GroupDetailsTool.Key});

				viewPopup.Tools.AddToolRange(new string[] {ViewJobList.Key , ViewTransfers.Key});
				helpMenuTool.Tools.AddToolRange(new string[] {AboutTool.Key});

				//Add the popup's to the toolbar manager

				Manager.Toolbars[0].Tools.AddTool(filePopup.Key);
				Manager.Toolbars[0].Tools.AddTool(viewPopup.Key);
				Manager.Toolbars[0].Tools.AddTool(helpMenuTool.Key);


			}
			catch (Exception ex) 
			{
				mLogger.LogException(ex);
			}

		}

		/// <summary>
		/// Creates the protocol status toolbar with the passed tools and adds it to the toolbar collection of the manager
		/// set to the factory.
		/// </summary>
		public void AddProtocolStatusIcons(System.Collections.ArrayList tools) 
		{
			// The toolbar is created here and then looked up or created again below. The lookup
			// means the loop always has a toolbar to fill.
			CreateToolbar(ProtocolToolbar,tools);

			try 
			{
				UltraToolbar toolbar;

				if (mManager.Toolbars.Exists(ProtocolToolbar)) 
				{
					toolbar = mManager.Toolbars[ProtocolToolbar];
				}
				else 
				{
					toolbar = new UltraToolbar(ProtocolToolbar);
					mManager.Toolbars.Add(toolbar);
				}
				
				if (tools != null) 
				{
					foreach(ToolData tool in tools) 
					{
						// Each status tool is registered as a control container tool. Its key is
						// added to the toolbar only when absent, so repeated calls do not stack
						// instances.
						mToolCollection.AddTool(tool, CreateControlContainerTool(tool));

						if (!toolbar.Tools.Exists(tool.Key)) 
						{
							toolbar.Tools.AddTool(tool.Key);
						}
					}
					// Docks the protocol toolbar in the first row of its dock area.
					toolbar.DockedRow = 0;
				}
				
			} 
			catch(Exception e) 
			{
				mLogger.LogException(e);
			} 

			// This loop runs outside the try block, so its exceptions reach the caller. It makes
			// every status tool visible in the customizer.
			foreach(ToolData tool in tools) 
			{
				base.Manager.Toolbars[ProtocolToolbar].Tools[tool.Key].SharedProps.ShowInCustomizer = true;
			}
		}

		/// <summary>
		/// Builds the system-select toolbar from the 11 SelectedSystemTools entries, adds the
		/// system combo built from mSystemToolData, and hides every selector. Unlike most builders
		/// it has no try block.
		/// </summary>
		public void AddSystemSelect()
		{
			UltraToolbar toolbar = CreateToolbar(SystemSelectToolbar,SelectedSystemTools);

			toolbar.Tools[SetFocusOnGridTool.Key].InstanceProps.Visible = DefaultableBoolean.False;
			
			CreateComboTool(SystemCombo,mSystemToolData);
			// Looks the toolbar up by SystemSelectToolbar, so it relies on CreateToolbar having
			// added it under that key.
			AddToolsToToolCollection(base.Manager.Toolbars[SystemSelectToolbar].Tools,new ToolBase[] { CreateComboTool(SystemCombo,mSystemToolData)});
            // Hides all 11 entries, SetFocusOnGridTool included, while keeping each one listed in
            // the customizer.
            foreach(ToolData tool in SelectedSystemTools) 
			{
                toolbar.Tools[tool.Key].InstanceProps.Visible = DefaultableBoolean.False;
				toolbar.Tools[tool.Key].SharedProps.ShowInCustomizer = true;
			}
		}

		/// <summary>
		/// Delivers a toolbar for signaling changes in the database in other parts of the application.  The passed array is controls that are to be in 
		/// the toolbar.
		/// </summary>
		/// <param name="tools"></param>
		public void AddDataBaseRefreshNotification(System.Collections.ArrayList tools) 
		{
			// Uses the same create, look-up and fill sequence as AddProtocolStatusIcons, under the
			// database notification key.
			CreateToolbar(DatabaseRefreshNotificationToolbar, tools);

			try 
			{
				UltraToolbar toolbar;

				if (mManager.Toolbars.Exists(DatabaseRefreshNotificationToolbar)) 
				{
					toolbar = mManager.Toolbars[DatabaseRefreshNotificationToolbar];
				}
				else 
				{
					toolbar = new UltraToolbar(DatabaseRefreshNotificationToolbar);
					mManager.Toolbars.Add(toolbar);
				}
				
				if (tools != null) 
				{
					foreach(ToolData tool in tools) 
					{
						// Each control is wrapped in a control container tool. The Exists check
						// stops a second call from adding a duplicate instance.
						mToolCollection.AddTool(tool, CreateControlContainerTool(tool));

						if (!toolbar.Tools.Exists(tool.Key)) 
						{
							toolbar.Tools.AddTool(tool.Key);
						}
					}
					toolbar.DockedRow = 0;
				}
				
			} 
			catch(Exception e) 
			{
				mLogger.LogException(e);
			} 

			// The opposite of the protocol toolbar: these notification tools are kept out of the
			// customizer. This loop also runs outside the try block.
			foreach(ToolData tool in tools) 
			{
				Manager.Toolbars[DatabaseRefreshNotificationToolbar].Tools[tool.Key].SharedProps.ShowInCustomizer = false;
			}
		}

	
		/// <summary>
		/// Depends on AddDatabaseMenu having run, because it casts the "AboutMenu" entry on
		/// Toolbars[0] to a popup. It renames that menu to Help and appends the user's guide button
		/// after About.
		/// </summary>
		public void ModifyMainToolbar()
		{
			((PopupMenuTool)mManager.Toolbars[0].Tools["AboutMenu"]).SharedProps.Caption = "Help";
			CreateButtonTool(UserManualTool);
			((PopupMenuTool)mManager.Toolbars[0].Tools["AboutMenu"]).Tools.AddTool(UserManualTool.Key);
		}		
	}
}
