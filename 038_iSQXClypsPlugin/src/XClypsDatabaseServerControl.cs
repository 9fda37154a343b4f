/*
 * Holds the XClyps database server name in a text box and saves or loads it in a cfg file in the
 * application's Plugins folder. SaveConfig and LoadConfig both open the file through
 * SettingsFile.Create. They then go through the XClypsOutputPlugin and XClypsDatabase keys to
 * write or read the "Server" setting. Any exception is caught and ignored, so a failed save or
 * load gives no sign to the caller.
 */
using System;
using System.Windows.Forms;
using Star.SettingsXpress;

namespace iSQXClypsPlugin
{
    public partial class XClypsDatabaseServerControl : UserControl
    {
        public string XClypsDatabaseServer
        {
            get { return ( this.txtXClypsDatabaseServer.Text ); }
            // Null or empty values are ignored, so the text box keeps its previous text.
            set { if (!String.IsNullOrEmpty(value)) this.txtXClypsDatabaseServer.Text = value; }
        }

        public readonly string sConfigFilePath = Application.StartupPath + @"\Plugins\iSQXClypsPlugin.cfg";     // File used for configuration
        public readonly string sPluginKeyName = "XClypsOutputPlugin";                        // Plugin Key Name used to read / write in cfg file

        public XClypsDatabaseServerControl()
        {
            InitializeComponent();
        }

        public void SaveConfig()
        {
            try
            {
                SettingsFile.Create(this.sConfigFilePath);

                // CreateSubKey is used for reading as well as writing, so the same key path is
                // reached in both methods.
                SettingsKey settingsKey = SettingsFile.Settings.CreateSubKey(this.sPluginKeyName);

                settingsKey = settingsKey.CreateSubKey("XClypsDatabase");
                settingsKey.StoreSetting("Server", this.XClypsDatabaseServer);

                SettingsFile.Update();

            }
            catch (Exception)
            {

            }
        }

        public void LoadConfig()
        {
            try
            {
                SettingsFile.Create(this.sConfigFilePath);

                SettingsKey settingsKey = SettingsFile.Settings.CreateSubKey(this.sPluginKeyName);

                settingsKey = settingsKey.CreateSubKey("XClypsDatabase");
                // Falls back to "(local)" when no Server setting is stored.
                string server = settingsKey.GetSetting("Server","(local)");
                this.XClypsDatabaseServer = server;
            }
            catch (Exception)
            {
                
            }
        }
    }
}
