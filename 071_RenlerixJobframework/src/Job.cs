using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using Renlerix.Utility.Options;

namespace Renlerix.Jobframework
{
	/// <summary>
	/// The states of a job. The processors name them in two sets; each pair is one state.
	/// </summary>
	public enum ProcessState
	{
		Setup, Pending = Setup,
		Processing, Active = Processing,
		Stopped, Cancelled = Stopped,
		Done, Complete = Done,
		Invalid, Failed = Invalid, Aborted = Invalid,
		StopProcessing, PendingCancel = StopProcessing, Cancelling = StopProcessing, Aborting = StopProcessing,
		Started = Processing, Completed = Done
	}

	/// <summary>
	/// The IDs of the job types (the ingest ID is JobTypeOption's "AI").
	/// </summary>
	public class JobTypeGuids
	{
		public static readonly Guid AltitudeIngestJobGuid = new Guid("{33281664-5717-486f-861F-4F8114F242B8}");
		public static readonly Guid AltitudeMovieJobGuid = new Guid("{2C3C5E0B-5C51-4C7C-9B0C-1B1A4E7A6D01}");
		public static readonly Guid ImageExportJobGuid = new Guid("{6A7C2E59-0B0D-4F57-8D5A-3B8E3C1F2D02}");
		public static readonly Guid MovieExportJobGuid = new Guid("{9E4B7A2C-3D6F-4B1E-A0C9-5F2D8E6B4A03}");
		public static readonly Guid VideoProxyJobGuid = new Guid("{B1D3F5A7-C9E1-4A2B-8C4D-6E8F0A2B4C04}");
		public static readonly Guid GroupProxyJobGuid = new Guid("{D5F7A9B1-E3C5-4D6E-9F0A-1B3C5D7E9F05}");
	}

	/// <summary>
	/// A job's own part of its status, such as a thumbnail.
	/// </summary>
	[Serializable]
	public class StatusObject
	{
		public virtual StatusObject Clone()
		{
			return new StatusObject();
		}
	}

	/// <summary>
	/// Where a job is: its state, how far it has come and its last message.
	/// </summary>
	[Serializable]
	public class JobStatus
	{
		public string JobId;
		public ProcessState ProcessState = ProcessState.Setup;
		public string Message = "";
		public float PercentComplete;
		public StatusObject StatusObject = new StatusObject();

		public JobStatus(string jobId)
		{
			JobId = jobId;
		}

		public JobStatus Clone()
		{
			JobStatus clone = (JobStatus)MemberwiseClone();
			clone.StatusObject = StatusObject == null ? null : StatusObject.Clone();
			return clone;
		}
	}

	/// <summary>
	/// A job's processing state beside its status (the step it is on).
	/// </summary>
	[Serializable]
	public class JobState
	{
		public int Step;

		public JobState Clone()
		{
			return (JobState)MemberwiseClone();
		}
	}

	/// <summary>
	/// A unit of work submitted to a job list: its ID, type, name, priority and status. Its settings
	/// can be changed only while it waits to be set up.
	/// </summary>
	[Serializable]
	public class Job
	{
		protected string mJobId = Guid.NewGuid().ToString();
		protected Guid mJobTypeId;
		protected string mName = "";
		protected int mPriority;
		protected string mSource = "";
		protected string mJobCreator = "";
		protected JobStatus mStatus;
		protected JobState mState = new JobState();

		public Job()
		{
			mStatus = new JobStatus(mJobId);
		}

		public string JobId { get { return mJobId; } set { mJobId = value; mStatus.JobId = value; } }
		public Guid JobType { get { return mJobTypeId; } set { mJobTypeId = value; } }
		public string Name { get { return mName; } set { mName = value; } }
		public int Priority { get { return mPriority; } set { mPriority = value; } }
		public string Source { get { return mSource; } set { mSource = value; } }
		public JobStatus Status { get { return mStatus; } set { mStatus = value; } }
		public JobState State { get { return mState; } set { mState = value; } }
		public bool IsEditable { get { return mStatus.ProcessState == ProcessState.Setup; } }

