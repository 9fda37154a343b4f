namespace Renlerix.Communications
{
	/// <summary>
	/// The definer of the local system, null until SystemDefiner.SetAsPrototype makes it.
	/// </summary>
	public class SystemInfo
	{
		private static ISystemDefiner mSystemDefiner;

		public static ISystemDefiner SystemDefiner
		{
			get { return mSystemDefiner; }
			set { mSystemDefiner = value; }
		}

		public static string ID
		{
			get { return mSystemDefiner == null ? null : mSystemDefiner.ID; }
		}
	}
}
