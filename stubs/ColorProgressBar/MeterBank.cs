// Stand-in for the ColorProgressBar control library's MeterBank (audio level meters), which can't
// be had here. It draws NumMeters vertical bars for the last levels set in dBFS, green below
// GrnToYelDBFS, yellow up to YelToRedDBFS, red above.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorProgressBar
{
	public class MeterBank : Control
	{
		private int[] mValues = new int[0];

		public MeterBank()
		{
			DoubleBuffered = true;
			BackColor = Color.Black;
		}

		public bool AutoScaleFont { get; set; }
		public int BorderSize { get; set; }
		public bool DrawBorder { get; set; }
		public bool Flat { get; set; }
		public int GrnToYelDBFS { get; set; } = -20;
		public int GroupSize { get; set; }
		public int MinimumDBFS { get; set; } = -60;
		public int NumberSegments { get; set; }
		public int NumMeters { get; set; } = 2;
		public bool PeakIndicator { get; set; }
		public int ScaleResolution { get; set; }
		public int ScaleTicksPerLable { get; set; }
		public int ScaleWidth { get; set; }
		public bool SegmentedMeters { get; set; }
		public bool ShowDBFSLabel { get; set; }
		public bool ShowScale { get; set; }
		public int SpaceBetweenGroups { get; set; }
		public int SpaceBetweenMeters { get; set; }
		public int YelToRedDBFS { get; set; } = 6;

		/// <summary>
		/// Takes one level in dBFS for each meter and repaints.
		/// </summary>
		public void SetValuesDBFS(ref int[] values)
		{
			mValues = (int[])values.Clone();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int n = Math.Max(1, NumMeters);
			int width = Math.Max(1, (Width - SpaceBetweenMeters * (n - 1)) / n);
			for (int i = 0; i < n && i < mValues.Length; i++)
			{
				int level = Math.Max(MinimumDBFS, Math.Min(0, mValues[i]));
				int height = (int)((double)(level - MinimumDBFS) / -MinimumDBFS * Height);
				Color color = level < GrnToYelDBFS ? Color.Lime : level < YelToRedDBFS ? Color.Yellow : Color.Red;
				using (Brush b = new SolidBrush(color))
					e.Graphics.FillRectangle(b, i * (width + SpaceBetweenMeters), Height - height, width, height);
			}
		}
	}
}
