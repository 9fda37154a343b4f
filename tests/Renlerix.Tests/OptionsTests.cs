/*
 * Checks several utility pieces in isolation: drop-frame timecode arithmetic, the option
 * collection's clone, merge and binary round trip, the file-group list's drawing, the server
 * address picker's port, bitmap resizing and pixel extraction, and option translation from an XML
 * map. The `Add` helper gives each option a fresh `Guid`, a name and a value, so the tests can
 * look options up by id after copying or serializing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Renlerix.Communications;
using Renlerix.Isq.Utilities.Extensions._System._Drawing;
using Renlerix.Utility.ListBoxEx;
using Renlerix.Utility.Options;
using Renlerix.Utility.Options.Translation;
using Xunit;

namespace Renlerix.Tests
{
	public class OptionsTests
	{
		/// <summary>
		/// Passed to `StringListOption` as a type, so the option's value "Fast" is one of this
		/// enum's names.
		/// </summary>
		private enum Speed
		{
			Slow,
			Fast
		}

		/// <summary>
		/// Sets id, name and value before adding the option, and returns it with its own type so a
		/// caller can keep its `OptionId` for lookups in copies.
		/// </summary>
		private static T Add<T>(OptionCollection theCollection, T theOption, string theName, object theValue) where T : IOption
		{
			theOption.OptionId = Guid.NewGuid();
			theOption.Name = theName;
			theOption.SetValue(theValue);
			theCollection.AddOption(theOption);
			return theOption;
		}

		[Fact]
		public void TimeCodeConvertsFramesTextAndSamplesAtADropFrameRate()
		{
			Renlerix.Utility.TimeCode theCode = new Renlerix.Utility.TimeCode();
			theCode.FrameRate = Renlerix.Utility.TimeCode.FrameRates.TC2997Drop;
			// With two frame numbers dropped at minute 1, the 1800 frames of 00:00:00;00 to
			// 00:00:59;29 are followed by frame ;02, not ;00.
			theCode.Frames = 1800;
			Assert.Equal("00:01:00;02", theCode.TimeCodeString);
			// Ten minutes drop two frames in each of nine minutes (minute 10 keeps its frames): 10
			// × 1800 − 9 × 2 = 17982.
			theCode.TimeCodeString = "00:10:00;00";
			Assert.Equal(17982, theCode.Frames);
			// 1001/30000 s a frame at 48 kHz: 5 frames are 8008 samples; 8010 leaves 2 over.
			theCode.Samples = 8010;
			Assert.Equal(5, theCode.Frames);
			Assert.Equal(2, theCode.SampleRemainder);
			// A bare 29.97 maps to the `NTSC` member, not to `TC2997Drop`.
			Assert.Equal(Renlerix.Utility.TimeCode.FrameRates.NTSC, Renlerix.Utility.TimeCode.GetFrameRateAsEnum(29.97));
		}

		[Fact]
		public void OptionCollectionSurvivesCloneMergeAndBinaryRoundTrip()
		{
			OptionCollection theOptions = new OptionCollection();
			Add(theOptions, new StringOption(), "Title", "News");
			Add(theOptions, new IntOption(), "Count", 7);
			Add(theOptions, new DoubleOption(), "Gain", 1.5);
			Add(theOptions, new BoolOption(), "Loop", true);
			// Text comes as hex, as SimpleOptionDescriptor hands it on.
			Add(theOptions, new ColorOption(), "Back", Color.White).SetValue("#102030");
			Add(theOptions, new DirectoryOption(), "Folder", "/tmp");
			// "Fast" must name a member of `Speed`, the type that supplies this option's choices.
			StringListOption theSpeed = Add(theOptions, new StringListOption(typeof(Speed)), "Speed", "Fast");
			FileGroupOption theFiles = Add(theOptions, new FileGroupOption(), "Files", "/tmp/a.wav");
			// The comma text becomes a list of two strings, as asserted on the copy below.
			ArrayListOption theGroups = Add(theOptions, new ArrayListOption(), "Groups", "1,2");
			Add(theOptions, new ByteArrayOption(), "Logo", new byte[] { 1, 2, 3 });
			theOptions.OptionCollectionType = "Playlist";

			OptionCollection theClone = theOptions.Clone();
			Assert.Equal(theOptions.Count, theClone.Count);
			// A `Differences` count of zero means the clone matches the source option by option.
			Assert.Equal(0, theOptions.Differences(theClone).Count);

			OptionCollection theExtra = new OptionCollection();
			Add(theExtra, new LongOption(), "Duration", 250L);
			// The extra option has its own new id, so `Merge` adds it, giving one more than the
			// source.
			theClone.Merge(theExtra);
			Assert.Equal(theOptions.Count + 1, theClone.Count);

			BinaryFormatter theFormatter = new BinaryFormatter();
			MemoryStream theStream = new MemoryStream();
			// `BinaryFormatter` throws if any object in the graph is not serializable, so this
			// covers every option type added above.
			theFormatter.Serialize(theStream, theClone);
			theStream.Position = 0;
			OptionCollection theCopy = (OptionCollection)theFormatter.Deserialize(theStream);

			Assert.Equal(theClone.Count, theCopy.Count);
			Assert.Equal(0, theClone.Differences(theCopy).Count);
			// The copy still finds each option by the id it was given before cloning and
			// serializing.
			Assert.Equal("Fast", theCopy[theSpeed.OptionId].ToString());
			Assert.Equal("/tmp/a.wav", ((FileGroupOption)theCopy[theFiles.OptionId]).SelectedFilePath);
			Assert.Equal(new ArrayList { "1", "2" }, ((ArrayListOption)theCopy[theGroups.OptionId]).Value);
			// `FromArgb` with three values is opaque, so the hex text with no alpha part must
			// parse to a fully opaque colour.
			Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30), theCopy.FindByName("Back").OptionValue);
			Assert.Equal("Playlist", theCopy.OptionCollectionType);
		}

		[Fact]
		public void FileGroupListDrawsEveryFile()
		{
			// The file-group editor's list, as it drops down with two files, the first selected.
			List<SelectableListItem> theFiles = new List<SelectableListItem> { new SelectableListItem("/tmp/a.wav", "a.wav", true), new SelectableListItem("/tmp/b.wav", "b.wav") };
			using (Form theForm = new Form())
			{
				FileGroupListBox theEditor = new FileGroupListBox(theFiles);
				theForm.Controls.Add(theEditor);
				theForm.Show();
				ListBox theList = null;
				foreach (Control theControl in theEditor.Controls)
					theList = theList ?? theControl as ListBox;
				using (Bitmap theImage = new Bitmap(theList.Width, theList.Height))
				{
					theList.DrawToBitmap(theImage, new Rectangle(Point.Empty, theImage.Size));
					// Rows are 20 pixels high: the selected one highlighted, the other plain.
					Assert.Equal(SystemColors.Highlight.ToArgb(), theImage.GetPixel(theList.Width - 30, 10).ToArgb());
					Assert.Equal(SystemColors.Window.ToArgb(), theImage.GetPixel(theList.Width - 30, 30).ToArgb());
				}
			}
		}

		[Fact]
		public void ServerAddressPickerKeepsTheGivenPort()
		{
			// A caller hands the picker a connection on another port than the box's default.
			Connection theConnection = new Connection("localhost", AddressType.ServerName);
			theConnection.Port = 6000;
			using (ServerAddressControl thePicker = new ServerAddressControl())
			{
				thePicker.Connection = theConnection;
				// Assigning the connection must not reset its port to the control's own default.
				Assert.Equal(6000, thePicker.Connection.Port);
			}
		}

		[Fact]
		public void ResizeWithoutAnAnchorGivesTheSizeAskedFor()
		{
			using (Bitmap theSource = new Bitmap(100, 50))
			using (Bitmap theResult = theSource.Resize(40, 40, _Bitmap.AspectRatioAnchors.None))
				Assert.Equal(new Size(40, 40), theResult.Size);
		}

		[Fact]
		public void PixelBytesOfARegionLeaveOutTheRowPadding()
		{
			// Rows of three 24-bit pixels take 9 bytes, padded to 12 in the bitmap.
			using (Bitmap theSource = new Bitmap(3, 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
			{
				theSource.SetPixel(0, 1, Color.FromArgb(10, 20, 30));
				byte[] theBytes = theSource.GetPixelBytes(System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				// Two rows of 9 bytes each: 18, not the bitmap's padded 2 × 12.
				Assert.Equal(18, theBytes.Length);
				// Row 1 starts at byte 9, and 24-bit pixels are stored blue, green, red, so (10,
				// 20, 30) reads back as 30, 20, 10.
				Assert.Equal(new byte[] { 30, 20, 10 }, new byte[] { theBytes[9], theBytes[10], theBytes[11] });
			}
		}

		[Fact]
		public void TranslatorReIdsAndRenamesMappedOptions()
		{
			OptionCollection theOptions = new OptionCollection();
			IntOption theLength = new IntOption();
			// A fixed id, so the translation file can key on it; this option has no name of its
			// own.
			theLength.OptionId = new Guid("11111111-0000-0000-0000-000000000001");
			theLength.SetValue(125);
			theOptions.AddOption(theLength);
			// Its random id matches no entry in the map, so it passes through unchanged.
			Add(theOptions, new StringOption(), "Unmapped", "kept");

			OptionCollection theResult;
			// The XML is read from the `Data` folder under the test output directory, so it must
			// be copied there with the build.
			using (Stream theXml = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "OptionTranslation.xml")))
			{
				theResult = new OptionCollectionTranslator(theXml).GenerateTranslatedCollection(theOptions);
			}

			IOption theTranslated = theResult[new Guid("22222222-0000-0000-0000-000000000002")];
			Assert.Equal("Clip length", theTranslated.Name);
			Assert.Equal(125, theTranslated.OptionValue);
			Assert.Equal(80, theTranslated.ColumnData.DefaultWidth);
			Assert.True(theTranslated.ColumnData.GetColumnVisible(OptionTableType.Summary));
			Assert.Equal("kept", theResult.FindByName("Unmapped").OptionValue);
			// Translation renames and re-ids options but neither adds nor drops any.
			Assert.Equal(2, theResult.Count);
		}
	}
}
