using Infragistics.Win.UltraWinExplorerBar;

namespace Renlerix.Isq.Utilities.Configuration
{
    // ItemBase works around a designer limitation with abstract classes, which require
    // a window object constructor where derived classes may not.  A class derived from
    // Configuration.Item and also a Windows Forms control cannot compile without an error.

    /// <summary>
    /// A UltraExplorerBarItem that is NOT associated with any particular consumption.
    /// </summary>
    public abstract class ItemBase : UltraExplorerBarItem
    {
        /// <summary>
        /// Configuration setting name for the settings that this explorer entry should manage
        /// </summary>
        private string mKey = string.Empty;

        /// <summary>
        /// Configuration setting name for the settings that this explorer entry should manage
        /// </summary>
        public string ConfigurationKey
        {
            // Names the configuration setting this item loads and saves; empty until set.
            get
            {
                return mKey;
            }
            set
            {
                mKey = value;
            }
        }

        /// <summary>
        /// Default construction for this class
        /// </summary>
        public ItemBase() : base() { }
        
        /// <summary>
        /// Provides data save mechanism
        /// </summary>
        public virtual void Save() { }

        /// <summary>
        /// Provides data load/restore mechanism.  If load cannot load data then set data to default.
        /// </summary>
        public virtual void Load() { }
    }
}
