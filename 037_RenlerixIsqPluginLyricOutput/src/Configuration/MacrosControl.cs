/*
 * Settings page that edits the macro switch and a working list of macro groups. LoadFromSettings
 * copies the stored groups into mGroupList, and ShowGroups mirrors that list into the list box.
 * Add reads a chosen file into a new group through AddGroup, Remove drops the selected group, and
 * SaveToSettings hands a fresh list back to the configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Isq.Plugin.LyricOutput.Macros;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
    /// <summary>
    /// Macros page: whether macros are supported, and the macro groups read from .lyr and .lmx
    /// files; the values are copied to and from PluginConfiguration.Instance.
    /// </summary>
    public class MacrosControl : DialogControl
    {
        private CheckBox mMacrosSupported = new CheckBox();
        private ListBox mGroups = new ListBox();
        private Button mAddGroup = new Button();
        private Button mRemoveGroup = new Button();
        /// <summary>
        /// The list box shows these groups in the same order, so a list-box index is also an index
        /// here.
        /// </summary>
        private List<MacroGroup> mGroupList = new List<MacroGroup>();

        public MacrosControl()
            : base("Macros")
        {
            mMacrosSupported.Text = "Macros supported";
            mMacrosSupported.AutoSize = true;
            mMacrosSupported.Location = new System.Drawing.Point(10, 10);
            mGroups.Location = new System.Drawing.Point(10, 40);
            mGroups.Size = new System.Drawing.Size(330, 150);
            mAddGroup.Text = "Add...";
            mAddGroup.Location = new System.Drawing.Point(350, 40);
            mAddGroup.Click += mAddGroup_Click;
            mRemoveGroup.Text = "Remove";
            mRemoveGroup.Location = new System.Drawing.Point(350, 70);
            mRemoveGroup.Click += mRemoveGroup_Click;
            mBody.Controls.AddRange(new Control[] { mMacrosSupported, mGroups, mAddGroup, mRemoveGroup });

            LoadFromSettings();
        }

        public override void LoadFromSettings()
        {
            mMacrosSupported.Checked = PluginConfiguration.Instance.Macros_Supported;
            // This is a new list, so adding or removing groups leaves the configuration's list
            // alone until SaveToSettings.
            mGroupList = new List<MacroGroup>(PluginConfiguration.Instance.Macros_GroupList.MacroGroups);
            ShowGroups();
        }

        public override void SaveToSettings()
        {
            PluginConfiguration.Instance.Macros_Supported = mMacrosSupported.Checked;
            // Another new list, so later edits on this page do not reach the stored groups.
            PluginConfiguration.Instance.Macros_GroupList = new LyricMacroGroups(new List<MacroGroup>(mGroupList));
        }

        /// <summary>
        /// Adds the macros of a .lyr or .lmx file as one group named after the file.
        /// </summary>
        public bool AddGroup(string fileName)
        {
            // The group takes the file name without folder or extension: news.lyr becomes news.
            MacroGroup group = new MacroGroup(Path.GetFileNameWithoutExtension(fileName));
            // A file that fails to load leaves the list untouched and returns false.
            if (!LyricMacroGroup.Load(group, fileName))
            {
                return false;
            }
            mGroupList.Add(group);
            ShowGroups();
            return true;
        }

        private void ShowGroups()
        {
            mGroups.Items.Clear();
            foreach (MacroGroup group in mGroupList)
            {
                // For example "news (12 macros)".
                mGroups.Items.Add(group.Name + " (" + group.Count + " macros)");
            }
        }

        private void mAddGroup_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Lyric macro files (*.lyr;*.lmx)|*.lyr;*.lmx";
                // AddGroup runs only after OK; a failed read shows a message, and a cancelled
                // dialog shows nothing.
                if (dialog.ShowDialog(this) == DialogResult.OK && !AddGroup(dialog.FileName))
                {
                    MessageBox.Show(this, "The macros could not be read from " + dialog.FileName, "Macros");
                }
            }
        }

        private void mRemoveGroup_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then nothing happens.
            if (mGroups.SelectedIndex >= 0)
            {
                mGroupList.RemoveAt(mGroups.SelectedIndex);
                ShowGroups();
            }
        }
    }
}
