/*
 * A string option that attaches DirectoryEditor as its UITypeEditor through the class attribute,
 * and hands that editor back when asked for a specialized one.
 */
using System;
using Renlerix.Utility.Options.Editors;
using System.ComponentModel;
using System.Drawing.Design;

namespace Renlerix.Utility.Options
{
    [Serializable]
    [Editor(typeof(DirectoryEditor), typeof(UITypeEditor))]
    public class DirectoryOption : StringOption
    {
        public DirectoryOption()
        { 
        }

        protected DirectoryOption(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Returning the subclass keeps the Editor attribute on whatever the base builds through
        /// CreateNew.
        /// </summary>
        protected override IOption CreateNew()
        {
            return new DirectoryOption();
        }

        public override object GetSpecializedEditor()
        {
            // The true argument skips custom type descriptors, so the Editor attribute declared on
            // this class decides the result.
            return TypeDescriptor.GetEditor(this, typeof(UITypeEditor), true);
        }
    }
}
