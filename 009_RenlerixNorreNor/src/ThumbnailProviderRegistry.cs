/*
 * Keeps one process-wide table of thumbnail providers, keyed by their source-type string. The
 * static constructor builds the instance, registers the source-type and file-path option
 * prototypes, and registers the file and resource providers, so all of these exist before Instance
 * is first read. Callers then resolve a provider either directly by source type or from an
 * OptionCollection that holds the source-type option.
 */
using System;
using System.Collections;
using Renlerix.Utility.Options;

namespace Renlerix.NorreNor
{
	/// <summary>
	/// Summary description for ThumbnailProviderRegistry.
	/// </summary>
	public class ThumbnailProviderRegistry
	{
		private static ThumbnailProviderRegistry mInstance;
		private Hashtable mThumbnailProviders;

		public static ThumbnailProviderRegistry Instance
		{
			get{return mInstance;}
		}
		static ThumbnailProviderRegistry()
		{
			if (mInstance == null)
			{
				mInstance = new ThumbnailProviderRegistry();
			}

			// Tracks where the thumbnails came from
			IOption opt = new StringOption(new Guid(ThumbnailSourceTypeOption), "Source", "Source");
			// Of the four table settings, only ePageTable gets true for both flags.
			opt.ColumnData.SetColumnTableInfo(OptionTableType.eChildTable, false, false);
			opt.ColumnData.SetColumnTableInfo(OptionTableType.eStringOptionTable, false, false);
			opt.ColumnData.SetColumnTableInfo(OptionTableType.eObjectTable, false, false);
			opt.ColumnData.SetColumnTableInfo(OptionTableType.ePageTable, true, true);
			KnownOptions.RegisterOptionPrototype(opt);

			// Stores the path on the Page to the thumbnail, for the file thumbnail provider
			opt = new StringOption(new Guid(ThumbFilePathOptionID), "Path", "path to thumbnail");
			opt.ColumnData.SetColumnTableInfo(OptionTableType.eChildTable, false, false);
			opt.ColumnData.SetColumnTableInfo(OptionTableType.eStringOptionTable, false, false);
			opt.ColumnData.SetColumnTableInfo(OptionTableType.eObjectTable, false, false);
			opt.ColumnData.SetColumnTableInfo(OptionTableType.ePageTable, true, true);
			KnownOptions.RegisterOptionPrototype(opt);

			mInstance.RegisterThumbnailProvider(new ThumbnailFileProvider());
			mInstance.RegisterThumbnailProvider(new ThumbnailResourceProvider());
		}
		private ThumbnailProviderRegistry()
		{
			// The synchronized wrapper makes single reads and writes thread-safe. Compound steps
			// lock SyncRoot instead.
			mThumbnailProviders   = Hashtable.Synchronized(new Hashtable()); 
		}
		public void RegisterThumbnailProvider( IThumbnailProvider theProvider)
		{
			if (theProvider != null)
			{
				// Name is overwritten with the provider's runtime type name.
				theProvider.Name = theProvider.GetType().ToString();
				// A provider whose source type is already registered replaces the earlier one.
				mThumbnailProviders[theProvider.ThumbnailSourceType] = theProvider;
			}
		}
		public void UnregisterThumbnailProvider(IThumbnailProvider theProvider)
		{
			lock (mThumbnailProviders.SyncRoot)
			{
				IThumbnailProvider  provider = GetThumbnailProvider(theProvider.ThumbnailSourceType);
				// The entry is removed only if the registered provider for that source type has
				// the same ID. Unregistering a provider that has since been replaced therefore
				// leaves its successor in place.
				if (provider != null && provider.ID == theProvider.ID)
				{
					mThumbnailProviders.Remove(theProvider.ThumbnailSourceType);
				}
			}
		}
		public IThumbnailProvider GetThumbnailProvider(string theSourceType)
		{
			return mThumbnailProviders[theSourceType] as IThumbnailProvider;
		}
		public IThumbnailProvider GetThumbnailProvider(OptionCollection theOptions)
		{
			if (theOptions == null)
			{
				return null;
			}
			// The option value's string form is used as the source type. A missing collection,
			// option or provider yields null.
			IOption option = theOptions[ThumbnailSourceTypeOption];
			if (option == null)
			{
				return null;
			}
			return GetThumbnailProvider(option.OptionValue.ToString());
		}

		//Options
		public const string ThumbnailSourceTypeOption		   = "A709FA56-1B7E-43fb-AB26-B9ADB040ECF5";
		public const string ThumbFilePathOptionID		  = "CAA9CE43-FC8A-438d-887E-A6F96017B0CD";
	}
}
