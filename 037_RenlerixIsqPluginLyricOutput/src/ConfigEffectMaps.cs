/*
 * Form that edits the effect map as a scrolling column of EffectMapControl rows, one per mapping.
 * On construction it loads the map file, or a default map when loading yields null, and adds a row
 * per mapping. Add appends a blank row, and each row removes itself through its event. Save
 * rebuilds the map from the rows and writes it to the file in the plugins folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    /// <summary>
    /// Editor of the effect map: one EffectMapControl row per alias; Save writes the map file.
    /// </summary>
    public class ConfigEffectMaps : Form
    {
        public static string[] HingeDirSet = { "Left", "Right", "Top", "Bottom" };
        public static string[] WipeDirSet = { "Left", "Right", "Up", "Down" };
        public static string[] PageTurnDirSet = { "Top Left", "Top Right", "Bottom Left", "Bottom Right" };
        public static string[] PushDirSet = { "Left", "Right", "Up", "Down" };
        public static string[] DefaultDirSet = { "N/A" };

        private FlowLayoutPanel mRows = new FlowLayoutPanel();
        private Button mAdd = new Button();
        private Button mSave = new Button();
        private Button mCancel = new Button();

        /// <summary>
        /// The map file, in the plugins folder beside the host.
        /// </summary>
        public static string EffectMapDefaultFile
        {
            // Rebuilt on every read from the host's startup folder.
            get { return Application.StartupPath + Path.DirectorySeparatorChar + "Plugins" + Path.DirectorySeparatorChar + "iSQLyricEffectMap.xml"; }
        }

        public ConfigEffectMaps()
        {
            Text = "Transitions/Effects";
            ClientSize = new System.Drawing.Size(560, 320);
            StartPosition = FormStartPosition.CenterParent;
            mRows.Dock = DockStyle.Fill;
            mRows.AutoScroll = true;
            mRows.FlowDirection = FlowDirection.TopDown;
            mRows.WrapContents = false;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            // Right-to-left flow puts Cancel, the first control added, at the far right.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            mCancel.Text = "Cancel";
            mCancel.DialogResult = DialogResult.Cancel;
            mSave.Text = "Save";
            mSave.Click += mSave_Click;
            mAdd.Text = "Add";
            // A new row starts from a mapping of three "None" values and two "N/A" values.
            mAdd.Click += (sender, e) => AddRow(new EffectMapping("None", "None", "None", "N/A", "N/A"));
            buttons.Controls.AddRange(new Control[] { mCancel, mSave, mAdd });
            Controls.Add(mRows);
            Controls.Add(buttons);
            CancelButton = mCancel;

            // A default map is only shown here; it reaches the file only when Save is pressed.
            EffectMapXML effectMap = EffectMapXML.Load(EffectMapDefaultFile) ?? EffectMapXML.CreateDefaultEffectMapXML();
            foreach (EffectMapping mapping in effectMap.EffectMappings)
            {
                AddRow(mapping);
            }
        }

        private void AddRow(EffectMapping mapping)
        {
            EffectMapControl row = new EffectMapControl(mapping);
            row.RemoveMappingClickedEvent += sender => mRows.Controls.Remove((Control)sender);
            mRows.Controls.Add(row);
        }

        private void mSave_Click(object sender, EventArgs e)
        {
            EffectMapXML effectMap = new EffectMapXML();
            // Every control in the panel was added by AddRow, so each casts to EffectMapControl;
            // rows whose CurrentMapping is null are left out.
            foreach (EffectMapControl row in mRows.Controls)
            {
                if (row.CurrentMapping != null)
                {
                    effectMap.EffectMappings.Add(row.CurrentMapping);
                }
            }
            // A failed write keeps the form open; on success, setting DialogResult closes a form
            // shown with ShowDialog.
            if (!effectMap.Save(EffectMapDefaultFile))
            {
                MessageBox.Show(this, "The effect map could not be saved to " + EffectMapDefaultFile, Text);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
