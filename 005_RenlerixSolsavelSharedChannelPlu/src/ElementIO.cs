/*
 * Abstract base for an IO definition: an ID, a description, and arrays of input and output names.
 * This constructor stores only the name arrays; subclasses set the ID and description. Inputs and
 * Outputs return the array lengths, and a null array counts as zero.
 */
namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public abstract class ElementIO : IIODefinition
	{
		protected string mID;
		protected string [] mInputNames;
		protected string [] mOutputNames;
		protected string  mDescription;

		#region Properties
		public string Description
		{
			get{return mDescription;}
			set{ mDescription = value;}
		}
		
		public string [] InputNames
		{ 
			get {return mInputNames;}
		}

		public int Inputs
		{
			get 
			{
				if (mInputNames == null)
					return 0;
				return mInputNames.Length;
			}
		}

		public int Outputs
		{
			get 
			{
				if (mOutputNames == null)
					return 0;
				return mOutputNames.Length;
			}
		}

		public string [] OutputNames
		{ 
			get {return mOutputNames;}
		}

		public string ID
		{ 
			get {return mID;}
		}


		#endregion
		public ElementIO(string [] inputNames, string [] outputNames)
		{
			mInputNames = inputNames;
			mOutputNames = outputNames;
		}


	}
}
