/*
 * Fills a record list with one audio element for each slot up to the maximum, and saves or loads
 * their settings under the "Audio" subkey of the given settings key.
 */
namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	using System.Windows.Forms;
	using Star.SettingsXpress;
	using Renlerix.Solsavel.Shared.RepositoryCommon;

	/// <summary>
	/// The audio inputs to record (the audio twin of VideoRecordControl): one audio element a
	/// track, its settings kept under the key "Audio".
	/// </summary>
	public class AudioRecordControl : ElementRecordControl
	{
		protected const string AudioXML = "Audio";

		#region Constructors

		public AudioRecordControl(int maxElements) : base(maxElements, new AudioOptions())
		{
			mInputsPerTrack = 1;
			AddInputToList();
		}

		public AudioRecordControl(int maxElements, BasicItemOptions control) : base(maxElements, control)
		{
			mInputsPerTrack = 1;
			AddInputToList();
		}

		#endregion

		public override void SaveConfig(SettingsKey key, string theConfigurationFilePath)
		{
			int numInputs = lstElements.Items.Count;
			// With an empty list nothing is written, not even the subkey.
			if (numInputs > 0)
				SaveInfo(key.CreateSubKey(AudioXML), numInputs);
		}

		public override void LoadConfig(SettingsKey key, string theConfigurationFilePath)
		{
			// Loading also goes through CreateSubKey, and is skipped when the list is empty.
			if (lstElements.Items.Count > 0)
				LoadInfo(key.CreateSubKey(AudioXML));
		}

		protected override void AddInputToList()
		{
			AudioElement element;
			RecordBundle bundle;
			// Slot x is paired with GetTrack(x), so a maximum of 4 gives four bundles for x = 0 to
			// 3. Each element is named after its bundle's text.
			for (int x = 0; x < mMaxElements; x++)
			{
				element = new AudioElement();
				bundle = new RecordBundle(element, GetTrack(x));
				element.Name = bundle.ToString();
				lstElements.Items.Add(bundle);
			}
		}
	}
}