		public virtual Job Clone()
		{
			Job clone = (Job)MemberwiseClone();
			clone.mStatus = mStatus.Clone();
			clone.mState = mState.Clone();
			return clone;
		}
	}

	/// <summary>
	/// Builds a job from its options.
	/// </summary>
	public interface IJobFactory
	{
		Job BuildJob(OptionCollection options);
	}

	/// <summary>
	/// Runs the jobs of its type from the list its agent watches.
	/// </summary>
	public interface IJobProcessor
	{
		void Start();
		bool Busy { get; }
		bool ValidateJob(Job j);
		void ProcessJob(Job jobToProcess);
		void Shutdown();
		JobListAgent Agent { set; }
	}

	/// <summary>
	/// Tells how a job of its type stands, for the job list's view.
	/// </summary>
	public interface IJobProgressUpdaterFactory
	{
		string DescribeProgress(Job job);
	}

	/// <summary>
	/// The ingest and the export processors ask whether it is done before closing.
	/// </summary>
	public interface IShutDownManagement
	{
		bool CanShutDown();
		void PrepareToShutDown();
	}

	public class JobArgs : EventArgs
	{
		public readonly Guid JobType;

		public JobArgs(Guid jobType)
		{
			JobType = jobType;
		}
	}

	public delegate void ListChangedEventHandler(object sender, EventArgs e);
	public delegate void JobListChanged(Guid jobType);

	/// <summary>
	/// The jobs of this system (ManagedObjectRepository list "JobList List"), in priority order.
	/// Every added or updated job is told through Changed with its type. The clip server publishes
	/// it for its clients, which get the jobs by value.
	/// </summary>
	public class JobList : MarshalByRefObject, IEnumerable, IManagedObject
	{
		public const string ListName = "JobList List";
		public const string ID = "2333658B-79AD-485c-BE0A-5063696CFD95";

		protected ArrayList mJobs = new ArrayList();

		public event JobListChanged Changed;

		public int Count { get { lock (mJobs.SyncRoot) return mJobs.Count; } }
		public IEnumerator GetEnumerator() { return ((ArrayList)mJobs.Clone()).GetEnumerator(); }

		/// <summary>The jobs in order, as a plain list (a copy).</summary>
		public static implicit operator ArrayList(JobList list)
		{
			lock (list.mJobs.SyncRoot)
				return (ArrayList)list.mJobs.Clone();
		}

		/// <summary>
		/// Adds the job before the first job of lower priority.
		/// </summary>
		public void Add(Job job)
		{
			lock (mJobs.SyncRoot)
			{
				int i = 0;
				while (i < mJobs.Count && ((Job)mJobs[i]).Priority >= job.Priority)
					i++;
				mJobs.Insert(i, job);
			}
			OnChanged(job.JobType);
		}

		public Job Find(string jobId)
		{
			lock (mJobs.SyncRoot)
				foreach (Job job in mJobs)
					if (job.JobId == jobId)
						return job;
			return null;
		}

		public void UpdateStatus(string jobId, JobStatus status)
		{
			Job job = Find(jobId);
			if (job == null)
				return;
			job.Status = status;
			OnChanged(job.JobType);
		}

		/// <summary>
		/// A copy of the list: each job cloned, so a reader never sees a job change under it.
		/// </summary>
		public JobList Copy()
		{
			JobList copy = new JobList();
			lock (mJobs.SyncRoot)
				foreach (Job job in mJobs)
					copy.mJobs.Add(job.Clone());
			return copy;
		}

		protected void OnChanged(Guid jobType)
		{
			if (Changed != null)
				Changed(jobType);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void ShuttingDown() { }
		public object ManagedObject { get { return this; } }
		public string MOName { get { return ListName; } }
		public bool Create() { return true; }
		public string MOID { get { return ID; } }
		public bool Local { get { return true; } }
	}

	/// <summary>
	/// A client's view of a job list. While it polls, each change of the list is told through
	/// ListChanged (with JobArgs of the changed job's type) on the agent's own thread, in order.
	/// </summary>
	public class JobListAgent
	{
		protected JobList mList;
		protected Queue mChanges = new Queue();
		protected bool mPolling;
		protected Thread mPoller;

