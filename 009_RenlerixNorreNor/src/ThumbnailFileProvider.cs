using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime;


using Renlerix.Utility;
using Renlerix.Utility.Options;

namespace Renlerix.NorreNor
{
    /// <summary>
    /// Thumnail provider looks at the name of media on media source
    /// and assuming the media name is the path to a .jpg file on the file 
    /// system returns the data read from that file. 
    /// 
    /// Used when you want a slide show of jpg stuff contained in folders 
    /// somewhere on the machine
    /// </summary>
    [Serializable]
    public class ThumbnailFileProvider : ThumbnailPathProvider
    {
        public const string ThumbFileProviderTypeID = "26EC9832-4287-4810-8AD6-922943C3FC7F";
        public const string ThumbFileProviderID = "CFBE3437-81C2-4f6a-B1FE-B5DFCBDADFC1";

        /// <summary>
        /// The static constructor runs once, before the type is first used, and registers one
        /// shared instance so the registry can find this provider by its IDs.
        /// </summary>
        static ThumbnailFileProvider() {
            ThumbnailFileProvider myProv = new ThumbnailFileProvider();
            ThumbnailProviderRegistry.Instance.RegisterThumbnailProvider(myProv);
        }

        public ThumbnailFileProvider() : base(ThumbFileProviderTypeID, ThumbFileProviderID) { }

        /// <summary>
        /// A missing file gives null instead of an exception, so the caller gets no thumbnail.
        /// Otherwise the whole file is decoded as an image and re-encoded to bytes.
        /// </summary>
        protected override byte[] GetThumbnail(string thePath, OptionCollection theOtherOptions) {
            if (!File.Exists(thePath))
                return null;

            // just slurp the bytes in from the file specified in 
            // the options 
            using (Image theImage = Image.FromFile(thePath))
                return ImageProcessing.GetImageBytes(theImage);

        }

        protected ThumbnailFileProvider(SerializationInfo info, StreamingContext context) : base(info,context) { }


        /// <summary>
        /// Gives the base class a new instance of this same provider type.
        /// </summary>
        protected override IDefiner CreateNew()
        {
            return new ThumbnailFileProvider();
        }

    }
}
