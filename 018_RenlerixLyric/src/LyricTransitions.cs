/*
 * Defines the fixed set of transition types the lyric channels accept, plus the effect name sent
 * for each one. A static constructor builds five named types that share one template of duration
 * and direction options, and adds a no-transition instance. It then maps each ID to an effect
 * string. TransitionTypes rebuilds an ID-keyed table from that list on every read. GetTransition
 * looks an ID up in that table and hands back a clone, or a no-transition instance when the ID is
 * not found.
 */
using System.Collections;

using Renlerix.Target;
using Renlerix.Utility.Options;

namespace Renlerix.Lyric {
	/// <summary>
	/// Summary description for LyricTransitions.
	/// </summary>
	public class LyricTransitions {
		#region static members 
		public const string LyricTestTransitionID = "D2528666-F503-438f-AE9A-711C3A94ED1D";
		public const string DissolveID = "Dissolve";
		public const string PushID = "Push";
		public const string WipeID = "Wipe";
		public const string HingeID = "Hinge";
		public const string PageTurnID = "Page Turn";
		private static IList LyricSupportedTransitions;
		private static Hashtable mLyricEffectStrings;
		static LyricTransitions() {
			OptionCollection opts = new OptionCollection();
			// Each type below gets its own clone of this option collection, so the types do not
			// share one instance.
			opts.AddOption(TransitionType.DurationPrototype.Clone() as Option);
			opts.AddOption(TransitionType.DirectionProperty.Clone() as Option);
			LyricSupportedTransitions = new ITransitionType[] 
			{
				TransitionType.CreateNewTransitionType(WipeID, WipeID, WipeID, opts.Clone() as OptionCollection),
				TransitionType.CreateNewTransitionType(DissolveID, DissolveID, DissolveID, opts.Clone() as OptionCollection),
				TransitionType.CreateNewTransitionType(PageTurnID, PageTurnID, PageTurnID, opts.Clone() as OptionCollection),
				TransitionType.CreateNewTransitionType(PushID, PushID, PushID, opts.Clone() as OptionCollection),
				TransitionType.CreateNewTransitionType(HingeID, HingeID, HingeID, opts.Clone() as OptionCollection),
				TransitionType.CreateNoTransitionInstance()
			};
			// Only these four IDs are mapped. Push and the no-transition instance have no entry,
			// so GetTransitionString returns null for them.
			mLyricEffectStrings = new Hashtable();
			mLyricEffectStrings[WipeID] = WipeID;
			mLyricEffectStrings[DissolveID] = DissolveID;
			mLyricEffectStrings[PageTurnID] = PageTurnID;
			mLyricEffectStrings[HingeID] = HingeID;
		}

		public static string GetTransitionString(ITransitionType theTransition) {
			if (theTransition == null) {
				return null;
			}
			return mLyricEffectStrings[theTransition.ID] as string;
		}
		#endregion static members

		#region public access
		/// <summary>
		/// A new table is built on each access, so callers can change it without touching the
		/// static list. Hashtable.Add throws if two types share an ID.
		/// </summary>
		public static Hashtable TransitionTypes {
			get {
				Hashtable ret = new Hashtable();
				foreach(ITransitionType type in LyricSupportedTransitions) {
					ret.Add(type.ID, type);
				}
				return ret;
			}
		}

		public ITransitionType GetTransition(string id) {
			ITransitionType type = TransitionTypes[id] as ITransitionType;
			// An unknown ID yields a no-transition instance rather than null.
			if (type == null) {
				// It IS still there.
				return TransitionType.CreateNoTransitionInstance();
			}
			else {
				return type.Clone() as ITransitionType;
			}
		}

		public ITransitionType TestTransition {
			get {
				// If the test ID is not among the registered types, this falls back to the
				// no-transition instance through GetTransition.
				return GetTransition(LyricTestTransitionID);
			}
		}
		#endregion public access
	}
}
