/*
 * Exports the sound tracks of a QuickTime movie to WAV files through a hosted QuickTime ActiveX
 * control and reports what was produced. convertAudio loads the job's start file and walks its
 * tracks. For each sound track with a positive duration, it sets up an exporter, starts the
 * export, and then calls CreateAudioElement. CreateAudioElement removes that exporter, reads the
 * written WAV file and appends an AudioElement to the shared audioElements list. The list is
 * cleared at the start of each conversion, and a copy is passed to onAudioConvert from a finally
 * block, so subscribers are notified even after an error.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Utility;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Summary description for AudioConverterControl.
	/// </summary>
	public class AudioConverterControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each track's type code is lower-cased and compared against these codes; the sound code
		/// decides which tracks get exported.
		/// </summary>
		const string soundTypeCode = "soun";
		const string videoTypeCode = "vide";

		// Control declarations
		private AxQTOControlLib.AxQTControl axQTControl1;

		/// <summary>
		/// Optional exporter settings file located beside the application executable.
		/// </summary>
		private string waveSettingXML;
		/// <summary>
		/// Destination of the latest export, handed from convertAudio to CreateAudioElement.
		/// </summary>
		private string audioPath;
		/// <summary>
		/// Results of the current conversion, shared between convertAudio and CreateAudioElement.
		/// </summary>
		private ArrayList audioElements;

		/// <summary>
		/// Kept so CreateAudioElement can name and describe each element after the job.
		/// </summary>
		private AltitudeMovieJob movieJob;
 
		// Event delagates
		public delegate void audioConversionDelegate(ArrayList aElements);
		/// <summary>
		/// Handlers receive a clone of audioElements rather than the live list.
		/// </summary>
		public event audioConversionDelegate onAudioConvert;

        private ILogger mLogger;

		// Contructors and Destructors
		private System.ComponentModel.IContainer components;

		public AudioConverterControl()
		{
			InitializeComponent();

			waveSettingXML = Path.Combine(System.Windows.Forms.Application.StartupPath, "QTWaveSettings.xml");
            mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("AltitudePlugin", "AudioConverter");
			audioElements = new ArrayList();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// required for designer support.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioConverterControl));
            this.axQTControl1 = new AxQTOControlLib.AxQTControl();
            ((System.ComponentModel.ISupportInitialize)(this.axQTControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // axQTControl1
            // 
            this.axQTControl1.Enabled = true;
            this.axQTControl1.Location = new System.Drawing.Point(16, 17);
            this.axQTControl1.Name = "axQTControl1";
            this.axQTControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axQTControl1.OcxState")));
            this.axQTControl1.Size = new System.Drawing.Size(113, 118);
            this.axQTControl1.TabIndex = 0;
            // 
            // AudioConverterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axQTControl1);
            this.Name = "AudioConverterControl";
            ((System.ComponentModel.ISupportInitialize)(this.axQTControl1)).EndInit();
            this.ResumeLayout(false);
	
		}

	    #region public functions
	    public void convertAudio(AltitudeMovieJob ajob, string audioOutputPath)
		{
			int movieTrackCount = 0;
			int movieTrackOn = 0;

			try
			{
                // Without this, elements from a previous movie would be reported again.
                audioElements.Clear();

                ArrayList trackDurations = new ArrayList();

                movieJob = ajob;
                // Assigning the URL loads the movie into the control, so Movie and its Tracks
                // reflect this file.
                axQTControl1.URL = ajob.StartFile;
				QTOLibrary.QTTracks qtTracks = axQTControl1.Movie.Tracks;
				System.Collections.IEnumerator qtTrackEnum = qtTracks.GetEnumerator();


				String summary2;

				mLogger.LogInfo("Number of tracks in movie '" + ajob.StartFile + "': " + qtTracks.Count);
				while (qtTrackEnum.MoveNext())
				{
					QTOLibrary.QTTrack qtTrack = (QTOLibrary.QTTrack) qtTrackEnum.Current;
    				
					trackDurations.Add(qtTrack.Duration);

					summary2 = Renlerix.QTServices.QuicktimeMovieUtility.GetTrackSummary(qtTrack);

					mLogger.LogInfo(summary2);

					if (Renlerix.QTServices.QuicktimeMovieUtility.GetTrackTypeCodeString(qtTrack).ToLower() == soundTypeCode)
					{
						if(qtTrack.Duration > 0)
						{
                            ///////////////////////////////////
                            ///  Convert audio to wav file ///
                            /////////////////////////////////
                            QTOLibrary.QTQuickTime qt = axQTControl1.QuickTime;

                            // The exporter collection is indexed from 1 here. One exporter is
                            // added when none exists so index 1 is valid. CreateAudioElement
                            // removes it again, so each sound track gets a fresh exporter.
                            if (qt.Exporters.Count == 0)
                            { qt.Exporters.Add(); }


                            QTOLibrary.QTExporter export = qt.Exporters[1];

                            // Subscribes to export progress events, which arrive in
                            // axQTControl1_QTEvent; CreateAudioElement removes this listener.
                            export.EventListeners.Add(
                                            QTOLibrary.QTEventClassesEnum.qtEventClassProgress,
                                            QTOLibrary.QTEventIDsEnum.qtEventExportProgress,
                                            null,
                                            null);


                            export.SetDataSource(qtTrack);
                            export.TypeName = "Wave";

                            // When the settings file is absent, the exporter keeps its default
                            // Wave settings.
                            if (File.Exists(waveSettingXML))
                            {
                                StreamReader sr = new StreamReader(waveSettingXML);
                                QTOLibrary.CFObject o = new QTOLibrary.CFObjectClass();
                                o.XML = sr.ReadToEnd();
                                export.Settings = o;
                                sr.Close();
                            }


                            export.StartTime = (int)0;
                            // The export range runs from zero to the full movie duration, not the
                            // track's own duration.
                            export.EndTime = axQTControl1.Movie.Duration;



                            // A GUID name keeps exports from different tracks and runs from
                            // overwriting each other.
                            string tempFilename = System.Guid.NewGuid().ToString() + ".wav";

                            // The secondary drive is used only when secondary storage is enabled
                            // and Creation is SecondaryAvailabilityOnly; every other case writes
                            // to the primary drive.
                            string outputFileName = BasicItem.SecondaryStorageEnabled
                                ? (BasicItem.Creation == OperationalBehavior.SecondaryAvailabilityOnly
                                    ? Path.Combine(AudioElement.SecondaryDrive, tempFilename)
                                    : Path.Combine(AudioElement.Drive, tempFilename))
                                : Path.Combine(AudioElement.Drive, tempFilename);

                            export.DestinationFileName = outputFileName;
                            audioPath = export.DestinationFileName;

                            export.ShowProgressDialog = false;

                            export.BeginExport();
							// CreateAudioElement reads the file at audioPath that this export
							// writes.
							CreateAudioElement();
							movieTrackCount++;
						} // if(qtTrack.Duration > 0)
					}

					movieTrackOn++;
				}
                // Clearing the URL unloads the movie from the control.
                axQTControl1.URL = "";
			} 
			catch (Exception e)
			{
                // Errors are logged rather than rethrown, so elements built before the failure are
                // still reported.
                mLogger.LogException(e);
			}
			finally
			{
				// The clone gives handlers a snapshot that the next call's Clear does not affect.
				onAudioConvert((ArrayList) audioElements.Clone());
			}
		}
		#endregion

        public void axQTControl1_QTEvent(object sender, AxQTOControlLib._IQTControlEvents_QTEventEvent e)
        {
            int progressValue;
            // Only export progress events are examined; other event IDs fall through.
            switch (e.eventID)
            {
                case (int)QTOLibrary.QTEventIDsEnum.qtEventExportProgress:
                    progressValue = Convert.ToInt32(e.eventObject.GetParam(
                                    QTOLibrary.QTEventObjectParametersEnum.qtEventParamAmount));
                    if (progressValue == 100)
                    {
                    }
                    break;
            }
        }

		#region Audio converting functions
		public void CreateAudioElement()
		{
			try
			{
				// Undoes the listener and exporter set up in convertAudio, so the next sound track
				// starts with a new exporter at index 1.
				axQTControl1.QuickTime.Exporters[1].EventListeners.Remove(
								QTOLibrary.QTEventClassesEnum.qtEventClassProgress,
								QTOLibrary.QTEventIDsEnum.qtEventExportProgress);


				axQTControl1.QuickTime.Exporters.Remove(1);
                // The sample count, rate, width and channel count of the AudioElement all come
                // from this WAV file.
                WaveFile a = new Renlerix.Utility.WaveFile(audioPath);
                a.Read();

                AudioElement aedit = new Renlerix.Solsavel.Shared.RepositoryCommon.AudioElement();
                aedit.Name = movieJob.Name;
                aedit.Description = movieJob.GroupDescription;
                aedit.Samples = a.NumSamples;
                aedit.SamplesPerSecond = a.SamplesPerSecond;
                aedit.SampleWidth = a.SampleWidth;
                aedit.Tracks = a.NumChannels;
                aedit.Filename = audioPath;

                audioElements.Add(aedit);
				}
			catch (Exception e)
			{
                // On failure, no element is added for this track, but convertAudio continues with
                // the remaining tracks.
                mLogger.LogException(e);
			}

		}
		#endregion

    }
}