		public event ListChangedEventHandler ListChanged;

		public JobListAgent() : this(new JobList())
		{
		}

		/// <summary>
		/// Over a remote list (the server's) the agent adds jobs and reads them; the list's
		/// changes are told only to agents in the list's own process.
		/// </summary>
		public JobListAgent(JobList list)
		{
			mList = list;
			if (!RemotingServices.IsTransparentProxy(list))
				mList.Changed += new JobListChanged(Queue);
		}

		void Queue(Guid jobType)
		{
			lock (mChanges)
			{
				mChanges.Enqueue(jobType);
				Monitor.Pulse(mChanges);
			}
		}

		public JobList GetJobList()
		{
			// A remote list hands out its jobs by value, so it is read as it is.
			return RemotingServices.IsTransparentProxy(mList) ? mList : mList.Copy();
		}

		public JobStatus GetJobStatus(string jobId)
		{
			Job job = mList.Find(jobId);
			return job == null ? null : job.Status.Clone();
		}

		public void UpdateStatus(string jobId, JobStatus status)
		{
			mList.UpdateStatus(jobId, status);
		}

		public void AddPrioritizedJob(Job job)
		{
			mList.Add(job);
		}

		public void StartPolling()
		{
			lock (mChanges)
			{
				if (mPolling)
					return;
				mPolling = true;
			}
			mPoller = new Thread(Poll);
			mPoller.IsBackground = true;
			mPoller.Start();
		}

		void Poll()
		{
			while (true)
			{
				Guid jobType;
				lock (mChanges)
				{
					while (mPolling && mChanges.Count == 0)
						Monitor.Wait(mChanges);
					if (!mPolling)
						return;
					jobType = (Guid)mChanges.Dequeue();
				}
				if (ListChanged != null)
					ListChanged(this, new JobArgs(jobType));
			}
		}

		public void StopPolling()
		{
			lock (mChanges)
			{
				mPolling = false;
				Monitor.PulseAll(mChanges);
			}
		}

		public JobListAgent Clone()
		{
			return new JobListAgent(mList);
		}
	}

	/// <summary>
	/// The job factories by job type (ManagedObjectRepository list "JobFactoryMap List").
	/// </summary>
	public class JobFactoryMap : IManagedObject
	{
		public const string ListName = "JobFactoryMap List";
		public const string ID = "86B105DA-3653-4cb2-9634-0DFE461AC27E";
		protected Hashtable mFactories = Hashtable.Synchronized(new Hashtable());

		public void RegisterFactory(Guid jobType, IJobFactory factory) { mFactories[jobType] = factory; }
		public IJobFactory GetFactory(Guid jobType) { return (IJobFactory)mFactories[jobType]; }

		public void ShuttingDown() { }
		public object ManagedObject { get { return this; } }
		public string MOName { get { return ListName; } }
		public bool Create() { return true; }
		public string MOID { get { return ID; } }
		public bool Local { get { return true; } }
	}

	/// <summary>
	/// The progress factories by job type (ManagedObjectRepository list "JobProgressUpdaterFactoryMap List").
	/// </summary>
	public class JobProgressUpdaterFactoryMap : IManagedObject
	{
		public const string ListName = "JobProgressUpdaterFactoryMap List";
		public const string ID = "4C420966-47C1-417f-936F-09D4B8A82EDC";
		protected Hashtable mFactories = Hashtable.Synchronized(new Hashtable());

		public void RegisterFactory(Guid jobType, IJobProgressUpdaterFactory factory) { mFactories[jobType] = factory; }
		public IJobProgressUpdaterFactory GetFactory(Guid jobType) { return (IJobProgressUpdaterFactory)mFactories[jobType]; }

		public void ShuttingDown() { }
		public object ManagedObject { get { return this; } }
		public string MOName { get { return ListName; } }
		public bool Create() { return true; }
		public string MOID { get { return ID; } }
		public bool Local { get { return true; } }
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
	/// Lists the jobs of an agent's job list. Thumbnails are shown (and so made by the processors)
	/// unless turned off.
	/// </summary>
	public class JobListViewControl : UserControl
	{
		public static bool IsThumbnailEnabled = true;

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
