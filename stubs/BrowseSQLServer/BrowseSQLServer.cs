// Stand-in for the SQL Server browse dialog that ServerAddressControl opens, which can't be had
// here: no SQL Server runs on this machine, so it lists no servers. It holds only the members the
// control calls: a list of the available servers to pick one from.
using System.Drawing;
using System.Windows.Forms;

public class BrowseSQLServer : Form
{
	private ListBox mServers;

	public BrowseSQLServer()
	{
		Button theOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(112, 160) };
		Button theCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(194, 160) };
		mServers = new ListBox { Location = new Point(8, 8), Size = new Size(260, 144) };
		mServers.Items.AddRange(AvailableServers);
		Text = "Select SQL Server";
		ClientSize = new Size(276, 192);
		AcceptButton = theOk;
		CancelButton = theCancel;
		Controls.AddRange(new Control[] { mServers, theOk, theCancel });
	}

	/// <summary>
	/// The SQL servers found on the network: none here.
	/// </summary>
	public static string[] AvailableServers
	{
		get { return new string[0]; }
	}

	public string SelectedServer
	{
		get { return mServers.SelectedItem as string; }
	}
}
