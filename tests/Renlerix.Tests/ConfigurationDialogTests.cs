/*
 * Tests the configuration dialog base and the configuration store. One test builds a two-page
 * dialog and clicks the explorer bar to swap the page shown. The other saves twice, and the second
 * save fails while a value is written.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Renlerix.Isq.Utilities.Configuration;
using Xunit;

namespace Renlerix.Tests
{
	public class ConfigurationDialogTests
	{
		/// <summary>
		/// One group of two items, of which only the first has an image; General is shown from the
		/// start.
		/// </summary>
		private class TwoPageDialog : Dialog
		{
			public readonly DialogControl General = new DialogControl("General");
			public readonly DialogControl Network = new DialogControl("Network");

			public TwoPageDialog()
			{
				ItemGroup group = new ItemGroup("Application");
				group.AddItem(new Item("General", General, new Bitmap(16, 16)));
				group.AddItem(new Item("Network", Network));
				AddItemGroup(group);
				ShowDialogControl(General);
			}
		}

		[Fact]
		public void ClickOnAnItemShowsItsPage()
		{
			using (TwoPageDialog dialog = new TwoPageDialog())
			{
				dialog.Show();
				UltraExplorerBar bar = FindBar(dialog);
				Assert.NotNull(dialog.General.Parent);

				// The bar lays out a 24 pixel group header, then a 22 pixel row per item.
				typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 20, 24 + 22 + 10, 0) });

				// A page is parented only while it is shown, so Network gains a parent and General
				// loses its parent.
				Assert.NotNull(dialog.Network.Parent);
				Assert.Null(dialog.General.Parent);
			}
		}

		private enum TestSetting { Name, Broken }

		private class TestConfiguration : Configuration<TestSetting>
		{
			public void Set(TestSetting setting, object value) { SetSetting(setting, value); }
		}

		/// <summary>
		/// Its ToString throws, so writing this value makes the save fail part way through.
		/// </summary>
		private class Unwritable
		{
			public override string ToString() { throw new IOException("disk full"); }
		}

		/// <summary>
		/// A save that fails part way returns false and leaves the saved file as it was, with no
		/// temporary file behind.
		/// </summary>
		[Fact]
		public void FailedSaveKeepsTheSavedFile()
		{
			// A fresh GUID in N format gives a file name that no other run uses.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cfg");
			TestConfiguration config = new TestConfiguration();
			config.FileName = file;
			config.Set(TestSetting.Name, "first");
			Assert.True(config.Save());
			string saved = File.ReadAllText(file);

			config.Set(TestSetting.Name, "second");
			config.Set(TestSetting.Broken, new Unwritable());

			Assert.False(config.Save());
			Assert.Equal(saved, File.ReadAllText(file));
			Assert.False(File.Exists(file + ".tmp"));
			File.Delete(file);
		}

		/// <summary>
		/// Looks only at the direct children of parent and returns null when none of them is an
		/// explorer bar.
		/// </summary>
		private static UltraExplorerBar FindBar(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				if (child is UltraExplorerBar)
					return (UltraExplorerBar)child;
			}
			return null;
		}
	}
}
