using System;
using System.Collections;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Renlerix.Utility.Logging;

namespace Renlerix.WindowsForms.InfragisticsHelper
{
	/// <summary>
	/// The tools a factory made, by the ToolData that describes them; a tool added here is held by
	/// the manager, so toolbars and menus can add it by its key.
	/// </summary>
	public class ToolCollection
	{
		private UltraToolbarsManager mManager;
		private Dictionary<ToolData, ToolBase> mTools = new Dictionary<ToolData, ToolBase>();

		public ToolCollection(UltraToolbarsManager manager)
		{
			mManager = manager;
		}

		public void AddTool(ToolData data, ToolBase tool)
		{
			mTools[data] = tool;
			if (!mManager.Tools.Exists(tool.Key))
			{
				mManager.Tools.AddRange(new ToolBase[] { tool });
			}
		}
	}

	/// <summary>
	/// Builds toolbars, pop-up menus, combos and state-button groups on a toolbars manager from
	/// ToolData. A tool is made once a key: asking again returns the manager's tool, and a key is
	/// added to a toolbar only once, so the builders can run again.
	/// </summary>
	public class ToolFactory
	{
		protected UltraToolbarsManager mManager;
		protected ToolCollection mToolCollection;
		protected Logger mLogger = new Logger("WindowsForms", "ToolFactory");

		public ToolFactory(UltraToolbarsManager manager)
		{
			mManager = manager;
			mToolCollection = new ToolCollection(manager);
		}

		public UltraToolbarsManager Manager
		{
			get { return mManager; }
		}

		/// <summary>Gets or creates the toolbar and adds the tools it lacks.</summary>
		public UltraToolbar CreateToolbar(string key, ICollection tools)
		{
			UltraToolbar toolbar;
			if (mManager.Toolbars.Exists(key))
			{
				toolbar = mManager.Toolbars[key];
			}
			else
			{
				toolbar = new UltraToolbar(key);
				mManager.Toolbars.Add(toolbar);
			}
			if (tools != null)
			{
				foreach (ToolData data in tools)
				{
					AddToolsToToolCollection(toolbar.Tools, new ToolBase[] { GetOrCreateButton(data) });
				}
			}
			return toolbar;
		}

		/// <summary>Gets or creates the menu and sets its items to the given tools.</summary>
		public PopupMenuTool CreatePopupMenu(ToolData menuData, ICollection tools)
		{
			PopupMenuTool menu = mManager.Tools.Exists(menuData.Key) ? mManager.Tools[menuData.Key] as PopupMenuTool : null;
			if (menu == null)
			{
				menu = new PopupMenuTool(menuData.Key);
				SetProps(menu, menuData);
				mToolCollection.AddTool(menuData, menu);
			}
			menu.Tools.Clear();
			if (tools != null)
			{
				foreach (ToolData data in tools)
				{
					AddToolsToToolCollection(menu.Tools, new ToolBase[] { GetOrCreateButton(data) });
				}
			}
			return menu;
		}

		public ButtonTool CreateButtonTool(ToolData data)
		{
			return (ButtonTool)Create(data, new ButtonTool(data.Key));
		}

		public ToolBase CreateControlContainerTool(ToolData data)
		{
			return Create(data, new ControlContainerTool(data.Key));
		}

		/// <summary>Gets or creates the combo and fills it with the items.</summary>
		public ToolBase CreateComboTool(ToolData data, ICollection items)
		{
			ComboBoxTool combo = (ComboBoxTool)Create(data, new ComboBoxTool(data.Key));
			combo.Items.Clear();
			if (items != null)
			{
				combo.Items.AddRange(items);
			}
			return combo;
		}

		/// <summary>Adds each tool to the manager and its key to the collection, once.</summary>
		public void AddToolsToToolCollection(ToolsCollection collection, ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
			{
				if (!mManager.Tools.Exists(tool.Key))
				{
					mManager.Tools.AddRange(new ToolBase[] { tool });
				}
				if (!collection.Exists(tool.Key))
				{
					collection.AddTool(tool.Key);
				}
			}
		}

		/// <summary>A toolbar of state buttons of which one at a time is down.</summary>
		public void AddStateButtonGroup(string toolbarKey, string groupName, ToolData[] tools)
		{
			UltraToolbar toolbar = CreateToolbar(toolbarKey, null);
			foreach (ToolData data in tools)
			{
				StateButtonTool tool = (StateButtonTool)Create(data, new StateButtonTool(data.Key));
				tool.OptionSetKey = groupName;
				AddToolsToToolCollection(toolbar.Tools, new ToolBase[] { tool });
			}
		}

		private ToolBase GetOrCreateButton(ToolData data)
		{
			return mManager.Tools.Exists(data.Key) ? mManager.Tools[data.Key] : CreateButtonTool(data);
		}

		/// <summary>The manager's tool of the key, or the new tool set up and added.</summary>
		private ToolBase Create(ToolData data, ToolBase tool)
		{
			if (mManager.Tools.Exists(data.Key))
			{
				return mManager.Tools[data.Key];
			}
			SetProps(tool, data);
			mToolCollection.AddTool(data, tool);
			return tool;
		}

		private static void SetProps(ToolBase tool, ToolData data)
		{
			tool.SharedProps.Caption = data.ShowText || data.Icon == null ? data.Caption : null;
			tool.SharedProps.ToolTipText = data.ToolTip;
			tool.SharedProps.Enabled = data.Enabled;
			tool.SharedProps.Appearance.Image = data.Icon == null ? null : data.Icon.ToBitmap();
			tool.InstanceProps.Visible = data.Visible ? DefaultableBoolean.Default : DefaultableBoolean.False;
			tool.InstanceProps.IsFirstInGroup = data.BeginGroup;
		}
	}
}
