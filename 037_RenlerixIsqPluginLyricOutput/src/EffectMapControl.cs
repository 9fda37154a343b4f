/*
 * Edits one effect mapping as a row of combo boxes: the constructor loads the mapping's alias, in
 * and out effects and directions, each selection handler writes its value straight back into that
 * same mapping object, and changing an effect refills its direction box with the directions that
 * effect allows. A flag held during construction stops those refills from overwriting the stored
 * directions with the first entry. The remove button only raises an event for the owner to handle.
 */
using System;
using System.Windows.Forms;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    public partial class EffectMapControl : UserControl
    {
        public event VoidDelegate RemoveMappingClickedEvent;
        private EffectMapping mCurrentMap = null;

        /// <summary>
        /// True only while the constructor sets the initial selections, so direction lists refilled
        /// by the effect handlers keep no default selection.
        /// </summary>
        private bool mSuppressDefaultDirection = false;

        public EffectMapControl(EffectMapping fxmap)
        {
            InitializeComponent();

            this.mCurrentMap = fxmap;

            // Effects are selected before directions because selecting an effect fires its
            // handler, which fills that direction box; the stored direction is then matched
            // against the new list. A value not in a list gets index -1, meaning no selection.
            mSuppressDefaultDirection = true;
            cmbAlias.SelectedIndex = cmbAlias.Items.IndexOf(fxmap.Alias);
            cmbEffectIn.SelectedIndex = cmbEffectIn.Items.IndexOf(fxmap.EffectIn);
            cmbEffectOut.SelectedIndex = cmbEffectOut.Items.IndexOf(fxmap.EffectOut);
            cmbInDir.SelectedIndex = cmbInDir.Items.IndexOf(fxmap.InDirection);
            cmbOutDir.SelectedIndex = cmbOutDir.Items.IndexOf(fxmap.OutDirection);
            mSuppressDefaultDirection = false;
        }

        /// <summary>
        /// Replaces all items with the given set and, outside construction, selects the first
        /// entry, which also fires the direction handler and stores that direction in the mapping.
        /// </summary>
        private void PopulateDirectionControl(ComboBox control, string[] valueSet)
        {
            control.Items.Clear();
            control.Items.AddRange(valueSet);

            if (control.Items.Count > 0 && !mSuppressDefaultDirection)
            {
                control.SelectedIndex = 0;
            }
        }

        private void btnRemoveMap_Click(object sender, EventArgs e)
        {
            if (RemoveMappingClickedEvent != null)
            {
                RemoveMappingClickedEvent(this);
            }
        }

        /// <summary>
        /// True only when all five boxes have a selection.
        /// </summary>
        private bool VerifySelections()
        {
            return (cmbAlias.SelectedItem != null && cmbEffectIn.SelectedItem != null && cmbEffectOut.SelectedItem != null
                && cmbInDir.SelectedItem != null && cmbOutDir.SelectedItem != null);
        }

        /// <summary>
        /// Copies all five selections into the shared mapping and returns it, or returns null if
        /// any box is empty. Callers get the same object the constructor received, not a copy.
        /// </summary>
        public EffectMapping CurrentMapping
        {
            get {
                EffectMapping value = null;
                if (VerifySelections())
                {
                    mCurrentMap.Alias = cmbAlias.SelectedItem.ToString();
                    mCurrentMap.EffectIn = cmbEffectIn.SelectedItem.ToString();
                    mCurrentMap.EffectOut = cmbEffectOut.SelectedItem.ToString();
                    mCurrentMap.InDirection = cmbInDir.SelectedItem.ToString();
                    mCurrentMap.OutDirection = cmbOutDir.SelectedItem.ToString();
                    value = mCurrentMap;
                }
                return value;
            }
        }

        private void cmbEffectIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            mCurrentMap.EffectIn = cmbEffectIn.SelectedItem.ToString();

            // Only Hinge, Wipe, Page Turn and Push have their own direction sets; None, Dissolve,
            // Sqz-In and Sqz-Out fall to the default set.
            switch (cmbEffectIn.SelectedItem.ToString())
            {
                case "Hinge":
                    PopulateDirectionControl(cmbInDir, ConfigEffectMaps.HingeDirSet);
                    break;
                case "Wipe":
                    PopulateDirectionControl(cmbInDir, ConfigEffectMaps.WipeDirSet);
                    break;
                case "Page Turn":
                    PopulateDirectionControl(cmbInDir, ConfigEffectMaps.PageTurnDirSet);
                    break;
                case "Push":
                    PopulateDirectionControl(cmbInDir, ConfigEffectMaps.PushDirSet);
                    break;
                default:
                    PopulateDirectionControl(cmbInDir, ConfigEffectMaps.DefaultDirSet);
                    break;
            }
        }

        private void cmbEffectOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            mCurrentMap.EffectOut = cmbEffectOut.SelectedItem.ToString();

            switch (cmbEffectOut.SelectedItem.ToString())
            {
                case "Hinge":
                    PopulateDirectionControl(cmbOutDir, ConfigEffectMaps.HingeDirSet);
                    break;
                case "Wipe":
                    PopulateDirectionControl(cmbOutDir, ConfigEffectMaps.WipeDirSet);
                    break;
                case "Page Turn":
                    PopulateDirectionControl(cmbOutDir, ConfigEffectMaps.PageTurnDirSet);
                    break;
                case "Push":
                    PopulateDirectionControl(cmbOutDir, ConfigEffectMaps.PushDirSet);
                    break;
                default:
                    PopulateDirectionControl(cmbOutDir, ConfigEffectMaps.DefaultDirSet);
                    break;
            }
        }

        private void cmbOutDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            mCurrentMap.OutDirection = cmbOutDir.SelectedItem.ToString();
        }

        private void cmbInDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            mCurrentMap.InDirection = cmbInDir.SelectedItem.ToString();
        }

        /// <summary>
        /// The sender passed is the control itself, so the owner knows which row to remove.
        /// </summary>
        public delegate void VoidDelegate(object sender);
    }
}
