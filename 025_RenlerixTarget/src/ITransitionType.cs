/*
 * Declares the transition directions and the dual COM interface for transition types. Such a type
 * is a serializable, cloneable definer with a duration and an option collection. It can also build
 * the option sets that let a user choose among a list of transitions.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Collections;
using Renlerix.Utility.Options;

namespace Renlerix.Target 
{
    public enum TransitionDirection 
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }

    [GuidAttribute ("39B9F99D-DA84-4f20-A319-4FC96711D7C6")]
    [InterfaceType (ComInterfaceType.InterfaceIsDual)]
    public interface ITransitionType : IDefiner, ISerializable, ICloneable
    {
        int Duration { get; set; }

        OptionCollection CreateOptions(bool includeIdentifier, ICollection transitionList);
        IOption CreateTypeOption(ICollection transitionList);
        IOption CreateIdentifierOption();

		void AddOptions(OptionCollection theOptions);
		void UpdateOption(IOption theOption);
		OptionCollection OptionCollection {get;}
    }
}
