/*
 * Pairs an Element with the zero-based record track it goes to. ToString shows the track
 * one-based, so track 0 displays as "Input 1". GetElementsFromBundleList returns the elements of a
 * bundle list in the same order.
 */
using System;
using System.Collections;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
    /// <summary>
    /// Element and Record input bundled together for serialization
    /// </summary>
    [Serializable()]
    public class RecordBundle
    {
        protected Element mElement;
        protected int mRecordTrack;

		#region Properties
		public Element Element
		{
			get{ return mElement; }
			set{ mElement = value;}
		}

		public int RecordTrack
		{
			get{ return mRecordTrack; }
			set{ mRecordTrack = value;}
		}
		#endregion
		
		public RecordBundle(Element e, int track)
        {
            Element = e;
            RecordTrack = track;
		}

		/// <summary>
		/// Every entry must be a RecordBundle; any other object makes the foreach cast throw.
		/// </summary>
		public static ArrayList GetElementsFromBundleList(ArrayList bundles)
		{
			ArrayList result = new ArrayList();
			foreach(RecordBundle bundle in bundles)
			{
				result.Add(bundle.Element);
			}

			return result;
		}

		public override string ToString()
		{
			return string.Format("Input {0}", mRecordTrack+1);
		}
	}

}
