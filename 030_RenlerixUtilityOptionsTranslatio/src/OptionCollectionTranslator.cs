using System;
using System.Data;
using System.IO;
using System.Xml;
using Renlerix.Logging;
namespace Renlerix.Utility.Options.Translation
{
    /// <summary>
    /// Maps each option of a collection to another interface version using the XML mapping data,
    /// which is read once in the constructor.
    /// </summary>
    public class OptionCollectionTranslator
    {
        #region Constants
        private const string OptionTable = "Option";
        private const string SelectOptionExpression = "OriginalID = '{0}'";
        private const string XmlSchemaFile = "OptionTranslation.xsd";
        #endregion
        #region Members
        private ILogger mLogger;
        private DataSet mTranslationData;
        private IOptionPrototypeProvider mOptionProvider;
        #endregion
        #region Properties
        protected ILogger Logger
        {
            get 
            {
                if ( mLogger == null )
                {
                    // The logger is created on first use.
                    mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("OptionTranslation", "Translator");
                }
                return mLogger;
            }
        }
        public IOptionPrototypeProvider OptionProvider
        {
            get { return mOptionProvider; }
            set { mOptionProvider = value; }
        }
        #endregion
        #region Construction & destruction
        public OptionCollectionTranslator( System.IO.Stream theXmlStream )
        {
            if ( theXmlStream == null )
            {
                throw new System.NullReferenceException("Stream cannot be null");
            }

            mTranslationData = new DataSet();
            // Read the data into a data set
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are refused and no resolver is set, so the mapping file cannot pull in external
            // entities.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using (XmlReader xmlReader = XmlReader.Create(theXmlStream, readerSettings))
            {
                // Relations such as Option_OptionTables come from the XML nesting. Translate
                // depends on those relation names.
                mTranslationData.ReadXml(xmlReader);
            }

            // ( Re )Set the provider to the default instance for prototype generation
            OptionProvider = new OptionPrototypeProvider();
        }

        #endregion

        #region Public instance methods

        /// <summary>
        /// Default column data is included in all four tables and shown only in Elements.
        /// </summary>
        public OptionCollection GenerateTranslatedCollection( OptionCollection theOriginalCollection )
        {
            // Create a string option and set up the column data
            StringOption columnSetter = new StringOption();
            columnSetter.ColumnData.SetColumnTableInfo(OptionTableType.DefaultSession, true, false);
            columnSetter.ColumnData.SetColumnTableInfo(OptionTableType.Elements, true, true);
            columnSetter.ColumnData.SetColumnTableInfo(OptionTableType.Global, true, false);
            columnSetter.ColumnData.SetColumnTableInfo(OptionTableType.Messages, true, false);
            return GenerateTranslatedCollection(theOriginalCollection, columnSetter);
        }

        public OptionCollection GenerateTranslatedCollection( OptionCollection theOriginalCollection, IColumnData theDefaultColumnData )
        {
            if ( theOriginalCollection == null )
            {
                return null;
            }
            // Error condition
            if (mTranslationData == null)
            {
                throw new Exception("Translation data must be set before translating collection");
            }
            if (theDefaultColumnData == null)
            {
                // A null default falls back to the overload that builds the standard defaults.
                return GenerateTranslatedCollection(theOriginalCollection);
            }

            // Create a collection to hold the translated options
            OptionCollection genCollection = new OptionCollection();
            //Translate each option
            foreach (IOption option in theOriginalCollection)
            {
                // An option that fails to translate is still added, so the result holds as many
                // entries as the input.
                genCollection.AddOption(this.Translate(option, theDefaultColumnData));
            }

            return genCollection;
        }

        #endregion

        #region Private instance methods

        protected virtual IOption Translate(IOption theOriginal, IColumnData theDefaultColumnData)
        {
            IOption retValue = null;

            try
            {
                // Quick error checking
                if (theOriginal == null)
                {
                    throw new Exception("Cannot translate null option");
                }
                // The original is never changed; all edits are made on the clone.
                retValue = theOriginal.Clone();
                if (retValue == null)
                {
                    throw new Exception("Could not create clone of original");
                }

                // We need to set the various column tables in the clone to match the curent
                // withing the original so that all our api versions have the correct columns
                retValue.ColumnData.CopyColumnData(theDefaultColumnData);

                // Generate the select expression to select the option in the XML
                string selectOption = string.Format(SelectOptionExpression, theOriginal.OptionId.ToString());
                // Select the option
                DataRow[] optionRows = mTranslationData.Tables[OptionTable].Select(selectOption.ToUpper());
                // Options with no row in the mapping come back as the clone, carrying the default
                // column data but keeping their original ID, name and description.
                if (optionRows == null || optionRows.Length == 0)
                {
                    // No translation, return the clone
                    return retValue;
                }

                // Get the option ID to use in this particular api
                Guid translatedID = new Guid(optionRows[0]["TranslatedID"].ToString());
                // Attempt to get a prototype
                IOption prototype = null;
                prototype = this.OptionProvider.GetPrototypeOption(translatedID);
                // This sets the ID on the clone. When a prototype is found below it replaces the
                // clone, so the ID then comes from the prototype and the clone's copied column
                // data is dropped.
                retValue.OptionId = translatedID;
                if (prototype != null)
                {
                    // A prototype was found, use it
                    retValue = prototype;
                    // Only the value is carried over from the original; name, description and
                    // column data come from the prototype.
                    retValue.OptionValue = theOriginal.OptionValue;
                }
                else
                {
                    // No prototype was ofund, just use the clone with the new name & description
                    retValue.Name = optionRows[0]["Name"].ToString();
                    retValue.Description = optionRows[0]["Description"].ToString();
                }
                // The negated ReadOnly value from the mapping is written into TableEdit. A value
                // bool.Parse rejects goes to the outer catch, which returns the option as it
                // stands at that point.
                retValue.ColumnData.TableEdit = !bool.Parse(optionRows[0]["ReadOnly"].ToString());

                // Get the table data for the currently selected api from the option rows
                DataRow[] tableRows = optionRows[0].GetChildRows("Option_OptionTables");
                if (tableRows == null || tableRows.Length == 0)
                {
                    // Nothing left to do here
                    return retValue;
                }
                // Set the width & height of the columns
                retValue.ColumnData.DefaultWidth = int.Parse(tableRows[0]["Width"].ToString());
                retValue.ColumnData.DefaultHeight = int.Parse(tableRows[0]["Height"].ToString());

                // Now get all of the available tables for this column
                tableRows = tableRows[0].GetChildRows("OptionTables_OptionTable");
                if (tableRows == null || tableRows.Length == 0)
                {
                    return retValue;
                }
                // Loop through all the avaialbe tables and set the proper table info
                foreach (DataRow tableRow in tableRows)
                {
                    try
                    {
                        // Parsing ignores case. An unknown table ID or a bad Include/Show value is
                        // logged, and only that table is skipped.
                        OptionTableType optionTableType = (OptionTableType)Enum.Parse(typeof(OptionTableType), tableRow["OptionTableID"].ToString(), true);
                        retValue.ColumnData.SetColumnTableInfo(optionTableType, bool.Parse(tableRow["Include"].ToString()), bool.Parse(tableRow["Show"].ToString()));
                    }
                    catch (Exception exp)
                    {
                        Logger.LogException(exp);
                    }
                }

                return retValue;
            }
            catch (Exception exp)
            {
                // Conversion never fails outright. A partly translated option is returned if one
                // exists, otherwise the original, or null when the original was null.
                Logger.LogException(exp);
                if (retValue != null)
                {
                    return retValue;
                }
                return theOriginal;
            }

        }

        #endregion

    }

}
