/*
 * Maps option-type Guids to factories that build Option objects from DataRows, and uses them to
 * load options from XML. The public constructor registers the built-in factories, and the static
 * constructor creates the shared Instance. GetOptionsFromXml reads every row of a file's Option
 * table, looks up each row's OptionId factory and applies the row's Value text. GetOption(string)
 * finds a single row by its ID in OptionConfigFile, so that path must be set before that method is
 * called.
 */
using System;
using System.Data;
using System.Collections;

namespace Renlerix.Utility.Options
{
	[Serializable()]
	public class OptionMap
	{
		/// <summary>
		/// Runs before any static member is used, so Instance is never null.
		/// </summary>
		static OptionMap() {	
			sInstance = new OptionMap();
		}

		/// <summary>
		/// Static, so one path is shared by every instance; GetOption(string) reads it.
		/// </summary>
		protected static string mOptionConfigFile;
		protected static OptionMap sInstance;
		/// <summary>
		/// Keys are Guids and values are IOptionFactory instances.
		/// </summary>
		protected Hashtable mOptionMap;

		public OptionMap()
		{
			mOptionMap = new Hashtable();

			// Several type IDs reuse one factory class, and each registration gets its own factory
			// object.
			RegisterOption(OptionTypeGuids.NameGuid,new StringOptionFactory());
			RegisterOption(OptionTypeGuids.JobFolderGuid,new StringOptionFactory());
			RegisterOption(OptionTypeGuids.CreateGroupGuid,new BoolOptionFactory());
			RegisterOption(OptionTypeGuids.InvertFieldsGuid,new BoolOptionFactory());
			RegisterOption(OptionTypeGuids.RegionOfInterestGuid,new RegionOfInterestOptionFactory());
			RegisterOption(OptionTypeGuids.StampFramesGuid,new BoolOptionFactory());
			RegisterOption(OptionTypeGuids.StartFileGuid,new StringOptionFactory());
			RegisterOption(OptionTypeGuids.EndFileGuid,new StringOptionFactory());
			RegisterOption(OptionTypeGuids.GroupIdGuid,new ArrayListOptionFactory());
			RegisterOption(OptionTypeGuids.HoldLastFrameGuid,new BoolOptionFactory());
			RegisterOption(OptionTypeGuids.ExpirationDateGuid,new DateTimeOptionFactory());
			RegisterOption(OptionTypeGuids.DescriptionGuid,new StringOptionFactory());
			RegisterOption(OptionTypeGuids.JobTypeGuid,new JobTypeOptionFactory());
			RegisterOption(OptionTypeGuids.AlphaCompressionGuid,new IntOptionFactory());
			RegisterOption(OptionTypeGuids.VideoCompressionGuid,new IntOptionFactory());
			RegisterOption(OptionTypeGuids.AlphaInSeperateFile,new BoolOptionFactory());
			RegisterOption(OptionTypeGuids.StoreVideoAlphaSideGuid,new BoolOptionFactory());
			RegisterOption(OptionTypeGuids.BitDepthGuid,new IntOptionFactory());
			RegisterOption(OptionTypeGuids.VideoStandardGuid,new VideoStandardOptionFactory());
			RegisterOption(OptionTypeGuids.FileContentGuid,new FileContentOptionFactory());
            RegisterOption(OptionTypeGuids.CompressionEnabledGuid, new BoolOptionFactory());
            RegisterOption(OptionTypeGuids.PriorityTypeGuid, new IntOptionFactory());
            RegisterOption(OptionTypeGuids.ThumbnailFrameGuid, new LongOptionFactory());
            RegisterOption(OptionTypeGuids.CamioVirtualChannelGuid, new StringOptionFactory());
            RegisterOption(OptionTypeGuids.LoopEnabledGuid, new BoolOptionFactory());
            RegisterOption(OptionTypeGuids.LoopInGuid, new IntOptionFactory());
            RegisterOption(OptionTypeGuids.LoopOutGuid, new IntOptionFactory());
            RegisterOption(OptionTypeGuids.AudioTrackGuid, new IntOptionFactory());
		}

		#region Getters/Setters

		public static OptionMap Instance
		{
			get
			{
				return sInstance;
			}
		}

		public static string OptionConfigFile
		{
			get
			{
				return mOptionConfigFile;
			}
			set
			{
				mOptionConfigFile = value;
			}
		}

		#endregion
		
		/// <summary>
		/// Indexer assignment replaces any factory already held for the same ID instead of
		/// throwing, so the last registration wins.
		/// </summary>
		public void RegisterOption(Guid optionID,IOptionFactory factory)
		{
			mOptionMap[optionID] = factory;
		}
		
		public Option GetOption(Guid optionID,DataRow row)
		{
			// An unregistered ID yields null here, and the call on the next line then throws
			// NullReferenceException.
			IOptionFactory factory = (IOptionFactory)mOptionMap[optionID];

            Option retVal = factory.GetOption(row);

			return retVal;
		}

		public OptionCollection GetOptionsFromXml(string xmlFile)
		{
			OptionCollection retVal = new OptionCollection();
			
			DataSet dataSet = new DataSet();

			dataSet.ReadXml(xmlFile);

			// The file must contain an Option table with OptionId and Value columns; without the
			// table, optionTable is null and the loop throws.
			DataTable optionTable = dataSet.Tables["Option"];

			foreach (DataRow optionRow in optionTable.Rows)
			{
				string optionId = optionRow["OptionId"].ToString();

				// Text that is not a Guid makes this throw FormatException, which aborts the whole
				// load.
				Guid id = new Guid(optionId);

				// Uses the shared Instance rather than this object, so factories registered only
				// on another instance are not consulted here.
				Option theOption = Instance.GetOption(id,optionRow);

				string val = optionRow["Value"].ToString();

				// Each option parses the text itself; a LongOption, for example, keeps its current
				// value when the text does not parse.
				theOption.SetValue(val);

				retVal.AddOption(theOption);
			}

			return retVal;
		}
		
		public string GetOptionsAsXml(OptionCollection theOptions)
		{
			
			try
			{
				string retVal = "";

				return retVal;
			

			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Rereads OptionConfigFile on each call and makes the ID column the primary key so
		/// Rows.Find can match the mnemonic. Duplicate IDs make that assignment throw. An unknown
		/// mnemonic gives a null row, which then throws on the next lookup.
		/// </summary>
		public Option GetOption(string mnemonic) {
			DataSet ds = new DataSet();
			ds.ReadXml(OptionConfigFile);
			DataTable optionTable = ds.Tables["Option"];

			DataColumn[] col = new DataColumn[1];
			col[0] = optionTable.Columns["ID"];
			optionTable.PrimaryKey = col;
			object[] findVals = new object[1];
			findVals[0] = mnemonic;
			DataRow row = optionTable.Rows.Find(findVals);

			string optionIdString = row["OptionId"].ToString();

			Guid OptionId = new Guid(optionIdString);

			// Unlike GetOptionsFromXml, no Value text is applied here; the option holds whatever
			// its factory gave it from the row.
			Option option = GetOption(OptionId, row);

			return option;
		}
	}
}
