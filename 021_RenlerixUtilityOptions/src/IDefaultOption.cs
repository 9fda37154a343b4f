using System;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// An option with a default that can be reset and whose changes are tracked.
    /// </summary>
    public interface IDefaultOption : IOption, System.IComparable
    {
        /// <summary>
        /// Returns the value to its default, after which IsModified is expected to be false.
        /// </summary>
        void ResetOption();
        bool IsModified { get; }

        bool ReadOnly
        {
            get;
            set;
        }
               /// <summary>
        /// Used when creating defaults, the name
        /// might change
        /// </summary>
        /// <param name="name">the name to change</param>
        void ChangeName(string name);

        /// <summary>
        /// used when creating defaults, the ID might change
        /// </summary>
        /// <param name="ID">The new ID</param>
        void ChangeID(System.Guid ID);

    }
}
