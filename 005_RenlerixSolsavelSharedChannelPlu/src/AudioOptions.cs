/*
 * Builds an AudioElement from the name and description text boxes and fills those boxes back from
 * an element. Each read of Item creates a new element with a fresh GUID identifier, so two reads
 * never return the same object or ID. Assigning an element of any other type leaves the controls
 * unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public class AudioOptions : BasicItemOptions
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public override Element Item
		{
			get{ return CreateAudioElement(); }
			set
			{ 
				if (value is AudioElement)
				{
					SetUpControls( (AudioElement)value ); 
				}
			}
		}

		public AudioOptions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		protected virtual AudioElement CreateAudioElement()
		{
			AudioElement e = new AudioElement();
			e.Name = txtName.Text;
			e.Description = txtDescription.Text;
			// A new GUID is generated on every call, so the identifier is never taken from an
			// element previously passed to SetUpControls.
			e.Identifier = Guid.NewGuid().ToString();
			return e;
		}

		protected virtual void SetUpControls(AudioElement e)
		{
			txtName.Text = e.Name;
			txtDescription.Text = e.Description;
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			// 
			// AudioOptions
			// 
			this.Name = "AudioOptions";
			this.Size = new System.Drawing.Size(360, 160);

		}
		#endregion
	}
}
