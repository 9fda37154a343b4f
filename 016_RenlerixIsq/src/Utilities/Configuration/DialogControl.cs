using System.Windows.Forms;

namespace Renlerix.Isq.Utilities.Configuration
{
    /// <summary>
    /// Base class for the pages of a configuration dialog.
    /// </summary>
    public class DialogControl : UserControl
    {
        /// <summary>
        /// The page's body, which the pages' designers fill.
        /// </summary>
        protected Panel mBody = new Panel { Dock = DockStyle.Fill };

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DialogControl()
        {
            Controls.Add(mBody);
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Named constructor.
        /// </summary>
        /// <param name="name">
        /// The name of the page.
        /// </param>
        public DialogControl(string name)
            : this()
        {
            Name = name;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Fills the page from the settings.
        /// </summary>
        public virtual void LoadFromSettings()
        {
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Writes the page's values into the settings.
        /// </summary>
        public virtual void SaveToSettings()
        {
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Tells whether the page's values may be saved.
        /// </summary>
        public virtual bool ValidateSettings()
        {
            return true;
        }
    }
}
