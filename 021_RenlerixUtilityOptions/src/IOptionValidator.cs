using System;

namespace Renlerix.Utility.Options
{
    public interface IOptionValidator
    {
        /// <summary>
        /// Returns false and fills errorMessage when the new value is rejected.
        /// </summary>
        bool Validate(object theNewValue, ref String errorMessage);
        /// <summary>
        /// Updates the rules, for example new limits.
        /// </summary>
        void UpdateValidation(object objectValidatorChangeParams);
    }

    /// <summary>
    /// Anything that is validatable needs to have access to 
    /// a validation routine
    /// </summary>
    public interface IValidatable
    {
        /// <summary>
        /// Validator used before a value is applied.
        /// </summary>
        IOptionValidator OptionValidator { get; }
        void UpdateValidator(object objectValidatorChangeParams);
    }
}
