/*
 * Plugin configuration window that builds its page list at construction and then opens on the
 * General page. It holds four plug-in pages, plus two debugging pages that are shown only when a
 * configuration flag allows. Each page is a field initializer, so it is created and has loaded its
 * settings before the constructor body runs. The General page's ShowLyricUI_Click is raised again
 * as General_ShowLyricUI_Click for the code that owns this dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Isq.Plugin.LyricOutput.Macros;
using Renlerix.Isq.Plugin.LyricOutput.Properties;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    public class Dialog : Renlerix.Isq.Utilities.Configuration.Dialog
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised when the General page's Show Lyric UI action fires. It passes on that page's
        /// original sender and arguments, not this dialog.
        /// </summary>
        public event EventHandler General_ShowLyricUI_Click;

        private GeneralControl mGeneral = new GeneralControl();
        private CrashRecoveryControl mCrashRecovery = new CrashRecoveryControl();
        private LyricProControl mLyricPro = new LyricProControl();
        private MacrosControl mMacros = new MacrosControl();
        private LogicalFrameBufferControl mLogicalFrameBuffer = new LogicalFrameBufferControl();
        private LyricInterfaceControl mLyricInterface = new LyricInterfaceControl();
        
        public Dialog()
			: base(PluginConfiguration.Instance)
        {
			InitializeComponent();

            // Attach event handlers that we need, ShowDialogControl is called in the constructor, so
            //	none of the conrols should have been loaded by this point.
            mGeneral.ShowLyricUI_Click += mGeneral_ShowLyricUI_Click;

            // Create Item Groups and Items
            ItemGroup pluginGroup = new ItemGroup("Plug-In");
            pluginGroup.AddItem(new Item("General", mGeneral, Resources.ConfigurationIcon_General));
            pluginGroup.AddItem(new Item("Crash Recovery", mCrashRecovery, Resources.ConfigurationIcon_CrashRecovery));
            pluginGroup.AddItem(new Item("Macros", mMacros, Resources.ConfigurationIcon_Macro));
			pluginGroup.AddItem(new Item("Lyric Pro", mLyricPro, Resources.ConfigurationIcon_Lyric));

            ItemGroup debuggingGroup = new ItemGroup("Debugging");
			debuggingGroup.AddItem(new Item("LogicalFrameBuffer", mLogicalFrameBuffer));
			debuggingGroup.AddItem(new Item("LyricInterface", mLyricInterface));
            // Hidden unless at least one of the two ShowInConfigurationUI settings is true. Both
            // debugging pages are added to the group either way.
            debuggingGroup.Visible = PluginConfiguration.Instance.LyricInterface_ShowInConfigurationUI || PluginConfiguration.Instance.LogicalFrameBuffer_ShowInConfigurationUI;

            AddItemGroup(pluginGroup);
            AddItemGroup(debuggingGroup);

            ShowDialogControl(mGeneral);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 468);
            this.Name = "Dialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lyric Output Plug-in Configuration";
            this.ResumeLayout(false);
        }

        private void mGeneral_ShowLyricUI_Click(object sender, EventArgs e)
        {
            // The null check makes a click with no subscribers do nothing.
            if (General_ShowLyricUI_Click != null)
                General_ShowLyricUI_Click(sender, e);
        }
    }
}
