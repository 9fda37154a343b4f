using System;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// The file an item was made from; KnownOptions holds its prototype.
    /// </summary>
    [Serializable]
    public class FilenameOption : StringOption
    {
        protected FilenameOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public FilenameOption()
        {
        }

        protected override IOption CreateNew()
        {
            return new FilenameOption();
        }
    }
}
