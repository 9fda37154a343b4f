/*
 * User control for choosing a server by name or IP address plus a port, backed by a private
 * Connection. The radio buttons set addressType and call UpdateMask, which shows one of two
 * overlapping inputs and fills it from the Connection. Reading the Connection property first
 * copies the control's values into it through GetControlValues. Browse picks a SQL server or a
 * network computer, and Test pings the Connection built from the current inputs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renlerix.Communications {
public class ServerAddressControl : System.Windows.Forms.UserControl
{
	#region Private member variables
	protected const string HttpMask = "";
	protected const string NameMask = "";

	protected AddressType addressType; //private member variable
	#endregion

	#region Private User Controls

	protected System.Windows.Forms.GroupBox groupBox1;
	protected System.Windows.Forms.RadioButton rbName;
	protected System.Windows.Forms.RadioButton rbIp;
	protected System.Windows.Forms.TextBox txtServer;
	protected IPAddress.IPAddress ipAddress1;
	protected System.Windows.Forms.Button btnBrowse;
	protected System.Windows.Forms.Button btnTest;
	protected System.Windows.Forms.Label lblServer;
	#endregion

	private System.ComponentModel.Container components = null;
	protected Connection mConnection;
	private System.Windows.Forms.Label txtPort;
	private System.Windows.Forms.TextBox txtPortNumber;
	/// <summary>
	/// When true, Browse tries the SQL server list before the network computer dialog.
	/// </summary>
	protected bool mDatabaseBrowse = false;

	/// <summary>
	/// Get/set the connection information
	/// </summary>
	public Connection Connection
	{
		get 
		{
			// Reading can throw: GetControlValues parses the port text with Convert.ToInt32.
			GetControlValues();
			return mConnection;
		}

		set 
		{
			if(value != null)
			{
				// Copies the fields into a new Connection instead of keeping the caller's object,
				// so later changes to that object don't reach the control; null is ignored.
				mConnection = new Connection(value.Address, value.AddressType, value.ComputerName);
				mConnection.Port = value.Port;
				txtPortNumber.Text = value.Port.ToString();
				this.addressType = mConnection.AddressType;
				UpdateMask();
			}
		}
	}

	/// <summary>
	/// Indicate that the "Browse..." button should default to the
	/// database browser.
	/// </summary>
	public bool DatabaseBrowse
	{
		get 
		{
			return mDatabaseBrowse;
		}

		set 
		{
			mDatabaseBrowse = value;
		}
	}

	public string ServerLabel
	{
		get 
		{
			return this.lblServer.Text;
		}

		set 
		{
			this.lblServer.Text = value;
		}
	}

	public ServerAddressControl()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();

		// Must exist before rbName is checked, because that fires rbName_Click → UpdateMask, which
		// copies ComputerName into txtServer. The designer left rbIp checked, so its handler also
		// fires with Checked false and does nothing.
		mConnection = new Connection("localhost", AddressType.ServerName);

		this.rbName.Checked = true;
		this.addressType = AddressType.ServerName;

		// Bug: IPAddress control shows an unnecessary context menu that
		// obscures the first character of the textbox if invoked.  Dispose
		// of it.
		this.ipAddress1.ContextMenu.Dispose();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.txtPort = new System.Windows.Forms.Label();
		this.txtPortNumber = new System.Windows.Forms.TextBox();
		this.btnTest = new System.Windows.Forms.Button();
		this.btnBrowse = new System.Windows.Forms.Button();
		this.ipAddress1 = new IPAddress.IPAddress();
		this.txtServer = new System.Windows.Forms.TextBox();
		this.lblServer = new System.Windows.Forms.Label();
		this.rbIp = new System.Windows.Forms.RadioButton();
		this.rbName = new System.Windows.Forms.RadioButton();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.txtPort,
																				this.txtPortNumber,
																				this.btnTest,
																				this.btnBrowse,
																				this.ipAddress1,
																				this.txtServer,
																				this.lblServer,
																				this.rbIp,
																				this.rbName});
		this.groupBox1.Location = new System.Drawing.Point(8, 8);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(352, 120);
		this.groupBox1.TabIndex = 0;
		this.groupBox1.TabStop = false;
		// 
		// txtPort
		// 
		this.txtPort.Location = new System.Drawing.Point(48, 90);
		this.txtPort.Name = "txtPort";
		this.txtPort.Size = new System.Drawing.Size(32, 16);
		this.txtPort.TabIndex = 11;
		this.txtPort.Text = "Port";
		// 
		// txtPortNumber
		// 
		this.txtPortNumber.Location = new System.Drawing.Point(96, 88);
		this.txtPortNumber.Name = "txtPortNumber";
		this.txtPortNumber.Size = new System.Drawing.Size(64, 20);
		this.txtPortNumber.TabIndex = 10;
		this.txtPortNumber.Text = "5005";
		// 
		// btnTest
		// 
		this.btnTest.Location = new System.Drawing.Point(232, 64);
		this.btnTest.Name = "btnTest";
		this.btnTest.Size = new System.Drawing.Size(40, 23);
		this.btnTest.TabIndex = 9;
		this.btnTest.Text = "Test";
		this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
		// 
		// btnBrowse
		// 
		this.btnBrowse.Location = new System.Drawing.Point(232, 32);
		this.btnBrowse.Name = "btnBrowse";
		this.btnBrowse.Size = new System.Drawing.Size(72, 23);
		this.btnBrowse.TabIndex = 8;
		this.btnBrowse.Text = "&Browse";
		this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
		// 
		// ipAddress1
		// 
		this.ipAddress1.IPAddress = "127.0.0.1";
		this.ipAddress1.Location = new System.Drawing.Point(96, 32);
		this.ipAddress1.Name = "ipAddress1";
		this.ipAddress1.Size = new System.Drawing.Size(121, 21);
		this.ipAddress1.TabIndex = 7;
		this.ipAddress1.TextBackColor = System.Drawing.SystemColors.Window;
		this.ipAddress1.TextColor = System.Drawing.SystemColors.WindowText;
		// 
		// txtServer
		// 
		this.txtServer.Location = new System.Drawing.Point(96, 32);
		this.txtServer.Name = "txtServer";
		this.txtServer.Size = new System.Drawing.Size(120, 20);
		this.txtServer.TabIndex = 6;
		this.txtServer.Text = "";
		// 
		// lblServer
		// 
		this.lblServer.Location = new System.Drawing.Point(8, 34);
		this.lblServer.Name = "lblServer";
		this.lblServer.Size = new System.Drawing.Size(88, 16);
		this.lblServer.TabIndex = 4;
		this.lblServer.Text = "Renlerix Server";
		// 
		// rbIp
		// 
		this.rbIp.Checked = true;
		this.rbIp.Location = new System.Drawing.Point(168, 64);
		this.rbIp.Name = "rbIp";
		this.rbIp.Size = new System.Drawing.Size(40, 16);
		this.rbIp.TabIndex = 1;
		this.rbIp.TabStop = true;
		this.rbIp.Text = "&IP";
		this.rbIp.CheckedChanged += new System.EventHandler(this.rbIp_Click);
		// 
		// rbName
		// 
		this.rbName.ForeColor = System.Drawing.SystemColors.ControlText;
		this.rbName.Location = new System.Drawing.Point(96, 64);
		this.rbName.Name = "rbName";
		this.rbName.Size = new System.Drawing.Size(56, 16);
		this.rbName.TabIndex = 0;
		this.rbName.Text = "&Name";
		this.rbName.CheckedChanged += new System.EventHandler(this.rbName_Click);
		// 
		// ServerAddressControl
		// 
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.groupBox1});
		this.Name = "ServerAddressControl";
		this.Size = new System.Drawing.Size(368, 136);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion

	protected void UpdateMask()
	{
		try
		{
			this.SuspendLayout();
			// The Browse button stays enabled only in server-name mode.
			btnBrowse.Enabled = false;
			if(this.addressType == AddressType.ServerName)
			{
				// Setting Checked here can fire the radio handlers, which call back in with the
				// same addressType; on that second pass the check state is unchanged, so no
				// further event fires.
				rbName.Checked = true;
				btnBrowse.Enabled = true;
				// txtServer and ipAddress1 share one location, so exactly one of them is visible.
				ipAddress1.Visible = false;
				txtServer.Visible = true;
				// Put the server name in the name area if any
				if(mConnection != null)
				{
					txtServer.Text = mConnection.ComputerName;
				}
				else
				{
					txtServer.Text = "";
				}
			}
			else if(this.addressType == AddressType.IPAddress)
			{
				rbIp.Checked = true;
				ipAddress1.Visible = true;
				txtServer.Visible = false;
				// Put the ip address in the IP box if any
				if(mConnection != null && mConnection.IPAddress != null)
				{
					ipAddress1.IPAddress = mConnection.IPAddress;
				}
				else
				{
					ipAddress1.Reset();
				}
			}
		}
		catch(Exception e)
		{
			// Errors while switching modes are shown to the user rather than thrown; the finally
			// step still balances SuspendLayout.
			MessageBox.Show(e.Message);
		}
		finally
		{
			this.ResumeLayout();
		}
	}

	private void rbIp_Click(object sender, System.EventArgs e)
	{
		// CheckedChanged also fires on the button being unchecked; only the newly selected one
		// acts.
		if(rbIp.Checked)
		{
			this.addressType = AddressType.IPAddress;
			UpdateMask();
		}
	}

	private void rbName_Click(object sender, System.EventArgs e)
	{
		if(rbName.Checked)
		{
			this.addressType = AddressType.ServerName;
			UpdateMask();
		}
	}

	#region Browse/Test Buttons

	private void btnBrowse_Click(object sender, System.EventArgs e)
	{
		// BrowseForDB returns true when it handled the click, false to fall through to the network
		// browser.
		if (DatabaseBrowse && BrowseForDB()) return;


		CP.Windows.Forms.ShellFolderBrowser selComp = 
			new CP.Windows.Forms.ShellFolderBrowser();

		selComp.BrowseFlags =	CP.Windows.Forms.BrowseFlags.Validate | 
			CP.Windows.Forms.BrowseFlags.NewDialogStyle |
			CP.Windows.Forms.BrowseFlags.NoNewFolderButton |
			CP.Windows.Forms.BrowseFlags.BrowseForComputer;

		selComp.Title = "Select Computer";

		if (selComp.ShowDialog(this))
		{
			this.txtServer.Text = selComp.FolderDisplayName;
		}
	}


	protected bool BrowseForDB()
	{
		this.Cursor = Cursors.WaitCursor;
		BrowseSQLServer s = new BrowseSQLServer();
		this.Cursor = Cursors.Default;
		// AvailableServers is read after the dialog is built; the wait cursor covers that
		// construction only.
		if(BrowseSQLServer.AvailableServers == null || BrowseSQLServer.AvailableServers.Length == 0)
		{
			// No installed SQL servers found, fall back to default behavior
			return false;
		}
		else if(s.ShowDialog(this) == DialogResult.OK)
		{
			txtServer.Text = s.SelectedServer;
			return true;
		}
		else
		{
			// Cancelling the SQL list lets the user opt into the network browse ("Yes" returns
			// false) or end the click.
			if(MessageBox.Show(this, "Would you like browse network for a server?", "Select Server", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				return false;
			}
			else 
			{
				return true;
			}
		}
	}

	protected bool Testclick()
	{
		return TestConnection(true);
	}

	protected void btnTest_Click(object sender, System.EventArgs e)
	{
		if(TestConnection(true))
		{
			MessageBox.Show("Test Succeeded");
		}
		else
		{
			// error dialog already prompted when in test()
			MessageBox.Show("Test Failed");
		}
	}

	public bool TestConnection(bool showDialog)
	{
		bool j = true;
		
		this.Cursor = Cursors.WaitCursor;

		try
		{
			// Any exception from reading the inputs or pinging becomes false. For example, a port
			// of "abc" makes Convert.ToInt32 throw FormatException, and the message appears when
			// showDialog is set.
			GetControlValues();
			j = mConnection.Ping();
		}
		catch(Exception ex)
		{
			j = false;
			if(showDialog)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		// The cursor is restored on both the success and failure paths, since the catch does not
		// rethrow.
		this.Cursor = Cursors.Default;
		return j;
	}
	#endregion

	protected void GetControlValues()
	{
		string strAddress;
		strAddress = txtServer.Text;
		// The name text is the default; a checked rbIp replaces it with the IP control's value.
		this.addressType = AddressType.ServerName;

		if(rbIp.Checked) 
		{
			this.addressType = AddressType.IPAddress;
			strAddress = this.ipAddress1.IPAddress;
		}

		// The address is updated before the port is parsed, so a bad port leaves the new address
		// already stored.
		mConnection.UpdateConnectionData(strAddress, addressType);
		mConnection.Port = Convert.ToInt32(txtPortNumber.Text);

	}
}
}
