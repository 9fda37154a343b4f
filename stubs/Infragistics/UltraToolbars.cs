// Stand-in for the Infragistics toolbar types (Infragistics.Win.UltraWinToolbars, UltraButton of
// Infragistics.Win.Misc), which can't be had here. It holds only the members the clip server's tool
// factory and transport strip call: a manager of toolbars and tools that draws each toolbar as a
// ToolStrip in its DockWithinContainer (buttons, drop-down menus, combos) and raises ToolClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	/// <summary>
	/// A filter the manager holds for drawing; the stand-in draws its tools itself.
	/// </summary>
	public interface IUIElementDrawFilter { }
}

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A push button; hot tracking and the focus rectangle are kept as set.
	/// </summary>
	public class UltraButton : Button
	{
		public bool HotTracking { get; set; }
		public bool ShowFocusRect { get; set; }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; private set; }
	}

	/// <summary>The properties a tool shows in every place it is shown.</summary>
	public class SharedProps
	{
		internal Action mChanged = delegate { };
		private string mCaption;
		private bool mEnabled = true;

		public string Caption { get { return mCaption; } set { mCaption = value; mChanged(); } }
		public bool Enabled { get { return mEnabled; } set { mEnabled = value; mChanged(); } }
		public string ToolTipText { get; set; }
		public bool ShowInCustomizer { get; set; }
		public Appearance Appearance { get; } = new Appearance();
	}

	/// <summary>The properties of a tool on its toolbar.</summary>
	public class InstanceProps
	{
		internal Action mChanged = delegate { };
		private DefaultableBoolean mVisible = DefaultableBoolean.Default;

		public DefaultableBoolean Visible { get { return mVisible; } set { mVisible = value; mChanged(); } }
		public bool IsFirstInGroup { get; set; }
	}

	public abstract class ToolBase
	{
		internal UltraToolbarsManager mManager;

		protected ToolBase(string key)
		{
			Key = key;
			SharedProps.Caption = key;
			SharedProps.mChanged = InstanceProps.mChanged = delegate { if (mManager != null) mManager.Changed(); };
		}

		public string Key { get; private set; }
		public SharedProps SharedProps { get; } = new SharedProps();
		public InstanceProps InstanceProps { get; } = new InstanceProps();
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	/// <summary>A button that stays down; pressing one of an option set releases the others.</summary>
	public class StateButtonTool : ButtonTool
	{
		public StateButtonTool(string key) : base(key) { }
		public string OptionSetKey { get; set; }
		public bool Checked { get; set; }
	}

	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(() => mManager); }
		public ToolsCollection Tools { get; private set; }
	}

	public class ComboBoxTool : ToolBase
	{
		public ComboBoxTool(string key) : base(key) { }
		public ArrayList Items { get; } = new ArrayList();
	}

	public class ControlContainerTool : ToolBase
	{
		public ControlContainerTool(string key) : base(key) { }
		public Control Control { get; set; }
	}

	/// <summary>
	/// The tools of the manager, a toolbar or a menu, by key. A toolbar or menu adds the manager's
	/// tool of a key (AddTool); the manager adds tools themselves (AddRange).
	/// </summary>
	public class ToolsCollection : IEnumerable
	{
		private Func<UltraToolbarsManager> mManager;
		private List<ToolBase> mTools = new List<ToolBase>();

		internal ToolsCollection(Func<UltraToolbarsManager> manager) { mManager = manager; }

		public int Count { get { return mTools.Count; } }
		public ToolBase this[int index] { get { return mTools[index]; } }
		public ToolBase this[string key] { get { return mTools.Find(t => t.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return mTools.Exists(t => t.Key == key); }

		public void AddRange(ToolBase[] tools)
		{
			UltraToolbarsManager manager = mManager();
			foreach (ToolBase tool in tools)
			{
				tool.mManager = manager;
				mTools.Add(tool);
			}
			Changed();
		}

		public ToolBase AddTool(string key)
		{
			ToolBase tool = mManager().Tools[key];
			mTools.Add(tool);
			Changed();
			return tool;
		}

		public void AddToolRange(string[] keys)
		{
			foreach (string key in keys) AddTool(key);
		}

		public void Clear() { mTools.Clear(); Changed(); }

		public IEnumerator GetEnumerator() { return mTools.GetEnumerator(); }

		private void Changed() { UltraToolbarsManager manager = mManager(); if (manager != null) manager.Changed(); }
	}

	public class UltraToolbar
	{
		internal UltraToolbarsManager mManager;

		public UltraToolbar(string key)
		{
			Key = key;
			Tools = new ToolsCollection(() => mManager);
		}

		public string Key { get; private set; }
		public ToolsCollection Tools { get; private set; }
		public int DockedRow { get; set; }
	}

	public class ToolbarsCollection : IEnumerable
	{
		private UltraToolbarsManager mManager;
		private List<UltraToolbar> mToolbars = new List<UltraToolbar>();

		internal ToolbarsCollection(UltraToolbarsManager manager) { mManager = manager; }

		public UltraToolbar this[int index] { get { return mToolbars[index]; } }
		public UltraToolbar this[string key] { get { return mToolbars.Find(t => t.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return mToolbars.Exists(t => t.Key == key); }
		public bool Contains(string key) { return Exists(key); }

		public void Add(UltraToolbar toolbar)
		{
			toolbar.mManager = mManager;
			mToolbars.Add(toolbar);
			mManager.Changed();
		}

		public IEnumerator GetEnumerator() { return mToolbars.GetEnumerator(); }
	}

	/// <summary>
	/// Holds the tools and toolbars and shows each toolbar as a strip at the top of
	/// DockWithinContainer, rebuilt when a tool, a toolbar or a shown property changes.
	/// </summary>
	public class UltraToolbarsManager : Component
	{
		private Control mContainer;
		private List<ToolStrip> mStrips = new List<ToolStrip>();
		private bool mRebuildPending;

		public UltraToolbarsManager()
		{
			Toolbars = new ToolbarsCollection(this);
			Tools = new ToolsCollection(() => this);
		}

		public event ToolClickEventHandler ToolClick;

		public ToolbarsCollection Toolbars { get; private set; }
		public ToolsCollection Tools { get; private set; }
		public bool FlatMode { get; set; }
		public IUIElementDrawFilter DrawFilter { get; set; }

		public Control DockWithinContainer
		{
			get { return mContainer; }
			set { mContainer = value; Changed(); }
		}

		/// <summary>
		/// Rebuilds the strips, once for the changes made in one pass of the container's thread.
		/// </summary>
		internal void Changed()
		{
			if (mContainer == null || mRebuildPending) return;
			if (!mContainer.IsHandleCreated)
			{
				Rebuild();
				return;
			}
			mRebuildPending = true;
			mContainer.BeginInvoke((Action)Rebuild);
		}

		private void Rebuild()
		{
			mRebuildPending = false;
			mContainer.SuspendLayout();
			foreach (ToolStrip strip in mStrips)
			{
				mContainer.Controls.Remove(strip);
				strip.Dispose();
			}
			mStrips.Clear();
			foreach (UltraToolbar toolbar in Toolbars)
			{
				ToolStrip strip = new ToolStrip();
				strip.Dock = DockStyle.Top;
				foreach (ToolBase tool in toolbar.Tools)
				{
					if (tool.InstanceProps.Visible != DefaultableBoolean.False)
						strip.Items.Add(CreateItem(tool));
				}
				mStrips.Add(strip);
				mContainer.Controls.Add(strip);
			}
			mContainer.ResumeLayout();
		}

		private ToolStripItem CreateItem(ToolBase tool)
		{
			ToolStripItem item;
			if (tool is PopupMenuTool)
			{
				ToolStripDropDownButton menu = new ToolStripDropDownButton();
				foreach (ToolBase sub in ((PopupMenuTool)tool).Tools)
					menu.DropDownItems.Add(CreateItem(sub));
				item = menu;
			}
			else if (tool is ComboBoxTool)
			{
				ToolStripComboBox combo = new ToolStripComboBox();
				combo.Items.AddRange(((ComboBoxTool)tool).Items.ToArray());
				item = combo;
			}
			else if (tool is ControlContainerTool && ((ControlContainerTool)tool).Control != null)
			{
				item = new ToolStripControlHost(((ControlContainerTool)tool).Control);
			}
			else
			{
				ToolStripButton button = new ToolStripButton();
				StateButtonTool state = tool as StateButtonTool;
				button.Checked = state != null && state.Checked;
				button.Click += delegate { Click(tool); };
				item = button;
			}
			item.Text = tool.SharedProps.Caption;
			item.ToolTipText = tool.SharedProps.ToolTipText;
			item.Image = tool.SharedProps.Appearance.Image;
			item.Enabled = tool.SharedProps.Enabled;
			return item;
		}

		private void Click(ToolBase tool)
		{
			StateButtonTool state = tool as StateButtonTool;
			if (state != null)
			{
				foreach (ToolBase other in Tools)
				{
					StateButtonTool sibling = other as StateButtonTool;
					if (sibling != null && sibling.OptionSetKey == state.OptionSetKey)
						sibling.Checked = sibling == state;
				}
				Changed();
			}
			if (ToolClick != null)
				ToolClick(this, new ToolClickEventArgs(tool));
		}
	}
}
