// Stand-in for the Infragistics UltraExplorerBar control (Infragistics.Win.UltraWinExplorerBar),
// which can't be had here. It holds only the members the configuration dialogs call: a bar that
// draws each visible group as a header with one row per item (a 16x16 icon and the text), repaints
// when groups, items, texts or visibility change, and raises ItemClick when an item row is clicked.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>
	/// The dialogs import this namespace but use no type from it.
	/// </summary>
	internal static class NamespacePlaceholder { }
}

namespace Infragistics.Win
{
	/// <summary>
	/// The looks of an item; only its image is drawn.
	/// </summary>
	public class Appearance
	{
		public Image Image { get; set; }
	}
}

namespace Infragistics.Win.UltraWinExplorerBar
{
	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

	/// <summary>
	/// Names the item that was clicked.
	/// </summary>
	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(UltraExplorerBarItem item)
		{
			Item = item;
		}

		public UltraExplorerBarItem Item { get; private set; }
	}

	/// <summary>
	/// A group or an item: a key to find it by and a text to show. A change that shows is passed
	/// to the collection holding it, and from there up to the bar, which repaints.
	/// </summary>
	public abstract class ExplorerBarObject
	{
		private string mText = string.Empty;

		/// <summary>Set by the collection that holds this object.</summary>
		internal Action mChanged;

		public string Key { get; set; }

		public string Text
		{
			get { return mText; }
			set { mText = value; OnChanged(); }
		}

		protected void OnChanged()
		{
			if (mChanged != null)
				mChanged();
		}
	}

	/// <summary>
	/// The groups of a bar or the items of a group, in the order they were added.
	/// </summary>
	public class ExplorerBarCollection<T> : Collection<T> where T : ExplorerBarObject
	{
		private readonly Action mChanged;

		internal ExplorerBarCollection(Action changed)
		{
			mChanged = changed;
		}

		/// <summary>
		/// The member with the given key; throws if there is none.
		/// </summary>
		public T this[string key]
		{
			get
			{
				foreach (T member in this)
				{
					if (member.Key == key)
						return member;
				}
				throw new ArgumentException("No member has the key '" + key + "'.", "key");
			}
		}

		public void AddRange(T[] members)
		{
			foreach (T member in members)
				Add(member);
		}

		protected override void InsertItem(int index, T member)
		{
			base.InsertItem(index, member);
			member.mChanged = mChanged;
			mChanged();
		}
	}

	/// <summary>
	/// A heading with its item rows; a hidden group takes no room.
	/// </summary>
	public class UltraExplorerBarGroup : ExplorerBarObject
	{
		private bool mVisible = true;

		public UltraExplorerBarGroup()
		{
			Items = new ExplorerBarCollection<UltraExplorerBarItem>(OnChanged);
		}

		public ExplorerBarCollection<UltraExplorerBarItem> Items { get; private set; }

		public bool Visible
		{
			get { return mVisible; }
			set { mVisible = value; OnChanged(); }
		}
	}

	/// <summary>
	/// The small appearance of an item.
	/// </summary>
	public class ItemAppearances
	{
		public ItemAppearances()
		{
			Appearance = new Infragistics.Win.Appearance();
		}

		public Infragistics.Win.Appearance Appearance { get; set; }
	}

	/// <summary>
	/// The settings of an item; only its small appearance is used.
	/// </summary>
	public class ItemSettings
	{
		public ItemSettings()
		{
			AppearancesSmall = new ItemAppearances();
		}

		public ItemAppearances AppearancesSmall { get; private set; }
	}

	/// <summary>
	/// One clickable row of a group.
	/// </summary>
	public class UltraExplorerBarItem : ExplorerBarObject
	{
		public UltraExplorerBarItem()
		{
			Settings = new ItemSettings();
		}

		public ItemSettings Settings { get; private set; }
	}

	/// <summary>
	/// Draws the visible groups top-down and raises ItemClick for a clicked item row, which is
	/// then shown highlighted.
	/// </summary>
	public class UltraExplorerBar : Control, ISupportInitialize
	{
		private const int HeaderHeight = 24;
		private const int RowHeight = 22;
		private const int GroupGap = 6;
		private const int IconSize = 16;

		private UltraExplorerBarItem mActiveItem;

		public event ItemClickEventHandler ItemClick;

		public UltraExplorerBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
			Groups = new ExplorerBarCollection<UltraExplorerBarGroup>(Invalidate);
		}

		public ExplorerBarCollection<UltraExplorerBarGroup> Groups { get; private set; }

		public void BeginInit() { }

		public void EndInit()
		{
			Invalidate();
		}

		/// <summary>
		/// Hands each visible group header (item null) and item row its bounds, top-down, until
		/// the visitor returns true.
		/// </summary>
		private void WalkRows(Func<UltraExplorerBarGroup, UltraExplorerBarItem, Rectangle, bool> visit)
		{
			int y = 0;
			foreach (UltraExplorerBarGroup group in Groups)
			{
				if (!group.Visible)
					continue;
				if (visit(group, null, new Rectangle(0, y, Width, HeaderHeight)))
					return;
				y += HeaderHeight;
				foreach (UltraExplorerBarItem item in group.Items)
				{
					if (visit(group, item, new Rectangle(0, y, Width, RowHeight)))
						return;
					y += RowHeight;
				}
				y += GroupGap;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font headerFont = new Font(Font, FontStyle.Bold))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				WalkRows(delegate(UltraExplorerBarGroup group, UltraExplorerBarItem item, Rectangle row)
				{
					if (item == null)
					{
						e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, row);
						e.Graphics.DrawString(group.Text, headerFont, SystemBrushes.ActiveCaptionText,
							new RectangleF(row.X + 6, row.Y, row.Width - 6, row.Height), format);
						return false;
					}
					bool active = item == mActiveItem;
					if (active)
						e.Graphics.FillRectangle(SystemBrushes.Highlight, row);
					Infragistics.Win.Appearance look = item.Settings.AppearancesSmall.Appearance;
					if (look != null && look.Image != null)
						e.Graphics.DrawImage(look.Image, new Rectangle(row.X + 8, row.Y + (row.Height - IconSize) / 2, IconSize, IconSize));
					using (Brush textBrush = new SolidBrush(active ? SystemColors.HighlightText : ForeColor))
					{
						e.Graphics.DrawString(item.Text, Font, textBrush,
							new RectangleF(row.X + 14 + IconSize, row.Y, row.Width - 14 - IconSize, row.Height), format);
					}
					return false;
				});
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button != MouseButtons.Left)
				return;
			UltraExplorerBarItem clicked = null;
			WalkRows(delegate(UltraExplorerBarGroup group, UltraExplorerBarItem item, Rectangle row)
			{
				if (!row.Contains(e.Location))
					return false;
				clicked = item;
				return true;
			});
			if (clicked == null)
				return;
			mActiveItem = clicked;
			Invalidate();
			if (ItemClick != null)
				ItemClick(this, new ItemEventArgs(clicked));
		}
	}
}
