/*
 * Wraps a LoggingConfigControl and keeps its log configuration filename in the exe config
 * appSettings under LoggingConfigFile. The constructor creates and adds the child control after
 * InitializeComponent, then LoadConfig fills it from the config file. When the key is absent,
 * LoadConfig writes a fixed default path into the file instead. Save writes the child's current
 * filename back, while LoggingFilename reads or sets the filename on the child without touching
 * the file.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Renlerix.Logging.ITechLogger;
using System.Configuration;

namespace Renlerix.Isq.Service
{
    public class ConfigLogging : UserControl
    {
        private System.ComponentModel.IContainer components;
        private LoggingConfigControl mUILogger;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ConfigLogging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConfigLogging";
            this.Size = new System.Drawing.Size(424, 144);
            this.ResumeLayout(false);
        }

        public ConfigLogging()
        {
            InitializeComponent();
            mUILogger = new LoggingConfigControl();
            Controls.Add(mUILogger);
            // LoadConfig runs last because it writes into mUILogger, which must already exist.
            LoadConfig();
        }

        public void LoadConfig()
        {        
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.AppSettings.Settings["LoggingConfigFile"] != null)
            {
                this.mUILogger.LogFilename = config.AppSettings.Settings["LoggingConfigFile"].Value;
            }
            else
            {
                mUILogger.LogFilename = @"C:\Renlerix\LogConfigFile.icf";
                config.AppSettings.Settings.Add("LoggingConfigFile", mUILogger.LogFilename);
                // Saved at once, so the default path appears in the config file even if Save is
                // never called.
                config.Save(ConfigurationSaveMode.Modified);
            }
        }

        public void Reload()
        {
            LoadConfig();
        }

        public bool Save()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (config.AppSettings.Settings["LoggingConfigFile"] == null)
                {
                    config.AppSettings.Settings.Add("LoggingConfigFile", mUILogger.LogFilename);
                }
                else
                {
                    // Removed first so the key holds only the new filename.
                    config.AppSettings.Settings.Remove("LoggingConfigFile");
                    config.AppSettings.Settings.Add("LoggingConfigFile", mUILogger.LogFilename);
                }
                config.Save(ConfigurationSaveMode.Modified);
                return true;
            }
            catch (ConfigurationErrorsException e)
            {
                // Only configuration errors are shown here; returning false tells the caller that
                // nothing was saved.
                MessageBox.Show("Could not save the Logging section because:\n" + e.Message);
                return false;
            }
        }

        public string LoggingFilename
        {
            get
            {
                return mUILogger.LogFilename;
            }
            set
            {
                mUILogger.LogFilename = value;
            }
        }
    }
}
