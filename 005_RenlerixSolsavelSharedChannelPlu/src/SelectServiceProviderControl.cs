/*
 * WinForms OK/Cancel panel that lists channel service providers by MOName so the user can pick one
 * for ingest. Callers assign Providers, which fills the list box and selects the first entry. The
 * selection handler maps the chosen index back into the stored provider list, and SelectedProvider
 * returns that choice. SelectedProvider stays null until a selection occurs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for SelectServiceProviderControl.
	/// </summary>
	public class SelectServiceProviderControl : GenericOKCancelControl
	{
		private System.Windows.Forms.ListBox listBox1;

		private System.ComponentModel.Container components = null;

		public SelectServiceProviderControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			mDefaultSize = this.Size;
			mProviders = new ArrayList();
		}

		// public member
		public IChannelServiceProvider SelectedProvider
		{
			get{ return mSelectedServiceProvider; }
		}

		public ICollection Providers
		{
			set
			{
				// Providers are appended to mProviders without clearing it, and UpdateListItems
				// then adds every held provider's name to the list box.
				foreach(IChannelServiceProvider aProvider in value)
				{
					mProviders.Add(aProvider);
				}
				UpdateListItems();
			}
		}



		//protected member variable
		protected IChannelServiceProvider mSelectedServiceProvider;
		/// <summary>
		/// Kept in the same order as listBox1 items, so a list index picks the matching provider.
		/// </summary>
		protected ArrayList mProviders;

		//protected function members
		protected void UpdateListItems()
		{
			if(mProviders != null && mProviders.Count > 0)
			{
				foreach(IChannelServiceProvider aProvider in mProviders)
				{
					// update UI
					listBox1.Items.Add(aProvider.MOName);
				}
				// When the selection changes from none to index 0, SelectedIndexChanged fires and
				// stores the first provider as the selection.
				listBox1.SelectedIndex = 0;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(8, 40);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(248, 160);
			this.listBox1.TabIndex = 0;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(248, 24);
			this.label1.TabIndex = 1;
			this.label1.Text = "Select Service Provider for Ingest";
			// 
			// SelectServiceProviderControl
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listBox1);
			this.Name = "SelectServiceProviderControl";
			this.Size = new System.Drawing.Size(264, 208);
			this.ResumeLayout(false);

		}
		#endregion

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list position is used directly as an index into mProviders, relying on both
			// sharing one order.
			if(listBox1.SelectedIndex < mProviders.Count)
			{
				mSelectedServiceProvider = mProviders[listBox1.SelectedIndex] as IChannelServiceProvider;
			}
		}

		private System.Windows.Forms.Label label1;
	}
}
