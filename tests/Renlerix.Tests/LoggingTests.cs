/*
 * Tests the managed object repository and the logging factories registered in it. A minimal
 * IManagedObject shows that a list keeps repeated IDs and that a lookup returns the first one
 * added. The logging test reads the factory that both logging parts register there and checks how
 * the logger it creates behaves when the licence is refused.
 */
using Renlerix;
using Renlerix.Logging;
using Xunit;

// The parts keep process-wide state (the managed object repository, remoting channels, the
// system definer), so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renlerix.Tests
{
	public class LoggingTests
	{
		/// <summary>
		/// Holds an ID and a name fixed at construction and reports itself as its own managed
		/// object.
		/// </summary>
		private class NamedObject : IManagedObject
		{
			public NamedObject(string id, string name)
			{
				MOID = id;
				MOName = name;
			}

			public void ShuttingDown()
			{
			}

			public object ManagedObject
			{
				get { return this; }
			}

			public string MOName { get; private set; }

			public bool Create()
			{
				return false;
			}

			public string MOID { get; private set; }

			public bool Local
			{
				get { return true; }
			}
		}

		[Fact]
		public void RepositoryFindsTheFirstOfARepeatedIDAndKeepsListsApart()
		{
			// The repository is process-wide, so the list names and IDs used here must not clash
			// with those in other tests.
			var repository = ManagedObjectRepository.Instance;
			var first = new NamedObject("id-1", "first");
			repository.AddManagedObject("TestList", first);
			repository.AddManagedObject("TestList", new NamedObject("id-1", "second"));
			repository.AddManagedObject("OtherList", new NamedObject("id-2", "other"));

			Assert.Same(first, repository.GetManagedObjectByID("TestList", "id-1"));
			Assert.Equal(2, repository.GetManagedObjectList("TestList").Count);
			Assert.Null(repository.GetManagedObjectByID("TestList", "id-2"));
			// A list that was never added to gives an empty list, not null.
			Assert.Empty(repository.GetManagedObjectList("NoSuchList"));

			repository.RemoveManagedObject("TestList", first);
			// Once the first object is removed, the second object with the same ID is found.
			Assert.Equal("second", repository.GetManagedObjectByID("TestList", "id-1").MOName);
		}

		[Fact]
		public void FactoryGivesTheITechLoggerWhoseRefusedLicenceEndsInFalse()
		{
			// Both logging parts register a factory under the same list and MOID.
			Renlerix.Utility.Logging.Logger.LogInfo("m", "c", "registers the other factory");
			// The Utility call above runs first, so both factories are registered before this
			// lookup.
			ILogger logger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("Module", "Case");

			Assert.IsType<Renlerix.Logging.ITechLogger.Logger>(logger);
			Assert.IsType<Renlerix.Utility.Logging.LoggerFactory>(Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo());
			// Each log call returns false because the licence is refused, and ShowLogFile throws a
			// LoggingException.
			Assert.False(logger.LogInfo("refused"));
			Assert.False(logger.LogException(new System.InvalidOperationException("refused")));
			Assert.Throws<Renlerix.Utility.Logging.LoggingException>(() => Renlerix.Logging.ITechLogger.Logger.ShowLogFile());
		}
	}
}
