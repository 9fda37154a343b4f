// Build step of the Renlerix library: writes the blank placeholder resources that the parts'
// designer code loads (no art). Run under mono: MakeResources.exe <output folder>.
//  - 028 ListBoxEx Properties/Resources: its four 16x16 button bitmaps;
//  - 040 TimeCodeEditor (the ActiveX state, none) and TimeCodeSampleEditor (its button image);
//  - 009 IconFactory's DefaultIcon, which every icon of the catalogue falls back to;
//  - 039 iSQService's form and tray icons (embedded by the service's project).
using System.Drawing;
using System.IO;
using System.Resources;

class MakeResources
{
	static void Main(string[] args)
	{
		string theFolder = args[0];
		using (ResourceWriter theWriter = new ResourceWriter(Path.Combine(theFolder, "Renlerix.Utility.ListBoxEx.Properties.Resources.resources")))
		{
			foreach (string theName in new string[] { "document_new", "document_delete", "arrow_up_blue", "arrow_down_blue" })
			{
				theWriter.AddResource(theName, new Bitmap(16, 16));
			}
		}
		using (ResourceWriter theWriter = new ResourceWriter(Path.Combine(theFolder, "Renlerix.TimeCode.TimeCodeEditor.resources")))
		{
		}
		using (ResourceWriter theWriter = new ResourceWriter(Path.Combine(theFolder, "Renlerix.TimeCode.TimeCodeSampleEditor.resources")))
		{
			theWriter.AddResource("button1.Image", new Bitmap(16, 16));
		}
		// A 16x16 32-bit icon, every pixel transparent: directory, entry, header, colours, mask.
		using (BinaryWriter theIcon = new BinaryWriter(File.Create(Path.Combine(theFolder, "Renlerix.NorreNor.Icons._16x16.16x16Group.ico"))))
		{
			theIcon.Write((short)0);
			theIcon.Write((short)1);
			theIcon.Write((short)1);
			theIcon.Write(new byte[] { 16, 16, 0, 0 });
			theIcon.Write((short)1);
			theIcon.Write((short)32);
			theIcon.Write(40 + 16 * 16 * 4 + 16 * 4);
			theIcon.Write(22);
			theIcon.Write(40);
			theIcon.Write(16);
			theIcon.Write(32);
			theIcon.Write((short)1);
			theIcon.Write((short)32);
			theIcon.Write(new byte[6 * 4]);
			theIcon.Write(new byte[16 * 16 * 4]);
			for (int indx = 0; indx < 16 * 4; indx++)
			{
				theIcon.Write((byte)0xFF);
			}
		}
		using (ResourceWriter theWriter = new ResourceWriter(Path.Combine(theFolder, "Renlerix.Isq.Service.iSQService.resources")))
		{
			Icon theBlankIcon = new Icon(Path.Combine(theFolder, "Renlerix.NorreNor.Icons._16x16.16x16Group.ico"));
			theWriter.AddResource("mNotifyIcon.Icon", theBlankIcon);
			theWriter.AddResource("$this.Icon", theBlankIcon);
		}
	}
}
