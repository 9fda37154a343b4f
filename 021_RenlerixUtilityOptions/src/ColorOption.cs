/*
 * Holds a colour setting as an Option in its own Color field. Colours arrive as Color objects or
 * as text and are always rebuilt with Color.FromArgb, so only the ARGB channels are kept. Text is
 * read in the A=, R=, G=, B= form or else as hex through HexColorUtil, and ToString writes hex
 * back through it.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Renlerix.Utility.Options
{
	[Serializable]
	public class ColorOption : Option
	{
        public ColorOption()
        {
            // Defaults to opaque white.
            mValue = Color.FromArgb(255,255,255);
        }

        #region ctor

        protected ColorOption( SerializationInfo info, StreamingContext context )
			: base( info, context ) 
		{ }

        #endregion

        public override void SetValue(Object val)
        {
            if (val is Color)
            {
                Color c = (Color) val;
                mValue = Color.FromArgb(c.A, c.R, c.G, c.B);
            }
        } 

        public override void SetValue(String val)
        {
            // Any failure, such as a channel above 255 that FromArgb rejects or text that cannot
            // be read as hex, is swallowed and leaves the current value unchanged.
            try
            {

                // The groups must come in A, R, G, B order with any text between, so "Color
                // [A=255, R=10, G=20, B=30]" yields (255,10,20,30).
                Match color = Regex.Match(val, @"A=(?<A>\d+).*R=(?<R>\d+).*G=(?<G>\d+).*B=(?<B>\d+)");
                if (color.Success)
                {

                    int iA = Convert.ToInt32(color.Groups["A"].Value);
                    int iR = Convert.ToInt32(color.Groups["R"].Value);
                    int iG = Convert.ToInt32(color.Groups["G"].Value);
                    int iB = Convert.ToInt32(color.Groups["B"].Value);

                    mValue = Color.FromArgb(iA,iR, iG, iB);
                }
                else
                {
                    Color c = HexColorUtil.HexToColor(val);
                    mValue = Color.FromArgb(c.A, c.R, c.G, c.B);
                }
            }
            catch (Exception)
            {
               
            }
        }

		public Color Value
		{
			set { mValue = Color.FromArgb(value.A, value.R, value.G, value.B); }
			get { return mValue; }
		}

		// Overrides
		public override int CompareTo(Object o)
		{
			if (o is ColorOption)
			{
				ColorOption other = o as ColorOption;

				// Every stored colour is rebuilt from its ARGB channels, so two options with equal
				// channels compare as equal here.
				if (mValue.Equals(other.mValue))
					return 0;

				return -1;
			}
			throw new ArgumentException("object is wrong type");
		}

		public override Object OptionValue
		{
			get { return mValue; }
			set
			{
                // Null and values that are not exactly Color are ignored.
                if (value == null)
                    return;

				if (value.GetType() == typeof(Color))
				{
                    Color c = (Color)value;
                    mValue = Color.FromArgb(c.A,c.R,c.G,c.B);
				}
			}
		}

		protected override IOption CreateNew()
		{
			return new ColorOption();
		}
        
        public override String ToString()
        {
            return HexColorUtil.ColorToHex(mValue);
        }

		/// <summary>
		/// Hides the base member of the same name, and every member of this class reads and writes
		/// this field.
		/// </summary>
		new protected Color mValue;

	} // class ColorOption

} // namespace Renlerix.Utility.Options
