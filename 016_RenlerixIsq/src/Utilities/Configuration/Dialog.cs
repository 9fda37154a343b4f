using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinExplorerBar;

namespace Renlerix.Isq.Utilities.Configuration
{
    /// <summary>
    /// Base class for ISQ configuration dialogs.
    /// </summary>
    public class Dialog : Form
    {
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Dialog()
        {
            InitializeComponent();
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Configuration constructor
        /// </summary>
        /// <param name="configuration">
        /// The config tha tis the dialog source of settings.
        /// </param>
        public Dialog(IConfiguration configuration)
            : this()
        {
            // This is used only when saving.
            mConfiguration = configuration;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Adds a group of setting items.
        /// </summary>
        /// <param name="group">
        /// The item group to be added.
        /// </param>
        protected void AddItemGroup(ItemGroup group)
        {
            // Adding the same group again is skipped, so its pages are not listed twice and are
            // not loaded or saved twice.
            if (!mContentBar.Groups.Contains(group))
            {
                mContentBar.Groups.Add(group);
                foreach (Item item in group.Items)
                {
                    if (item.DialogControl != null)
                    {
                        mDialogControls.Add(item.DialogControl);
                    }
                }
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Reloads settings on all contained dialog controls.
        /// </summary>
        public void ReloadSettings()
        {
            foreach ( DialogControl dialogControl in mDialogControls )
            {
                dialogControl.LoadFromSettings();
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Displays a dialog control for settings manipulation.
        /// </summary>
        /// <param name="control">
        /// The dialog control to be displayed.
        /// </param>
        public void ShowDialogControl(DialogControl control)
        {
            // Returning early keeps the visible page in place, because clearing and re-adding it
            // would remove it from the panel for a moment.
            if (mControlsPanel.Controls.Contains(control))
            {
                return;
            }

            // The page is docked to fill the panel before it is added.
            control.Dock = DockStyle.Fill;

            // Clear removes the previous page without disposing it. It stays alive in
            // mDialogControls so it can be shown again, reloaded and saved.
            mControlsPanel.Controls.Clear();
            mControlsPanel.Controls.Add(control);
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Called when the user presses the Cancel button.
        /// </summary>
        protected virtual void OnCancel()
        {
            // Nothing is written to the settings, so any edits are discarded.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Called when the user presses the Save button. Saves the dialog values to the configuration file.
        /// </summary>
        /// <remarks>
        /// <see cref="Configuration"/> must be set in this case.
        /// </remarks>
        protected virtual void OnSave()
        {
            // Every page is validated before any page is saved, so one invalid page leaves the
            // settings untouched. The first page that fails stops the save, no later page is
            // checked, and the dialog stays open.
            foreach (DialogControl dialogControl in mDialogControls)
            {
                if (!dialogControl.ValidateSettings())
                {
                    return;
                }
            }

            // This pass runs only after every page has passed validation. Pages are written in the
            // order their groups and items were added.
            foreach (DialogControl dialogControl in mDialogControls)
            {
                dialogControl.SaveToSettings();
            }

            // The configuration is written once, after all pages have stored their values.
            mConfiguration.Save();

            // OK is set only after the configuration has been saved, so a caller that sees OK
            // knows the values were written.
            DialogResult = DialogResult.OK;
            Close();
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// called when the user presses the Undo Changes butoon. Restores the dialog values with values cached from the time of the dialog opening.
        /// </summary>
        protected virtual void OnUndoChanges()
        {
            // Every page is reloaded, not only the one that is visible.
            ReloadSettings();
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Handles <see cref="UltraExplorerBar.ItemClick">UltraExplorerBar.ItemClick</see> events fired by the dialog accordion.
        /// </summary>
        /// <param name="sender">The control that fires the event.</param>
        /// <param name="e">The <see cref="ItemEventArgs"/> with event information.</param>
        private void mContentBar_ItemClick(object sender, ItemEventArgs e)
        {
            Item item = e.Item as Item;
            DialogControl dialogControl = item.DialogControl;

            // Items that have no page are ignored, and the current page stays visible.
            if (dialogControl != null)
            {
                ShowDialogControl(dialogControl);
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Handles <see cref="Button.Click">Button.Click</see> events fired by the dialog save button.
        /// </summary>
        /// <param name="sender">The control that fires the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> with event information.</param>
        private void mSave_Click(object sender, System.EventArgs e)
        {
            OnSave();
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Handles <see cref="Button.Click">Button.Click</see> events fired by the dialog cancel button.
        /// </summary>
        /// <param name="sender">The control that fires the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> with event information.</param>
        private void mCancel_Click(object sender, System.EventArgs e)
        {
            OnCancel();
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Handles <see cref="Button.Click">Button.Click</see> events fired by the dialog undo changes button.
        /// </summary>
        /// <param name="sender">The control that fires the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> with event information.</param>
        private void mUndoChanges_Click(object sender, System.EventArgs e)
        {
            OnUndoChanges();
        }

        //------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // components may be null because the designer code never creates the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.mContentBar = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.mCancel = new System.Windows.Forms.Button();
            this.mSave = new System.Windows.Forms.Button();
            this.mUndoChanges = new System.Windows.Forms.Button();
            this.mActionsPanel = new System.Windows.Forms.Panel();
            this.mBodyPanel = new System.Windows.Forms.Panel();
            this.mControlsPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.mContentBar)).BeginInit();
            this.mActionsPanel.SuspendLayout();
            this.mBodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mContentBar
            // 
            this.mContentBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.mContentBar.Location = new System.Drawing.Point(0, 0);
            this.mContentBar.Name = "mContentBar";
            this.mContentBar.Size = new System.Drawing.Size(188, 379);
            this.mContentBar.TabIndex = 0;
            this.mContentBar.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.mContentBar_ItemClick);
            // 
            // mCancel
            // 
            this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mCancel.Location = new System.Drawing.Point(358, 8);
            this.mCancel.Margin = new System.Windows.Forms.Padding(3, 8, 8, 3);
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size(74, 22);
            this.mCancel.TabIndex = 4;
            this.mCancel.Text = "&Cancel";
            this.mCancel.UseVisualStyleBackColor = true;
            this.mCancel.Click += new System.EventHandler(this.mCancel_Click);
            // 
            // mSave
            // 
            this.mSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mSave.Location = new System.Drawing.Point(273, 8);
            this.mSave.Margin = new System.Windows.Forms.Padding(3, 8, 8, 3);
            this.mSave.Name = "mSave";
            this.mSave.Size = new System.Drawing.Size(74, 22);
            this.mSave.TabIndex = 3;
            this.mSave.Text = "&Save";
            this.mSave.UseVisualStyleBackColor = true;
            this.mSave.Click += new System.EventHandler(this.mSave_Click);
            // 
            // mUndoChanges
            // 
            this.mUndoChanges.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mUndoChanges.Location = new System.Drawing.Point(8, 8);
            this.mUndoChanges.Margin = new System.Windows.Forms.Padding(8);
            this.mUndoChanges.Name = "mUndoChanges";
            this.mUndoChanges.Size = new System.Drawing.Size(98, 22);
            this.mUndoChanges.TabIndex = 2;
            this.mUndoChanges.Text = "&Undo Changes";
            this.mUndoChanges.UseVisualStyleBackColor = true;
            this.mUndoChanges.Click += new System.EventHandler(this.mUndoChanges_Click);
            // 
            // mActionsPanel
            // 
            this.mActionsPanel.Controls.Add(this.mUndoChanges);
            this.mActionsPanel.Controls.Add(this.mSave);
            this.mActionsPanel.Controls.Add(this.mCancel);
            this.mActionsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mActionsPanel.Location = new System.Drawing.Point(188, 342);
            this.mActionsPanel.Name = "mActionsPanel";
            this.mActionsPanel.Size = new System.Drawing.Size(440, 37);
            this.mActionsPanel.TabIndex = 5;
            // 
            // mBodyPanel
            // 
            this.mBodyPanel.Controls.Add(this.mControlsPanel);
            this.mBodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mBodyPanel.Location = new System.Drawing.Point(188, 0);
            this.mBodyPanel.Name = "mBodyPanel";
            this.mBodyPanel.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.mBodyPanel.Size = new System.Drawing.Size(440, 342);
            this.mBodyPanel.TabIndex = 6;
            // 
            // mControlsPanel
            // 
            this.mControlsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mControlsPanel.Location = new System.Drawing.Point(10, 10);
            this.mControlsPanel.Name = "mControlsPanel";
            this.mControlsPanel.Size = new System.Drawing.Size(420, 332);
            this.mControlsPanel.TabIndex = 1;
            // 
            // Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 379);
            this.ControlBox = false;
            this.Controls.Add(this.mBodyPanel);
            this.Controls.Add(this.mActionsPanel);
            this.Controls.Add(this.mContentBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationDialog";
            this.Text = "Unnamed";
            ((System.ComponentModel.ISupportInitialize)(this.mContentBar)).EndInit();
            this.mActionsPanel.ResumeLayout(false);
            this.mBodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        //------------------------------------------------------------------------------------
        private IConfiguration mConfiguration;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button mCancel;
        private System.Windows.Forms.Button mSave;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar mContentBar;
        private System.Windows.Forms.Button mUndoChanges;
        private System.Windows.Forms.Panel mActionsPanel;
        private System.Windows.Forms.Panel mBodyPanel;
        private System.Windows.Forms.Panel mControlsPanel;

        /// <summary>
        /// Holds the pages of every added group in the order they were added. This order is the
        /// order used for loading, validation and saving.
        /// </summary>
        private List<DialogControl> mDialogControls = new List<DialogControl>();
    }
}
