// Stand-in for QuickTime's ActiveX control and object model (QTOControlLib, AxQTOControlLib,
// QTOLibrary), which can't be had here. The control opens no movie: a movie has no tracks and no
// duration, so the movie export path converts no audio. The exporter list and event listener list
// hold what is added to them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;



namespace QTOLibrary
{
	public enum QTEventClassesEnum { qtEventClassProgress = 1 }
	public enum QTEventIDsEnum { qtEventExportProgress = 1 }
	public enum QTEventObjectParametersEnum { qtEventParamAmount = 1 }

	public class QTTrack
	{
		public int Duration { get; set; }
		/// <summary>The track's four-character media type, such as "soun" or "vide".</summary>
		public string Type { get; set; }
	}

	public class QTTracks : IEnumerable
	{
		readonly ArrayList mTracks = new ArrayList();
		public int Count { get { return mTracks.Count; } }
		public IEnumerator GetEnumerator() { return mTracks.GetEnumerator(); }
	}

	public class QTMovie
	{
		readonly QTTracks mTracks = new QTTracks();
		public QTTracks Tracks { get { return mTracks; } }
		public int Duration { get { return 0; } }
	}

	public class CFObject
	{
		public string XML { get; set; }
	}

	public class CFObjectClass : CFObject { }

	public class QTEventObject
	{
		readonly Hashtable mParams = new Hashtable();
		public object GetParam(QTEventObjectParametersEnum param) { return mParams[param]; }
	}

	public class QTEventListeners
	{
		readonly ArrayList mListeners = new ArrayList();
		public void Add(QTEventClassesEnum eventClass, QTEventIDsEnum eventID, object target, object data) { mListeners.Add(eventID); }
		public void Remove(QTEventClassesEnum eventClass, QTEventIDsEnum eventID) { mListeners.Remove(eventID); }
	}

	public class QTExporter
	{
		readonly QTEventListeners mListeners = new QTEventListeners();
		public QTEventListeners EventListeners { get { return mListeners; } }
		public string TypeName { get; set; }
		public CFObject Settings { get; set; }
		public int StartTime { get; set; }
		public int EndTime { get; set; }
		public string DestinationFileName { get; set; }
		public bool ShowProgressDialog { get; set; }
		public void SetDataSource(object source) { }
		public void BeginExport() { throw new NotSupportedException("QuickTime export is not available"); }
	}

	public class QTExporters
	{
		readonly ArrayList mExporters = new ArrayList();
		public int Count { get { return mExporters.Count; } }
		public void Add() { mExporters.Add(new QTExporter()); }
		public void Remove(int index) { mExporters.RemoveAt(index - 1); }
		public QTExporter this[int index] { get { return (QTExporter)mExporters[index - 1]; } }
	}

	public class QTQuickTime
	{
		readonly QTExporters mExporters = new QTExporters();
		public QTExporters Exporters { get { return mExporters; } }
	}
}

namespace AxQTOControlLib
{
	public class _IQTControlEvents_QTEventEvent
	{
		public int eventID;
		public QTOLibrary.QTEventObject eventObject;
	}

	public class AxQTControl : Control, ISupportInitialize
	{
		readonly QTOLibrary.QTQuickTime mQuickTime = new QTOLibrary.QTQuickTime();
		QTOLibrary.QTMovie mMovie;
		string mUrl = "";

		public AxHost.State OcxState { get; set; }
		public QTOLibrary.QTQuickTime QuickTime { get { return mQuickTime; } }
		public QTOLibrary.QTMovie Movie { get { return mMovie; } }

		public string URL
		{
			get { return mUrl; }
			set { mUrl = value ?? ""; mMovie = mUrl.Length > 0 ? new QTOLibrary.QTMovie() : null; }
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace Renlerix.QTServices
{
	/// <summary>
	/// Descriptions of a QuickTime movie's tracks (the helper over the QuickTime object model).
	/// </summary>
	public static class QuicktimeMovieUtility
	{
		public static string GetTrackTypeCodeString(QTOLibrary.QTTrack track)
		{
			return track.Type ?? "";
		}

		public static string GetTrackSummary(QTOLibrary.QTTrack track)
		{
			return "Track type " + GetTrackTypeCodeString(track) + ", duration " + track.Duration;
		}
	}
}
