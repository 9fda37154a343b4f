using System;
using System.Collections;
using System.Windows.Forms;

namespace Renlerix.Jobframework
{
	/// <summary>
	/// A unit of work submitted to a job list: its ID, name and priority.
	/// </summary>
	[Serializable]
	public class Job
	{
		protected string mJobId = Guid.NewGuid().ToString();
		protected string mName = "";
		protected int mPriority;

		public string JobId { get { return mJobId; } }
		public string Name { get { return mName; } set { mName = value; } }
		public int Priority { get { return mPriority; } set { mPriority = value; } }

		public virtual Job Clone()
		{
			return (Job)MemberwiseClone();
		}
	}

	/// <summary>
	/// Builds the job of an ingest control.
	/// </summary>
	public interface IJobFactory
	{
	}

	/// <summary>
	/// A client's view of a job list: jobs are added in priority order, and a clone shares the
	/// list.
	/// </summary>
	public class JobListAgent
	{
		protected ArrayList mJobs;
		protected bool mPolling;

		public JobListAgent() : this(new ArrayList())
		{
		}

		protected JobListAgent(ArrayList jobs)
		{
			mJobs = jobs;
		}

		public IList GetJobList()
		{
			lock (mJobs.SyncRoot)
				return (IList)mJobs.Clone();
		}

		/// <summary>
		/// Adds the job before the first job of lower priority.
		/// </summary>
		public void AddPrioritizedJob(Job job)
		{
			lock (mJobs.SyncRoot)
			{
				int i = 0;
				while (i < mJobs.Count && ((Job)mJobs[i]).Priority >= job.Priority)
					i++;
				mJobs.Insert(i, job);
			}
		}

		public void StopPolling()
		{
			mPolling = false;
		}

		public JobListAgent Clone()
		{
			return new JobListAgent(mJobs);
		}
	}

	/// <summary>
	/// The batch ingest panel: submits jobs through its agent, reading tags and values from file
	/// names split by the two delimiters.
	/// </summary>
	public class BatchJobControl : UserControl
	{
		public JobListAgent SubmitListAgent { get; set; }
		public char IngestTagDelimeter { get; set; }
		public char IngestValueDelimeter { get; set; }
	}

	/// <summary>
	/// Lists the jobs of an agent's job list.
	/// </summary>
	public class JobListViewControl : UserControl
	{
		public static void ShowJobList(JobListAgent agent)
		{
			Form form = new Form();
			form.Text = "Job Queue";
			ListBox list = new ListBox();
			list.Dock = DockStyle.Fill;
			foreach (Job job in agent.GetJobList())
				list.Items.Add(job.Name);
			form.Controls.Add(list);
			form.Show();
		}
	}
}
