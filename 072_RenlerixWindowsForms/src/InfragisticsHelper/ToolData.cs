using System.Drawing;

namespace Renlerix.WindowsForms.InfragisticsHelper
{
	/// <summary>
	/// Describes one tool: the key that names it in the toolbars manager, its tooltip, caption and
	/// icon, and how it is first shown (visible, enabled, first of a group, caption beside the icon).
	/// Without a caption the tooltip is shown.
	/// </summary>
	public class ToolData
	{
		public string Key;
		public string ToolTip;
		public string Caption;
		public Icon Icon;
		public bool Visible;
		public bool Enabled;
		public bool BeginGroup;
		public bool ShowText;

		public ToolData(string key, string toolTip, Icon icon)
			: this(key, toolTip, null, icon) { }

		public ToolData(string key, string toolTip, string caption, Icon icon)
			: this(key, toolTip, caption, icon, true, true, false, false) { }

		public ToolData(string key, string toolTip, Icon icon, bool visible, bool enabled, bool beginGroup)
			: this(key, toolTip, null, icon, visible, enabled, beginGroup, false) { }

		public ToolData(string key, string toolTip, string caption, Icon icon, bool visible, bool enabled, bool beginGroup)
			: this(key, toolTip, caption, icon, visible, enabled, beginGroup, false) { }

		public ToolData(string key, string toolTip, string caption, Icon icon, bool visible, bool enabled, bool beginGroup, bool showText)
		{
			Key = key;
			ToolTip = toolTip;
			Caption = caption ?? toolTip;
			Icon = icon;
			Visible = visible;
			Enabled = enabled;
			BeginGroup = beginGroup;
			ShowText = showText;
		}
	}
}
