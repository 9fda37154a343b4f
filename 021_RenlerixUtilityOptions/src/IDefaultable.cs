namespace Renlerix.Utility.Options
{
    ///<summary>
    /// IDefaultable indicates that the object is persited with a set of
    /// default options.  This interface allows for the automatic persistence
    /// of these default options when the object itself is persisted.  To do
    /// this one needs to make sure that option collection is created when 
    /// the object is created.
    ///</summary>
    public interface IDefaultable
    {
        /// <summary>
        /// create a default option for this particluar object
        /// </summary>
        /// <returns>The default option</returns>
        IDefaultOption CreateDefaultOption();
        /// <summary>
        /// The option whose value serves as the default.
        /// </summary>
        IOption DefaultOption { get; }
        /// <summary>
        /// Pushes a new value into the default option.
        /// </summary>
        void UpdateDefaultOptionValue(object theValue);
        /// <summary>
        /// ReadOnly stops edits to the default.
        /// </summary>
        bool ReadOnly { get; set; }
    }
}
