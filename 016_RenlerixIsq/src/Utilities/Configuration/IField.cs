namespace Renlerix.Isq.Utilities.Configuration
{
    // Interface for UI controls that contain child controls, but have no need for
    // a Grid.Row->Detail type pattern.

    public interface IField
    {
        /// <summary>
        /// Provides data save mechanism
        /// </summary>
        bool Save();

        /// <summary>
        /// Provides data load/restore mechanism.  If load cannot load data then set data to default.
        /// </summary>
        bool Load();
    }
}
