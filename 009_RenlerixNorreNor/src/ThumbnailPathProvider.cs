using System;
using System.Runtime;
using System.Runtime.Serialization;
using Renlerix;
using Renlerix.Utility.Options;

using Renlerix.Utility;

namespace Renlerix.NorreNor
{
	/// <summary>
	/// This is base type for all classes that want to provide thumbnails from a file object.
	/// This class keeps track of the options specific to the concrete class and creates an
	/// appropriate <see cref="Renlerix.Utility.Options.OptionCollection" /> prior to calling
	/// <see cref="GetThumbnail(string, OptionCollection)" />.
	/// </summary>
	[Serializable]
	public abstract class ThumbnailPathProvider : Definer, IThumbnailProvider
	{
		#region Private data and Constants

		private const string TypeString = "sourceType";

		private string mThumbnailSourceType;

		#endregion Private data and Constants

		#region Constructors

		/// <summary>
		/// Create a new ThumbnailPathProvider.
		/// </summary>
		/// <param name="sourceType">Say what type of source this will be.</param>
		/// <param name="ID">The Target ID of the thumbnail.</param>
		public ThumbnailPathProvider(string sourceType, string ID)
			: base(ID)
		{
			this.mThumbnailSourceType = sourceType;
		}

		#endregion Constructors

		#region Public properties

		/// <summary>
		/// Get the concrete ThumbnailSourceType for this instance.
		/// This string is used when loading and unloading from the database.
		/// It corresponds to a "SourceType" value in the database.
		/// </summary>
		public string ThumbnailSourceType
		{
			get { return this.mThumbnailSourceType; }
		}

		#endregion Public properties

		#region IThumbnailProvider Members

		/// <summary>
		/// Get a thumbnail using the specified options.
		/// </summary>
		/// <param name="theOptions">A collection of options specific to the concrete implementations.</param>
		/// <returns>A Thumbnail byte array or null.</returns>
		public virtual byte[] GetThumbnail(OptionCollection theOptions)
		{
			// The option is looked up by the same key CreateProviderOptions uses for the file
			// path, so collections built there always reach the abstract overload.
			IOption fileOption = theOptions[ThumbnailProviderRegistry.ThumbFilePathOptionID];

			if (fileOption == null)
				return null;

			// An empty or missing path yields null without calling the concrete class.
			if (fileOption.OptionValue == null || fileOption.OptionValue.ToString().Length == 0)
				return null;

			// Any exception from the concrete implementation is turned into a null result, so
			// callers only ever see a byte array or null.
			try
			{
				return GetThumbnail(fileOption.OptionValue.ToString(), theOptions);
			}
			catch (Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// Create an Options collection of options specific to the current concrete implementation.  Includes a file path option
		/// and a source type option and then calls AddOptions.
		/// </summary>
		/// <param name="path">Create a collection using the path.</param>
		/// <returns>An options collection specific for creating a thumbnail for the file.</returns>
		public OptionCollection CreateProviderOptions(string path)
		{
			OptionCollection options = new OptionCollection();

			// Set the FilePath option first
			IOption fileOption;

            // The file path option is added before the source type and before AddOptions, so
            // subclasses see both already present.
            fileOption = KnownOptions.CreateOption(ThumbnailProviderRegistry.ThumbFilePathOptionID);
            fileOption.OptionValue = path;

			options.AddOption(fileOption);

            // Then set the sourcetype
            IOption sourceOption;

            // The source type value comes from the constructor argument and is also what
            // GetObjectData stores.
            sourceOption = KnownOptions.CreateOption(ThumbnailProviderRegistry.ThumbnailSourceTypeOption);
            sourceOption.OptionValue = this.ThumbnailSourceType;

            options.AddOption(sourceOption);

			// Next give the subclasses an opportunity to append to the list.
			AddOptions(ref options);

			// The collection passed by ref may have been replaced by AddOptions, so the returned
			// instance is whatever the override left.
			return options;
		}

		/// <summary>
		/// Concrete classes can override this method to add the appropriate options
		/// to the collection before calling GetThumbnail.
		/// </summary>
		/// <param name="theOptions">The OptionCollection to add options to.</param>
		protected virtual void AddOptions(ref OptionCollection theOptions)
		{
		}

		/// <summary>
		/// Concrete classes must implement this method.
		/// </summary>
		/// <param name="theFilePath">The path to the file being used to create the thumbnail.</param>
		/// <param name="theOtherOptions">Other concrete-class specific options.</param>
		/// <returns>Should return null or a non-empty array.</returns>
		protected abstract byte[] GetThumbnail(string theFilePath, OptionCollection theOtherOptions);

		#endregion IThumbnailProvider Members

		#region Cloning and Serialization

		/// <summary>
		/// ISerializable constructor.
		/// </summary>
		/// <param name="info">Serialiation info.</param>
		/// <param name="context">Serialization context.</param>
		protected ThumbnailPathProvider(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the key written by GetObjectData; the two must use the same TypeString name.
			this.mThumbnailSourceType = info.GetString(TypeString);
		}

		/// <summary>
		/// Gets object data for serialziation.
		/// </summary>
		/// <param name="info">Info structure to pass serialization data.</param>
		/// <param name="context">Structure defining the serialization source and destinations.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			// The base data is written first and the source type is added under TypeString,
			// matching the deserializing constructor.
			info.AddValue(TypeString, this.ThumbnailSourceType);
		}

		#endregion Cloning and Serialization

		#region Cloning and Serialization

		/// <summary>
		/// Called by <see cref="Clone" />
		/// </summary>
		/// <param name="theCopy">An instance of this object that is the "copy"</param>
		/// <returns>An instance that now contains a "copy" of this object.</returns>
		protected override IDefiner CreateCopy(IDefiner theCopy)
		{
			// No fields of this class are copied here; the source type is carried only by what the
			// base copy does.
			return base.CreateCopy(theCopy);
		}

		#endregion Cloning and Serialization
	}
}
