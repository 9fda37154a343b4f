/*
 * Provides a strip with a label, a two-entry drop-down and an Options button. It maps the
 * drop-down's selected index to ExportType by parsing the index as a number and reports changes
 * through ExportTypeChanged. Button clicks are forwarded through OptionClickEvent. Both events are
 * backed by private fields, so only this control raises them. On resize the button stays
 * right-aligned, the drop-down stretches, and a two-pixel etched rule is redrawn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class ExportOptionControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label exportLabel;
		private System.Windows.Forms.ComboBox ExportComboBox;
		private System.Windows.Forms.Button optionButton;

		public delegate void ExportTypeChangedHandler(ExportType type);

		#region Private Attributes

		private event EventHandler EventOptionClick;
		private event ExportTypeChangedHandler EventExportTypeChanged;

		#endregion

		#region Public Properties

		public event EventHandler OptionClickEvent
		{
			add{EventOptionClick += value;}
			remove{EventOptionClick -= value;}
		}

		public event ExportTypeChangedHandler ExportTypeChanged
		{
			add{EventExportTypeChanged += value;}
			remove{EventExportTypeChanged -= value;}
		}

		public ExportType CurrentExportType
		{
			// The index string is parsed as a numeric enum value. Index 1 gives the ExportType
			// with value 1, and -1 (nothing selected) gives an undefined value of -1 rather than
			// an error.
			get {return(ExportType)(Enum.Parse(typeof(ExportType), this.ExportComboBox.SelectedIndex.ToString()));}
			set 
			{
				// The guard means SelectedIndex is only assigned on a real change.
				if (this.ExportComboBox.SelectedIndex != (int)value)
				{
					this.ExportComboBox.SelectedIndex = (int)value;
				}
			}
		}

		#endregion

		#region Constructors

		public ExportOptionControl()
		{			
			InitializeComponent();
		}
		#endregion

		#region Protected Methods

		protected void ExportOptionControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawLines(e.Graphics);
		}
		protected void ExportOptionControl_Resize(object sender, System.EventArgs e)
		{
			// With the designer size of 454 and a 75-wide button, the button moves to x = 373. The
			// drop-down width becomes 373 - 33 - 94 = 246, its designer width.
			int offset = this.Width - 6 - this.optionButton.Width;
			this.optionButton.Location = new Point(offset, this.optionButton.Location.Y);
			
			this.ExportComboBox.Width = this.optionButton.Location.X - 33 - this.ExportComboBox.Location.X;

			// The rule is redrawn at once with a temporary Graphics, which is disposed here.
			Graphics g = this.CreateGraphics();
			DrawLines(g);
			g.Dispose();
		}
		protected void DrawLines(Graphics g)
		{
			// A border-coloured line at y 6 over a white line at y 7 gives the etched look. Both
			// lines end 8 pixels short of the right edge.
			g.DrawLine(new Pen(Color.FromKnownColor(KnownColor.ActiveBorder), 1),
				1, 6,
				this.Width - 8, 6);

			g.DrawLine(new Pen(Color.FromKnownColor(KnownColor.White), 1), 
				1, 7,
				this.Width - 8, 7);
		}
		#endregion
		#region Form Events

		protected void optionButton_Click(object sender, System.EventArgs e)
		{
			// The null check skips the call when no handler is attached.
			if(this.EventOptionClick != null)
			{
				this.EventOptionClick(sender, e);
			}
		}
		protected void ExportComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.EventExportTypeChanged != null)
			{
				// This uses the same numeric parse as CurrentExportType, so handlers receive the
				// same value that property would return.
				this.EventExportTypeChanged((ExportType)(Enum.Parse(typeof(ExportType), this.ExportComboBox.SelectedIndex.ToString())));
			}
		}

		#endregion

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.exportLabel = new System.Windows.Forms.Label();
			this.ExportComboBox = new System.Windows.Forms.ComboBox();
			this.optionButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// exportLabel
			// 
			this.exportLabel.AutoSize = true;
			this.exportLabel.Location = new System.Drawing.Point(-3, 15);
			this.exportLabel.Name = "exportLabel";
			this.exportLabel.Size = new System.Drawing.Size(43, 13);
			this.exportLabel.TabIndex = 0;
			this.exportLabel.Text = "Export: ";
			// 
			// ExportComboBox
			// 
			this.ExportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ExportComboBox.FormattingEnabled = true;
			this.ExportComboBox.Items.AddRange(new object[] {
																"Ltv to Quicktime Movie",
																"Ltv to Targa Sequence"});
			this.ExportComboBox.Location = new System.Drawing.Point(94, 14);
			this.ExportComboBox.Name = "ExportComboBox";
			this.ExportComboBox.Size = new System.Drawing.Size(246, 21);
			this.ExportComboBox.TabIndex = 1;
			this.ExportComboBox.SelectedIndexChanged += new System.EventHandler(this.ExportComboBox_SelectedIndexChanged);
			// 
			// optionButton
			// 
			this.optionButton.Location = new System.Drawing.Point(371, 13);
			this.optionButton.Name = "optionButton";
			this.optionButton.Size = new System.Drawing.Size(75, 23);
			this.optionButton.TabIndex = 2;
			this.optionButton.Text = "Options";
			this.optionButton.UseVisualStyleBackColor = true;
			this.optionButton.Click += new System.EventHandler(this.optionButton_Click);
			// 
			// ExportOptionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.optionButton);
			this.Controls.Add(this.ExportComboBox);
			this.Controls.Add(this.exportLabel);
			this.Name = "ExportOptionControl";
			this.Size = new System.Drawing.Size(454, 40);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ExportOptionControl_Paint);
			this.Resize += new System.EventHandler(this.ExportOptionControl_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
