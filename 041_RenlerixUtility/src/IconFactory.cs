using System.Drawing;

namespace Renlerix.Utility
{
	/// <summary>
	/// The icon catalogue under the name its callers use; the icons and helpers are those of
	/// Renlerix.NorreNor.IconFactory, inherited.
	/// </summary>
	public class IconFactory : Renlerix.NorreNor.IconFactory
	{
		// The clip server's toolbar icons have no image of their own here: the blank default.
		public static readonly Icon CamioIcon = DefaultIcon;
		public static readonly Icon DeleteCamioIcon = DefaultIcon;
		public static readonly Icon ExportTargaIcon = DefaultIcon;
		public static readonly Icon MovieIcon = DefaultIcon;
		public static readonly Icon PBusIIIcon = DefaultIcon;
		public static readonly Icon TelevisionIcon = DefaultIcon;
		public static readonly Icon ToggleBrowserView = DefaultIcon;

		// The transport buttons' images, drawn from the transport icons.
		public static readonly Image PlayImageActive = IconToBitmap(PlayIconActive);
		public static readonly Image PlayImageInactive = IconToBitmap(PlayIconInactive);
		public static readonly Image PlayImageDisabled = IconToBitmap(PlayIconDisabled);
		public static readonly Image PauseImageActive = IconToBitmap(PauseIconActive);
		public static readonly Image PauseImageInactive = IconToBitmap(PauseIconInactive);
		public static readonly Image PauseImageDisabled = IconToBitmap(PauseIconDisabled);
		public static readonly Image StopImageActive = IconToBitmap(StopIconActive);
		public static readonly Image StopImageInactive = IconToBitmap(StopIconInactive);
		public static readonly Image StopImageDisabled = IconToBitmap(StopIconDisabled);
		public static readonly Image NextImageActive = IconToBitmap(NextIconActive);
		public static readonly Image NextImageInactive = IconToBitmap(NextIconInactive);
		public static readonly Image NextImageDisabled = IconToBitmap(NextIconDisabled);
		public static readonly Image PrevImageActive = IconToBitmap(PrevIconActive);
		public static readonly Image PrevImageInactive = IconToBitmap(PrevIconInactive);
		public static readonly Image PrevImageDisabled = IconToBitmap(PrevIconDisabled);
		public static readonly Image RecordImageActive = IconToBitmap(DefaultIcon);
		public static readonly Image RecordImageInactive = IconToBitmap(DefaultIcon);
		public static readonly Image RecordCueImageActive = IconToBitmap(DefaultIcon);
	}
}
