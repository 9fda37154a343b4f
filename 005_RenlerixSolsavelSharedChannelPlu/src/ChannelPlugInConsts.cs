/*
 * Holds a repository list name, a mapping from the utility frame-rate enum onto the time code
 * editor's frame-rate enum, and a no-argument delegate type.
 */
namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	#region [ ChannelPlugInConsts ]

	public class ChannelPlugInConsts 
	{
		public const string ManagedObjectRepoListName = "ChannelPlugIns";
        /// <summary>
        /// Converts the group frame rate to the time code editor frame rate
        /// </summary>
        /// <param name="groupFrameRate">the frame rate of the group</param>
        /// <returns>the matching time code editor frame rate, NTSC if unknown</returns>
        public static Renlerix.TimeCode.TimeCodeEditor.TCFrameRate TimeCodeEnumConversion(Renlerix.Utility.TimeCode.FrameRates groupFrameRate)
        {
            // Each listed group rate maps to the editor member of the same name, so a rate added
            // to the utility enum without a case here falls through to the default.
            switch (groupFrameRate)
            {
                case Renlerix.Utility.TimeCode.FrameRates.FR_FILM:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_FILM;
                case Renlerix.Utility.TimeCode.FrameRates.FR_PAL:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_PAL;
                case Renlerix.Utility.TimeCode.FrameRates.FR_FRAMECOUNT:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_FRAMECOUNT;
                case Renlerix.Utility.TimeCode.FrameRates.FR_NDF_2997:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_NDF_2997;
                case Renlerix.Utility.TimeCode.FrameRates.FR_NTSC:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_NTSC;
                case Renlerix.Utility.TimeCode.FrameRates.FR_NDF_23976:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_NDF_23976;
                case Renlerix.Utility.TimeCode.FrameRates.FR_DF_59_94:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_DF_59_94;
                case Renlerix.Utility.TimeCode.FrameRates.FR_DF_29_97:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_DF_29_97;
                case Renlerix.Utility.TimeCode.FrameRates.FR_NDF_5994:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_NDF_5994;
                // Any other value, including an integer cast to the enum, comes back as NTSC
                // instead of throwing, so callers cannot tell an unmapped rate from a real NTSC
                // one.
                default:
                    return Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.FR_NTSC;
            }
        }
        /// <summary>
        /// Signature for signals that carry no arguments and return nothing.
        /// </summary>
        public delegate void EventSignal();
	}
	#endregion
}
