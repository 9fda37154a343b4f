/*
 * Supplies prototype options by ID through KnownOptions.CreateOption, behind an interface so the
 * translator's settable OptionProvider can swap in another source.
 */
using System;
namespace Renlerix.Utility.Options.Translation
{
    public interface IOptionPrototypeProvider
    {
        IOption GetPrototypeOption(string theOptionID);
        IOption GetPrototypeOption(Guid theOptionID);
    }
    public class OptionPrototypeProvider : IOptionPrototypeProvider
    {

        #region Public Interface Functions

        public IOption GetPrototypeOption(string theOptionID)
		{
			// The Guid constructor throws on a null or malformed string before KnownOptions is
			// reached.
			return KnownOptions.CreateOption( new Guid(theOptionID) );
		}

        public IOption GetPrototypeOption(Guid theOptionID)
        {
            return KnownOptions.CreateOption( theOptionID );
        }

        #endregion



    }
}
