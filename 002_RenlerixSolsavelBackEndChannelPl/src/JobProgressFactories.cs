using System;
using Renlerix.Jobframework;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Tells how a job of this plug-in stands: its state, how far it has come and its message.
	/// </summary>
	public class AltitudeJobProgressFactory : IJobProgressUpdaterFactory
	{
		public virtual string DescribeProgress(Job job)
		{
			JobStatus status = job.Status;
			return String.Format("{0}: {1} {2:0}% {3}", job.Name, status.ProcessState, status.PercentComplete, status.Message).TrimEnd();
		}
	}

	/// <summary>The movie ingest's progress.</summary>
	public class AltitudeMovieJobProgressFactory : AltitudeJobProgressFactory
	{
	}

	/// <summary>The Targa export's progress.</summary>
	public class ImageExportJobProgressFactory : AltitudeJobProgressFactory
	{
	}

	/// <summary>The movie export's progress, also used by the proxy jobs.</summary>
	public class MovieExportJobProgressFactory : AltitudeJobProgressFactory
	{
	}
}
