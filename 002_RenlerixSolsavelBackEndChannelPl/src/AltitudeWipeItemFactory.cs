/*
 * Builds one AltitudeWipeItem per file directly inside a given directory, returning them in an
 * ArrayList.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	using System.Collections;
	using System.IO;
	using Renlerix.Solsavel.Shared.RepositoryCommon;

	/// <summary>
	/// Factory to create swipe items.
	/// </summary>
	public class AltitudeWipeItemFactory
	{
		
		public AltitudeWipeItemFactory()
		{
		}


		public ArrayList CreateWipeItems(string directory)
		{
			ArrayList items = new ArrayList();

			// GetFiles lists only the top level, so subdirectories are skipped; an empty directory
			// yields an empty list.
			string[] files = Directory.GetFiles(directory);
			for(int i = 0; i < files.Length; i++)
			{
				items.Add(new AltitudeWipeItem(files[i]));
			}
			return items;
		}


	}

}
