/*
 * Serves thumbnails from images embedded as resources in an assembly. Its static constructor
 * registers two string option prototypes, one for the assembly name and one for the resource path,
 * and then registers one provider instance with the thumbnail registry.
 * CreateThumbnailProviderOptions writes an assembly's full name and a resource path into those
 * options. GetThumbnail reads the same options back and falls back to the entry assembly and its
 * simple name when they are blank.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime;
using System.Reflection;

using Renlerix.Utility;
using Renlerix.Utility.Options;

namespace Renlerix.NorreNor
{
    /// <summary>
    /// Thumbnail provider looks in a resource path (presumably in your programs assembly)
    /// for the thumbnail
    /// </summary>
    public class ThumbnailResourceProvider : ThumbnailPathProvider
    {
        public const string EmbeddedResourceTypeID = "4A2A6337-B91C-4389-B48D-AC9E968E313F";
        public const string EmbeddedResourceProviderID = "9A8F2EFB-560A-4163-89DB-DDDBD473D514";

        public const string AssemblyNameOptionID = "DA7494D7-ED50-487b-9DCC-60548BCBF173";
        public const string ResourcePathOptionID = "200E8D8B-05DE-40f0-876B-A26D00C23888";

        #region Static Constructor
        static ThumbnailResourceProvider()
        {
            Renlerix.Utility.Options.IOption opt = 
                (Renlerix.Utility.Options.IOption) new Renlerix.Utility.Options.StringOption(new Guid(AssemblyNameOptionID), "assemblyname", "assembly that contains thumbnail");
            // Both options get the same column settings: false/false for the other, presentation
            // and media tables, and true/true only for the add-in table.
            opt.ColumnData.SetColumnTableInfo(OptionTableType.OtherTable, false, false);
            opt.ColumnData.SetColumnTableInfo(OptionTableType.PresentationTable, false, false);
            opt.ColumnData.SetColumnTableInfo(OptionTableType.MediaTable, false, false);
            opt.ColumnData.SetColumnTableInfo(OptionTableType.AddInTable, true, true);
            KnownOptions.RegisterOptionPrototype(opt);

            opt = (Renlerix.Utility.Options.IOption) 
                new Renlerix.Utility.Options.StringOption(new Guid(ResourcePathOptionID), "namespace", "namespace that contains thumbnail");

            opt.ColumnData.SetColumnTableInfo(OptionTableType.OtherTable, false, false);
            opt.ColumnData.SetColumnTableInfo(OptionTableType.PresentationTable, false, false);
            opt.ColumnData.SetColumnTableInfo(OptionTableType.MediaTable, false, false);
            opt.ColumnData.SetColumnTableInfo(OptionTableType.AddInTable, true, true);
            KnownOptions.RegisterOptionPrototype(opt);

            // The static constructor runs once, before the type is first used, so this instance is
            // registered only once.
            ThumbnailResourceProvider myProv = new ThumbnailResourceProvider();
            ThumbnailProviderRegistry.Instance.RegisterThumbnailProvider(myProv);
        }
        #endregion

        public ThumbnailResourceProvider()  : base(EmbeddedResourceTypeID, EmbeddedResourceProviderID)
        {
        }

        public OptionCollection CreateThumbnailProviderOptions(string filename, Assembly theAssembly, string resourcePath)
        {
            // Either option may be missing from the returned collection; a missing option is
            // skipped silently and its value is not recorded.
            OptionCollection myOpts = CreateProviderOptions(filename);
            IOption myOpt = myOpts[AssemblyNameOptionID];
            if (myOpt != null)
                myOpt.OptionValue = theAssembly.FullName;
            myOpt = myOpts[ResourcePathOptionID];
            if (myOpt != null)
                myOpt.OptionValue = resourcePath;

            return myOpts;
        }

        protected override void AddOptions(ref OptionCollection theOptions)
        {
            theOptions.AddOption(KnownOptions.CreateOption(ResourcePathOptionID));
            theOptions.AddOption(KnownOptions.CreateOption(AssemblyNameOptionID));
        }

        /// <summary>
        /// Only the file name part of thePath is used. For example, "pics/a.jpg" looks up the
        /// resource "a.jpg".
        /// </summary>
        protected override byte[] GetThumbnail(string thePath, OptionCollection theOtherOptions) {

            // 1. fetch assembly 
            // 2. fetch namespace 
            // 3. fetch filename   
            Assembly myAssembly = null;
            IOption myOpt = theOtherOptions[AssemblyNameOptionID];
            if (myOpt != null && myOpt.OptionValue != null && myOpt.OptionValue.ToString().Length>0)
            {
                // If loading fails, the exception is swallowed and myAssembly stays null, which
                // triggers the entry assembly fallback below.
                try
                {
                    myAssembly = Assembly.LoadWithPartialName(myOpt.OptionValue.ToString()); 
                }
                catch(Exception)
                {
                }
            }
            if (myAssembly == null)
                myAssembly = Assembly.GetEntryAssembly();

            
            myOpt = theOtherOptions[ResourcePathOptionID];
            string name=null;
            if (myOpt != null && myOpt.OptionValue != null && myOpt.OptionValue.ToString().Length>0)
                name = myOpt.OptionValue.ToString();
            else
                name = myAssembly.FullName.Substring(0, myAssembly.FullName.IndexOf(",")); 

            return ImageProcessing.GetImageBytes(Image.FromStream( Resource.StreamFromEmbeddedResource(Path.GetFileName(thePath), myAssembly, name) )); 

        }

        protected ThumbnailResourceProvider(SerializationInfo info, StreamingContext context) : base(info, context) { }


        /// <summary>
        /// Returns a fresh, unregistered instance of this provider type.
        /// </summary>
        protected override IDefiner CreateNew()
        {
            return new ThumbnailResourceProvider();
        }

    }
}
