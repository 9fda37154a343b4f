/*
 * Keeps a process-wide registry of option prototypes keyed by option id, seeded by the static
 * constructor with name, description, identifier, icon, collection-type and filename options.
 * Callers never receive the stored prototypes: CreateOption, CreateNameOption,
 * CreateDescriptionOption and All return clones, and RegisterOptionPrototype stores a clone of its
 * argument, so edits on either side stay apart. OptionCollection uses this registry to create its
 * collection-type option when a collection lacks one.
 */
using System;

namespace Renlerix.Utility.Options
{
    public class KnownOptions
    {
        /// <summary>
        /// Default value of the collection-type option, so a collection whose type was never set
        /// reports this string.
        /// </summary>
        public const string UnknownCollection = "DFEA284D-90C8-452d-9D3E-AF4723BEAC04";
        public static readonly Guid IdentifierGuid = new Guid("67638170-5251-4f4f-be71-a85a0896a8bd");
        public static readonly Guid NameGuid = new Guid("ca620d78-0e3d-4919-8f64-026e24e1e7f7");
        public static readonly Guid DescriptionGuid = new Guid("85b9e7d2-2ab2-48dc-8607-8d88ab76d166");
        public static readonly Guid IconGuid = new Guid("9b86ee0a-19f8-4648-83e4-436d88d559ff");
        public static readonly Guid OptionCollectionTypeGuid = new Guid("be1e3aba-7fa7-4990-a180-2099b7173855");
        /// <summary>
        /// Held as a string rather than a Guid, so the static constructor parses it with new Guid
        /// when building the filename option.
        /// </summary>
        public static readonly string FilenameOptionID = "6d650a13-7b4f-4b32-8173-3f1c45065cf5";

        private static StringOption mNameOptionPrototype;
        private static StringOption mDescriptionOptionPrototype;
        private static StringOption mIdentifierOption;
        /// <summary>
        /// The field initializer runs before the static constructor body, so the collection exists
        /// when prototypes are added; AddOption keys by OptionId, so a later option with the same
        /// id replaces the earlier one.
        /// </summary>
        private static OptionCollection mOptionCollection = new OptionCollection();

        static KnownOptions()
        {
            mNameOptionPrototype = new StringOption();
            mNameOptionPrototype.OptionId = NameGuid;
            mNameOptionPrototype.Name = "Name";
            mNameOptionPrototype.Description = "Name of item";
            mNameOptionPrototype.Value = "Name";
            mNameOptionPrototype.ColumnData.SetColumnTableInfo(OptionTableType.Compact, true, true);
            mOptionCollection.AddOption(mNameOptionPrototype);
            mDescriptionOptionPrototype = new StringOption();
            mDescriptionOptionPrototype.OptionId = DescriptionGuid;
            mDescriptionOptionPrototype.Name = "Description";
            mDescriptionOptionPrototype.Description = "Description of item";
            mDescriptionOptionPrototype.Value = "Description";
            mDescriptionOptionPrototype.ColumnData.SetColumnTableInfo(OptionTableType.Compact, true, true);
            mOptionCollection.AddOption(mDescriptionOptionPrototype);

            // The identifier - now for backwards compatiblity!!!
            // ID should NEVER show up - and should NEVER ever be edittable - it will generated
            mIdentifierOption = new StringOption();
            mIdentifierOption.OptionId = IdentifierGuid;
            mIdentifierOption.Name = "ID";
            mIdentifierOption.Description = "ID";
            // Included in every table type but never visible, and TableEdit false keeps it from
            // being edited in a table.
            mIdentifierOption.ColumnData.SetColumnTableInfo(OptionTableType.Summary, true, false);
            mIdentifierOption.ColumnData.SetColumnTableInfo(OptionTableType.Common, true, false);
            mIdentifierOption.ColumnData.SetColumnTableInfo(OptionTableType.Detail, true, false);
            mIdentifierOption.ColumnData.SetColumnTableInfo(OptionTableType.Compact, true, false);
            mIdentifierOption.ColumnData.TableEdit = false;
            mOptionCollection.AddOption(mIdentifierOption);

            IOption theOption = new ByteArrayOption();
            theOption.OptionId = IconGuid;
            theOption.Name = "";
            theOption.Description = "";
            mOptionCollection.AddOption(theOption);
            // This is a special option - it represents what collection the options defintions represent
            theOption = new StringOption(OptionCollectionTypeGuid, "collection type", "collection type");
            // OptionCollection.OptionCollectionType clones this prototype into a collection
            // lacking one, so such a collection starts with this value.
            theOption.OptionValue = UnknownCollection;
            theOption.ColumnData.SetColumnTableInfo(OptionTableType.Summary, true, false);
            theOption.ColumnData.SetColumnTableInfo(OptionTableType.Common, true, false);
            theOption.ColumnData.SetColumnTableInfo(OptionTableType.Detail, true, false);
            theOption.ColumnData.TableEdit = false;
            mOptionCollection.AddOption(theOption);

            theOption = new FilenameOption();
            theOption.OptionId = new Guid(FilenameOptionID);
            theOption.Name = "Filename";
            theOption.Description = "";
            theOption.ColumnData.TableEdit = false;
            mOptionCollection.AddOption(theOption);
        }

        public static void RegisterOptionPrototype(IOption theOption)
        {
            if (theOption != null)
            {
                // Stores a clone, so later changes to the caller's object leave the prototype
                // alone; null is ignored.
                mOptionCollection.AddOption(theOption.Clone());
            }
        }

        public static IOption CreateOption(string optionGuid)
        {
            // new Guid throws on a string not in Guid format, so callers must pass a well-formed
            // id.
            return CreateOption(new Guid(optionGuid));
        }

        public static IOption CreateOption(Guid optionGuid)
        {
            // The indexer yields null for an unregistered id, so an unknown id returns null rather
            // than throwing.
            if (mOptionCollection[optionGuid] != null)
            {
                return mOptionCollection[optionGuid].Clone();
            }
            else
            {
                return null;
            }

        }

        public static StringOption CreateNameOption()
        {
            // Clone builds through StringOption.CreateNew, so the cast yields a StringOption
            // carrying the prototype's name, description and column settings.
            return mNameOptionPrototype.Clone() as StringOption;
        }
        public static StringOption CreateDescriptionOption()
        {
            return mDescriptionOptionPrototype.Clone() as StringOption;
        }

        public static OptionCollection All
        {
            get
            {
                // OptionCollection.Clone clones each option, so callers can change the result
                // without touching the registry.
                return mOptionCollection.Clone();
            }
        }
    }
}
