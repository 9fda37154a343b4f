/*
 * Hosts the service in a borderless tray window. The constructor logs startup, creates the
 * remoting server, builds the controls and loads plugins through iSQPluginManager, and wraps the
 * ingest plugins in an IngestPluginManager. It then registers output and ingest plugins, which
 * opens them, hooks ingest events and merges plugin-supplied items into the tray menu, and finally
 * calls Start to expose the remoting services and subscribe to the playlist service's events.
 * Playlists arrive from ingest plugin events or from playlist-service requests and always end in
 * PlaylistServiceMO.LoadPlaylist. Status lines go through LogStatusCT, which marshals to the UI
 * thread. Closing the form deregisters every plugin and disposes the tray icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Renlerix.Command;
using Renlerix.Command.CommandServer;
using Renlerix.Communications;
using Renlerix.Communications.Remoting;
using Renlerix.Isq.Plugin;
using Renlerix.Isq.Plugin.IngestPlugin;
using Renlerix.Isq.Plugin.OutputPlugin;
using Renlerix.Isq.Shared;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Playlist.PlaylistServer;
using Renlerix.Utility.Options;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Macros;

namespace Renlerix.Isq.Service
{
    /// <summary>
    /// Starts minimized and without a taskbar button, so the tray icon and its context menu are the
    /// usual way in.
    /// </summary>
    public class iSQService : Form
    {

        /// <summary>
        /// Query name sent to each plugin's SubmitQuery; a plugin may answer with a string array of
        /// further query names, each of which is queried in turn for a ToolStripMenuItem.
        /// </summary>
        private const string mContextMenuRequestCommand = "GetPluginContextItems";

        // Member Variables
        private System.ComponentModel.IContainer components;              // Member Components

        /// <summary>
        /// Drag state: MouseDown sets both fields, MouseMove reads them and MouseUp clears the
        /// flag.
        /// </summary>
        private bool mDraggingWindow;
        private Point mDragStartPoint;
        /// <summary>
        /// Created in the constructor under the name "iSQService"; Start starts it and exposes the
        /// services on it.
        /// </summary>
        private BaseRemotingServer mServer;

        private NotifyIcon mNotifyIcon;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolClose;

        /// <summary>
        /// Remembers the menu items plugins added to the tray menu. Deregistration finds an item
        /// only if the plugin returns the same object for the same query as it did at registration.
        /// </summary>
        private List<ToolStripMenuItem> mPluginAddedMenuItems;
        private ToolStripMenuItem aboutISQServiceToolStripMenuItem;
        private ToolStripMenuItem configureISQServiceToolStripMenuItem;
        /// <summary>
        /// Both dialogs are created once at the end of the constructor and reused for every
        /// opening.
        /// </summary>
        private AboutDialog mAboutDialog;
        private ConfigUI mConfigDialog;

        /// <summary>
        /// Source of output plugins, ingest plugins and the full LoadedPlugins list used for health
        /// monitoring and macro listing.
        /// </summary>
        private iSQPluginManager mPluginManager;
        private RichTextBox txtServiceStatus;
        private Button btnShutdown;

        private Button btnConfiguration;
        private Label label1;
        private Button btnMinimize;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Macro ID to owning plugin, replaced wholesale on each macro listing request.
        /// </summary>
        private Dictionary<string, IISQPlugin> mMacroToPlugin = new Dictionary<string, IISQPlugin>();


        /// <summary>
        /// Its Plugins list drives ingest deregistration, playlist reloads and the boot-status
        /// count.
        /// </summary>
        private IngestPluginManager mIngestManager;

        /// <summary>
        /// Lets LogStatusCT pass itself to Control.Invoke.
        /// </summary>
        private delegate void CrossThreadStatusUpdate(String text);

        //############################################################
        #region Init / Cleanup / MainForm_MouseDown etc.

        //------------------------------------------------------------
        // Constructor
        //------------------------------------------------------------
        public iSQService()
        {
            // Shout to the world that we've started!             
            MasterLogger.Instance.LogInfo("********************************* Playlist Service Started ********************************");

            // Create the Communication Server
            mServer = new BaseRemotingServer("iSQService");

            // most derived class defines this application as Prototype
            SystemDefiner.SetAsPrototype();

            // Mythical method required when using the Visual Studio
            // forms editor.
            InitializeComponent();

            // Alpha 150 of 255 is about 59 percent opaque, so the form's background image shows
            // through the button colours.
            int transp = 150;
            btnConfiguration.BackColor = Color.FromArgb(transp, Color.White);
            btnConfiguration.FlatAppearance.MouseOverBackColor = Color.FromArgb(transp, Color.Gainsboro);
            btnConfiguration.FlatAppearance.MouseDownBackColor = Color.FromArgb(transp, Color.Gold);

            btnShutdown.BackColor = Color.FromArgb(transp, Color.White);
            btnShutdown.FlatAppearance.MouseOverBackColor = Color.FromArgb(transp, Color.LightCoral);
            btnShutdown.FlatAppearance.MouseDownBackColor = Color.FromArgb(transp, Color.Red);

            // Rounded corners /////////////////////////////////////////
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // Must follow InitializeComponent, which sets the size. For a 550-pixel-wide form this
            // body rectangle covers everything below y 16, and the next one covers the top strip
            // from x 16 to 534.
            gp.AddRectangle(new Rectangle(0, 16, this.Width, this.Height - 16));
            gp.AddRectangle(new Rectangle(16, 0, this.Width - 32, 16));
            // Quarter circles of radius 16 fill the two top corners, from 180 to 270 degrees on
            // the left and 270 to 360 on the right; the bottom corners stay square.
            gp.AddPie(new Rectangle(0, 0, 32, 32), 180, 90);
            gp.AddPie(new Rectangle(this.Width - 32, 0, 32, 32), 270, 90);
            this.Region = new Region(gp);


            // Manages plugins loaded in the Plugin folder
            mPluginManager = new iSQPluginManager();

            // Create an iSQ ingestion manager
            mIngestManager = new IngestPluginManager(mPluginManager.GetAllPluginsByType<IIngestPlugin>(true));

            // Create the lists that will store all added MenuItems
            mPluginAddedMenuItems = new List<ToolStripMenuItem>();

            //Register plugins
            RegisterOutputPlugins();
            // Both registrations run before Start, so plugins are opened and ingest handlers
            // attached before the playlist service events are subscribed.
            RegisterIngestPlugins();

            // Start the engines
            Start();

            mAboutDialog = new AboutDialog();
            mConfigDialog = new ConfigUI();
        }

        /// <summary>
        /// Wired to both the form and label1; e.Location is in the coordinates of whichever control
        /// raised it.
        /// </summary>
        private void Main_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only left presses within the top 48 pixels start a drag; the label sits at y 4
                // and is 15 pixels tall, so any left press on it qualifies. Any other press clears
                // the flag.
                if (e.Location.Y < 48)
                {
                    mDraggingWindow = true;
                    mDragStartPoint = e.Location;
                    // The form stays at 75 percent opacity until MouseUp ends the drag.
                    Opacity = 0.75;
                    return;
                }
            }
            mDraggingWindow = false;
        }

        //------------------------------------------------------------
        // Main Window Mouse Up
        //------------------------------------------------------------
        private void Main_MouseUp(object sender, MouseEventArgs e)
        {
            if (mDraggingWindow)
            {
                mDraggingWindow = false;
                Opacity = 1.0;
            }
        }

        //------------------------------------------------------------
        // Main Window Mouse Move
        //------------------------------------------------------------
        private void Main_MouseMove(object sender, MouseEventArgs e)
        {
            if (mDraggingWindow)
            {
                // Shifts the form by the cursor's offset from the grab point. Example: grabbed at
                // (100, 20), cursor now at (110, 25), so the form moves 10 right and 5 down; the
                // cursor is then back at (100, 20) relative to the form, so the start point stays
                // valid.
                Point diff = this.Location;
                diff.X -= (mDragStartPoint.X - e.X);
                diff.Y -= (mDragStartPoint.Y - e.Y);
                this.Location = diff;
            }
        }

        //------------------------------------------------------------
        // Component Cleanup
        //------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // components owns the tray icon and context menu, since both were created with it as
            // container.
            if (disposing && components != null)
            {
                components.Dispose();

                mNotifyIcon.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        //############################################################

        //############################################################
        #region Public interface

        //------------------------------------------------------------
        // Register all loaded output plugins, their channels
        // and their context menu items
        //------------------------------------------------------------
        public void RegisterOutputPlugins()
        {
            // For each output plugin: open it, register its TargetAgent channels, then add its
            // menu items. A failure is logged and the loop moves to the next plugin; items added
            // before the failure stay in the menu.
            List<IOutputPlugin> workerPlugins = mPluginManager.GetAllPluginsByType<IOutputPlugin>(true);
            foreach (IOutputPlugin wP in workerPlugins)
            {
                try
                {
                    //Open Plugin
                    wP.OpenPlugin();

                    // Register Channels
                    ChannelRegistry.Instance.RegisterAgentChannels(wP.TargetAgent);

                    // Register Contextmenu items
                    String[] contextMenuCommands = wP.SubmitQuery(mContextMenuRequestCommand, null)
                        as String[];

                    // Act on supplied context menu commands
                    if (contextMenuCommands != null)
                    {
                        // Each returned name is sent back as a query; results that are not
                        // ToolStripMenuItem are skipped.
                        foreach (String contextCommand in contextMenuCommands)
                        {
                            ToolStripMenuItem tMI = wP.SubmitQuery(contextCommand, null) as ToolStripMenuItem;
                            if (tMI != null)
                            {
                                // Store Menu item
                                mPluginAddedMenuItems.Add(tMI);

                                // Add menu item
                                contextMenuStrip1.Items.Add(tMI);

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MasterLogger.Instance.LogError("Register Plugin failed: " + ex.ToString());
                }
            }
        }

        //------------------------------------------------------------
        // Deregister all loaded output plugins
        //------------------------------------------------------------
        public void DeregisterOutputPlugins()
        {
            // Reverses registration: channels first, then menu items, and ClosePlugin last. An
            // exception before ClosePlugin leaves that plugin open, is logged, and the loop
            // continues.
            List<IOutputPlugin> workerPlugins = mPluginManager.GetAllPluginsByType<IOutputPlugin>(true);
            foreach (IOutputPlugin wP in workerPlugins)
            {
                try
                {
                    // Deregister Channels
                    ChannelRegistry.Instance.UnregisterAgentChannels(wP.TargetAgent);

                    //Remove added context menus

                    // Query Contextmenu items
                    String[] contextMenuCommands = wP.SubmitQuery(mContextMenuRequestCommand, null)
                        as String[];

                    // Act on supplied context menu commands
                    if (contextMenuCommands != null)
                    {
                        foreach (String contextCommand in contextMenuCommands)
                        {
                            // Re-queries the plugin instead of using stored items, so removal
                            // depends on the plugin returning the same instances.
                            ToolStripMenuItem tMI = wP.SubmitQuery(contextCommand, null) as ToolStripMenuItem;
                            if (tMI != null)
                            {
                                // Forget stored Menu item
                                mPluginAddedMenuItems.Remove(tMI);

                                // Remove menu item
                                contextMenuStrip1.Items.Remove(tMI);
                            }
                        }
                    }

                    //Close Plugin last second
                    wP.ClosePlugin();
                }
                catch (Exception ex)
                {
                    MasterLogger.Instance.LogError("Deregister failed: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Unlike the output loop there is no try/catch, so an exception from one plugin stops the
        /// loop and leaves the constructor; Main's catch then logs it.
        /// </summary>
        public void RegisterIngestPlugins()
        {
            List<IIngestPlugin> workerPlugins = mPluginManager.GetAllPluginsByType<IIngestPlugin>(true);
            foreach (IIngestPlugin wP in workerPlugins)
            {
                wP.OpenPlugin();
                // Register Controller Plugin Events
                wP.ReceivedData += new ReceivedDataDelegate(IngestPluginReceivedDataHandler);
                wP.ReceivedMultipleData += new ReceivedMultipleDataDelegate(IngestPluginReceivedMultipleDataHandler);
                // Three handlers are attached: single playlists, playlist arrays and status
                // messages.
                wP.OutputMessage += new IngestMessageDelegate(IngestPluginMessageReceived);

                // Register Contextmenu items
                String[] contextMenuCommands = wP.SubmitQuery(mContextMenuRequestCommand, null)
                    as String[];

                // Act on supplied context menu commands
                if (contextMenuCommands != null)
                {
                    foreach (String contextCommand in contextMenuCommands)
                    {
                        ToolStripMenuItem tMI = wP.SubmitQuery(contextCommand, null) as ToolStripMenuItem;
                        if (tMI != null)
                        {
                            // Store Menu item
                            mPluginAddedMenuItems.Add(tMI);

                            // Add menu item
                            contextMenuStrip1.Items.Add(tMI);

                        }
                    }
                }
            }
        }

        public void DeregisterIngestPlugins()
        {
            // Takes the list from the ingest manager, whereas registration took it from the plugin
            // manager.
            List<IIngestPlugin> workerPlugins = mIngestManager.Plugins;
            foreach (IIngestPlugin wP in workerPlugins)
            {
                // DeRegister Controller Plugin Events
                wP.ReceivedData -= new ReceivedDataDelegate(IngestPluginReceivedDataHandler);

                // Query Contextmenu items
                String[] contextMenuCommands = wP.SubmitQuery(mContextMenuRequestCommand, null)
                    as String[];

                // Act on supplied context menu commands
                if (contextMenuCommands != null)
                {
                    foreach (String contextCommand in contextMenuCommands)
                    {
                        ToolStripMenuItem tMI = wP.SubmitQuery(contextCommand, null) as ToolStripMenuItem;
                        if (tMI != null)
                        {
                            // Forget stored Menu item
                            mPluginAddedMenuItems.Remove(tMI);

                            // Remove menu item
                            contextMenuStrip1.Items.Remove(tMI);

                        }
                    }
                }

                // Closed only after its menu items are removed.
                wP.ClosePlugin();
            }
        }


        #endregion
        //############################################################
        #region Private methods

        //------------------------------------------------------------
        // Build Controls
        //------------------------------------------------------------
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iSQService));
            this.mNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.configureISQServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutISQServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolClose = new System.Windows.Forms.ToolStripMenuItem();
            this.txtServiceStatus = new System.Windows.Forms.RichTextBox();
            this.btnConfiguration = new System.Windows.Forms.Button();
            this.btnShutdown = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnMinimize = new System.Windows.Forms.Button();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mNotifyIcon
            // 
            this.mNotifyIcon.ContextMenuStrip = this.contextMenuStrip1;
            this.mNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("mNotifyIcon.Icon")));
            this.mNotifyIcon.Text = "Renlerix iSQ Server";
            this.mNotifyIcon.Visible = true;
            this.mNotifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureISQServiceToolStripMenuItem,
            this.aboutISQServiceToolStripMenuItem,
            this.toolClose,
            this.toolStripSeparator1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(190, 98);
            // 
            // configureISQServiceToolStripMenuItem
            // 
            this.configureISQServiceToolStripMenuItem.Name = "configureISQServiceToolStripMenuItem";
            this.configureISQServiceToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.configureISQServiceToolStripMenuItem.Text = "Configure iSQ Service";
            this.configureISQServiceToolStripMenuItem.Click += new System.EventHandler(this.configureISQServiceToolStripMenuItem_Click);
            // 
            // aboutISQServiceToolStripMenuItem
            // 
            this.aboutISQServiceToolStripMenuItem.Name = "aboutISQServiceToolStripMenuItem";
            this.aboutISQServiceToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.aboutISQServiceToolStripMenuItem.Text = "About iSQ Service";
            this.aboutISQServiceToolStripMenuItem.Click += new System.EventHandler(this.aboutISQServiceToolStripMenuItem_Click);
            // 
            // toolClose
            // 
            this.toolClose.Name = "toolClose";
            this.toolClose.Size = new System.Drawing.Size(189, 22);
            this.toolClose.Text = "Shut Down Server";
            this.toolClose.Click += new System.EventHandler(this.toolClose_Click);
            // 
            // txtServiceStatus
            // 
            this.txtServiceStatus.BackColor = System.Drawing.Color.SteelBlue;
            this.txtServiceStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtServiceStatus.ForeColor = System.Drawing.Color.White;
            this.txtServiceStatus.Location = new System.Drawing.Point(0, 34);
            this.txtServiceStatus.Margin = new System.Windows.Forms.Padding(0);
            this.txtServiceStatus.Name = "txtServiceStatus";
            this.txtServiceStatus.ReadOnly = true;
            this.txtServiceStatus.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtServiceStatus.Size = new System.Drawing.Size(550, 236);
            this.txtServiceStatus.TabIndex = 0;
            this.txtServiceStatus.Text = "Welcome to the iSQ Service";
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.BackColor = System.Drawing.Color.White;
            this.btnConfiguration.FlatAppearance.BorderSize = 0;
            this.btnConfiguration.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gold;
            this.btnConfiguration.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.btnConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfiguration.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfiguration.ForeColor = System.Drawing.Color.Black;
            this.btnConfiguration.Location = new System.Drawing.Point(-12, 270);
            this.btnConfiguration.Margin = new System.Windows.Forms.Padding(0);
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Size = new System.Drawing.Size(290, 43);
            this.btnConfiguration.TabIndex = 6;
            this.btnConfiguration.Text = "Configuration";
            this.btnConfiguration.UseVisualStyleBackColor = false;
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnShutdown
            // 
            this.btnShutdown.BackColor = System.Drawing.Color.White;
            this.btnShutdown.FlatAppearance.BorderSize = 0;
            this.btnShutdown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.btnShutdown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightCoral;
            this.btnShutdown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShutdown.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShutdown.ForeColor = System.Drawing.Color.Black;
            this.btnShutdown.Location = new System.Drawing.Point(278, 270);
            this.btnShutdown.Margin = new System.Windows.Forms.Padding(0);
            this.btnShutdown.Name = "btnShutdown";
            this.btnShutdown.Size = new System.Drawing.Size(281, 43);
            this.btnShutdown.TabIndex = 5;
            this.btnShutdown.Text = "Shutdown";
            this.btnShutdown.UseVisualStyleBackColor = false;
            this.btnShutdown.Click += new System.EventHandler(this.btnShutdown_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(17, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(163, 15);
            this.label1.TabIndex = 7;
            this.label1.Text = "C h y r o n   i S Q   S e r v i c e";
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Main_MouseMove);
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Main_MouseDown);
            this.label1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Main_MouseUp);
            // 
            // btnMinimize
            // 
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SteelBlue;
            this.btnMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSteelBlue;
            this.btnMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimize.Location = new System.Drawing.Point(518, 0);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(25, 23);
            this.btnMinimize.TabIndex = 8;
            this.btnMinimize.Text = "_";
            this.btnMinimize.UseVisualStyleBackColor = true;
            this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
            // 
            // iSQService
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::Renlerix.Isq.Service.Properties.Resources.ServiceBG;
            this.ClientSize = new System.Drawing.Size(550, 311);
            this.Controls.Add(this.btnMinimize);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtServiceStatus);
            this.Controls.Add(this.btnShutdown);
            this.Controls.Add(this.btnConfiguration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "iSQService";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Renlerix iSQ Service";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Main_MouseUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Main_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Main_MouseMove);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //------------------------------------------------------------
        // Application entry point
        //------------------------------------------------------------
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();

                // Logging is configured before anything else, so the single-instance message and
                // any startup exception are logged.
                MasterLogger.Instance.ApplicationName = "ISQ Service";

                Renlerix.Logging.ITechLogger.Logger.GetConfigFile(null);

                // Counts processes named like this assembly; the current process is one of them,
                // so more than one means another instance is already running.
                Process[] processesByName = Process.GetProcessesByName(Assembly.GetExecutingAssembly().GetName().Name);
                if (processesByName.Length > 1)
                {
                    MasterLogger.Instance.LogInfo("Service already running");
                    // No message loop is running here, so Main simply returns and the process ends
                    // without creating the form.
                    Application.Exit();
                }
                else
                {
                    // Blocks until the form closes.
                    Application.Run(new iSQService());
                }
            }
            catch (Exception ex)
            {
                // iSQ Utilities :: Logging
                MasterLogger.Instance.LogException(ex);
            }
        }

        //------------------------------------------------------------
        // start the server
        //------------------------------------------------------------
        private void Start()
        {
            // Order: start the server, expose the three remoting services, start health monitoring
            // with all loaded plugins, subscribe the handlers, then write boot status. Any
            // exception jumps to the catch below, skipping every later step.
            try
            {
                mServer.StartServer();

                //#################################################################
                //  Register Isq Objects
                //
                RemotingServiceProvider.ExposeToRemoting(mServer);

                //#################################################################
                //  Register Isq Command Server
                //
                CommandService.ExposeToRemoting(mServer);

                //#################################################################
                //  Register Playlist Server
                //
                PlaylistRemoteService.ExposeToRemoting(mServer);

                // create Playlist service and let it know about our plugins
                PlaylistServiceMO.GetInstanceFromMORepo().StartHealthMonitoringSystem(mPluginManager.LoadedPlugins);
                //provide Service interface to our plugins
                PlaylistServiceMO.GetInstanceFromMORepo().IngestStateChanged += iSQService_IngestStateChanged;
                // The playlist service is fetched from its repository on each call; these handlers
                // let it reload, ingest, list macros and run macros through this form.
                PlaylistServiceMO.GetInstanceFromMORepo().ReloadPlaylistRequested += iSQService_ReloadPlaylistRequested;
                PlaylistServiceMO.GetInstanceFromMORepo().SendIngestDataEvent += iSQService_SendIngestDataEvent;
                PlaylistServiceMO.GetInstanceFromMORepo().GetAvailableMacrosEvent += iSQService_GetAvailableMacrosEvent;
                PlaylistServiceMO.GetInstanceFromMORepo().ExecuteMacroEvent += ISQService_ExecuteMacroEvent;

                LogStatusCT("\n\nBoot State:");
                LogStatusCT("\n----------------------------------");

                // The health monitor flag and offline mode are read after the services are set up,
                // so they show the state as started.
                LogStatusCT("\nHealth Monitor: " + (PlaylistServiceMO.GetInstanceFromMORepo().GetHMSEnabled() ? "Enabled" : "Disabled"));
                LogStatusCT("\nIngest Plugins: " + mIngestManager.Plugins.Count + " loaded");
                LogStatusCT("\nIngest State: " + (mIngestManager.OfflineModeEnabled ? "Offline Mode (Ingest Disabled)" : "Online Mode (Ingest Enabled)"));
            }
            catch (Exception ex)
            {
                // Shown before logging, so the message appears even if logging fails afterwards.
                MessageBox.Show("There was an error starting the iSQ Service.  See log for details", "iSQ Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MasterLogger.Instance.LogError("Error starting Service: " + ex.ToString());
                // Start runs in the constructor, before Main reaches Application.Run, where
                // Application.Exit has no effect. The form closes as soon as Run loads it instead;
                // closing deregisters the plugins and removes the tray icon.
                Load += (sender, e) => Close();
            }
        }

        private void ISQService_ExecuteMacroEvent(Macro macro, int channel)
        {
            // The map is filled by iSQService_GetAvailableMacrosEvent, so macros can only be run
            // after a listing request has built it. A macro whose ID is not in the latest listing
            // is ignored.
            if (mMacroToPlugin.ContainsKey(macro.ID))
            {
                // A null plugin entry is skipped; otherwise the plugin receives the macro and the
                // target channel.
                var plugin = mMacroToPlugin[macro.ID];
                if (plugin != null)
                    plugin.SubmitCommand("ExecuteMacro", macro, channel);
            }
        }

        /// <summary>
        /// Asks every loaded plugin, not just ingest or output ones, for its macros. Non-List
        /// results are ignored. Two macros with the same ID make Add throw, leaving the map filled
        /// only up to that point.
        /// </summary>
        private List<Macro> iSQService_GetAvailableMacrosEvent()
        {
            mMacroToPlugin = new Dictionary<string, IISQPlugin>();
            List<Macro> allMacros = new List<Macro>();

            foreach (IISQPlugin iISQPlugin in mPluginManager.LoadedPlugins)
            {
                var data = iISQPlugin.SubmitQuery("GetAvailableMacros", null);

                var macros = data as List<Macro>;
                if (macros != null)
                {
                    foreach (var macro in macros)
                    {
                        mMacroToPlugin.Add(macro.ID, iISQPlugin);
                        allMacros.Add(macro);
                    }
                }
            }
            return allMacros;
        }

        /// <summary>
        /// Sends the playlist ID to every ingest plugin with "RefreshData"; each plugin decides
        /// what to do with it.
        /// </summary>
        private void iSQService_ReloadPlaylistRequested(string id)
        {
            foreach (IIngestPlugin ingestPlugin in mIngestManager.Plugins)
                ingestPlugin.SubmitQuery("RefreshData", id);
        }

        private void iSQService_SendIngestDataEvent(object sender, IPlaylist playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData)
        {
            // Results that are not playlists, including null, fall to the failure branch.
            IPlaylist newRunlist = mIngestManager.IngestData(playlist, playlistItem, optionData, true) as IPlaylist;

            if (newRunlist != null)
            {
                // Routed through the plugin data handler with no sender, so it is loaded exactly
                // like a playlist delivered by an ingest plugin.
                IngestPluginReceivedDataHandler(null, newRunlist);
                MasterLogger.Instance.LogInfo("Received data ingest request from PSMO; Playlist: " + newRunlist.Name);
                LogStatusCT("\nReceived data ingest request from PSMO; Playlist:" + newRunlist.Name);
            }
            else
            {
                MasterLogger.Instance.LogInfo("Could not Ingest last incoming data");
                LogStatusCT("\nCould not Ingest last incoming data");
            }
        }

        /// <summary>
        /// Enabling is always allowed; disabling only when offline mode is allowed. Example:
        /// enabled false with offline mode not allowed is refused and only logged.
        /// </summary>
        private void iSQService_IngestStateChanged(bool enabled, int numRundowns)
        {
            if (enabled || mIngestManager.OfflineModeAllowed)
            {
                mIngestManager.EnableAllPlugins(enabled, numRundowns);
                // Pushes the manager's resulting offline flag back to the playlist service after
                // the toggle.
                PlaylistServiceMO.GetInstanceFromMORepo().OfflineModeEnabled = mIngestManager.OfflineModeEnabled;
                LogStatusCT("\nIngest Plugins Enabled: " + enabled.ToString());
            }
            else
            {
                LogStatusCT("\nCould not toggle Ingest Plugins; Offline-mode is not allowed on this Service");
            }
        }


        void IngestPluginMessageReceived(IIngestPlugin sender, string msg)
        {
            // Messages starting with "@" are suppressed; others are shown prefixed with the plugin
            // name.
            if (!msg.StartsWith("@"))
            {
                LogStatusCT("\n" + sender.Name + ": " + msg);
            }
        }

        /// <summary>
        /// Ignores anything that is not a playlist. Logging errors are swallowed, and the finally
        /// block still loads the playlist when logging throws.
        /// </summary>
        private void IngestPluginReceivedDataHandler(IIngestPlugin sender, object data)
        {
            if (data is IPlaylist)
            {
                try
                {
                    MasterLogger.Instance.LogInfo(
                        "Received Playlist from Ingest:\n-> " + (data as IPlaylist).Name);

                    LogStatusCT("\n\nReceived Playlist from Ingest:\n-> " + (data as IPlaylist).Name);
                }
                catch (Exception)
                {
                }
                finally
                {
                    PlaylistServiceMO.GetInstanceFromMORepo().LoadPlaylist(data as IPlaylist);
                }
            }
        }

        private void IngestPluginReceivedMultipleDataHandler(IIngestPlugin sender, object[] data)
        {
            // Passes only when the runtime array is an IPlaylist array; an object array holding
            // playlists does not qualify.
            if (data is IPlaylist[])
            {
                try
                {
                    // A null sender throws here, inside the try, so logging is abandoned but every
                    // playlist is still loaded by the finally block.
                    MasterLogger.Instance.LogInfo("Received Playlists from Ingest: " + sender.Name + ": Available: " + data.Length);
                    LogStatusCT("\n\nReceived Playlists from Ingest: " + sender.Name + ": Available: " + data.Length);

                    foreach (IPlaylist p in data)
                    {
                        MasterLogger.Instance.LogInfo("\n-> " + p.Name);
                        LogStatusCT("\n-> " + p.Name);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    foreach (IPlaylist p in data as IPlaylist[])
                    {
                        PlaylistServiceMO.GetInstanceFromMORepo().LoadPlaylist(p);
                    }
                }
            }
        }

        /// <summary>
        /// Called from plugin and service threads. Off the UI thread it re-enters itself through
        /// Invoke, which blocks the caller until the text is appended.
        /// </summary>
        void LogStatusCT(string text)
        {
            try
            {
                if (txtServiceStatus.InvokeRequired)
                {
                    txtServiceStatus.Invoke(new CrossThreadStatusUpdate(LogStatusCT), text);
                }
                else
                {
                    txtServiceStatus.AppendText(text);

                    // Moves the caret to the end and scrolls, so the newest line stays visible.
                    txtServiceStatus.SelectionStart = txtServiceStatus.Text.Length;
                    txtServiceStatus.ScrollToCaret();
                }
            }
            catch (Exception)
            {
                // Any failure, such as a control without a handle, is logged and the status line
                // is lost.
                MasterLogger.Instance.LogInfo("LogStatusCT didn't behave right");
            }
        }
        #endregion
        //############################################################
        #region user actions

        //------------------------------------------------------------
        // Deregisters plugins and removes the tray icon
        //------------------------------------------------------------
        private void Form1_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                DeregisterOutputPlugins();
                DeregisterIngestPlugins();
                mNotifyIcon.Visible = false;
                mNotifyIcon.Dispose();
            }
            catch (Exception ex)
            {
                MasterLogger.Instance.LogError("Error deregistering plugins: " + ex.ToString());
            }
        }

        //------------------------------------------------------------
        // Hides to system tray...
        //------------------------------------------------------------
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Hides the window when minimized; with no taskbar button, only the tray icon remains.
            if (FormWindowState.Minimized == this.WindowState)
            {
                this.Hide();
            }
        }
        //------------------------------------------------------------
        // Handles double clicks on the system tray icon
        //------------------------------------------------------------
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Show first, then restore, so the form comes back at normal size.
            Show();
            this.WindowState = FormWindowState.Normal;
        }

        //------------------------------------------------------------
        // handles the menu item click for close
        //------------------------------------------------------------
        private void toolClose_Click(object sender, EventArgs e)
        {

            // Only Yes closes; closing raises FormClosing, which deregisters the plugins.
            if (MessageBox.Show(this, "Exiting will disconnect all clients and close any active playlists.\n\nAre you sure you want to exit the playlist service?",
                "Playlist Service", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Close();
            }
        }

        //------------------------------------------------------------
        // handles the menu item click for show
        //------------------------------------------------------------
        private void toolShow_Click(object sender, EventArgs e)
        {
            Show();
        }

        private void aboutISQServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog on a form that is already visible throws, so a second request while open
            // is ignored.
            if (!mAboutDialog.Visible)
            {
                mAboutDialog.ShowDialog(this);
            }
        }

        private void configureISQServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same guard as the About dialog.
            if (!mConfigDialog.Visible)
            {
                mConfigDialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Runs for every close reason and does not cancel; output plugins are deregistered before
        /// ingest plugins, then the tray icon is removed.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            DeregisterOutputPlugins();
            DeregisterIngestPlugins();

            // Kill icon
            mNotifyIcon.Dispose();
        }


        #endregion

        private void btnHide_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void btnShutdown_Click(object sender, EventArgs e)
        {
            // Reuses the confirmation prompt; the null event arguments are never read.
            toolClose_Click(this, null);
        }

        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            // Modal, so the main form stays blocked until the dialog closes.
            mConfigDialog.ShowDialog(this);
        }

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            // Minimizing raises Resize, whose handler hides the window to the tray.
            WindowState = FormWindowState.Minimized;
        }
    }
}
