/*
 * Property-grid editor that picks an integer from 0 to 100 on a vertical WinForms TrackBar shown
 * in a drop-down. A bold label echoes the current value, and a Done button closes the drop-down.
 * EditValue clamps the incoming value into the bar's range, shows the control through the forms
 * editor service and returns the bar's value once the drop-down closes.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace Renlerix.Utility.Options.Editors {
	public class SliderEditor : UITypeEditor {

		/// <summary>
		/// Drop-down content: a vertical bar docked left, a value label at a fixed point to its
		/// right and a Done button docked at the bottom.
		/// </summary>
		protected class CustomTrackBar : UserControl {

			private Button doneButton;

			/// <summary>
			/// Null when no editor service was found; doneButton_Click then does nothing.
			/// </summary>
			private IWindowsFormsEditorService editorService;

			private Label valueLabel;

			protected TrackBar trackBar;
			
			public CustomTrackBar(IWindowsFormsEditorService editorService) {
				this.editorService = editorService;

				doneButton = new Button();
				doneButton.BackColor = SystemColors.Control;
				doneButton.Click += new EventHandler(doneButton_Click);
				doneButton.Dock = DockStyle.Bottom;
				doneButton.Text = "Done";

				trackBar = new TrackBar();
				trackBar.BackColor = SystemColors.Control;
				// The bar is docked rather than sized by hand, so it fills the control's height on
				// the left edge.
				trackBar.Dock = DockStyle.Left;
				trackBar.Maximum = 100;
				trackBar.Minimum = 0;
				trackBar.Orientation = Orientation.Vertical;
				trackBar.TickFrequency = 5;
				trackBar.ValueChanged += new EventHandler(trackBar_ValueChanged);

				Font viewFont = new Font(this.Font.FontFamily, 18, FontStyle.Bold);
				valueLabel = new Label();
				valueLabel.BackColor = SystemColors.Control;
				valueLabel.Font = viewFont;
				valueLabel.AutoSize = true;
				valueLabel.Location = new Point(75, 50);

				this.BackColor = SystemColors.Control;
				this.Controls.Add(trackBar);
				this.Controls.Add(valueLabel);
				this.Controls.Add(doneButton);

				// Fixed height with no room made for the docked button, which takes its space from
				// the bar.
				this.Height = 150;
			}

			private void trackBar_ValueChanged(object sender, EventArgs e) {
				valueLabel.Text = Convert.ToString(trackBar.Value);
            }

            private void doneButton_Click(object sender, EventArgs e) {
				if (editorService != null) {
					editorService.CloseDropDown();
				}
			}

			#region Getters/Setters

			public int Value {
				get {
					return trackBar.Value;
				}
				// TrackBar.Value throws outside Minimum..Maximum, so the value is clamped first;
				// for example, 150 becomes 100 and -3 becomes 0. The label is set here too, so it
				// shows the start value.
				set {
					if (value < trackBar.Minimum) {
						trackBar.Value = trackBar.Minimum;
					} else if (value > trackBar.Maximum) {
						trackBar.Value = trackBar.Maximum;
					} else {
						trackBar.Value = value;
					}
					valueLabel.Text = Convert.ToString(trackBar.Value);
				}
			}

			/// <summary>
			/// Raising Maximum widens the range that Value clamps to; the minimum stays 0.
			/// </summary>
			public int Maximum {
				get {
					return trackBar.Maximum;
				}
				set {
					trackBar.Maximum = value;
				}
			}

			public int TickFrequency {
				get {
					return trackBar.TickFrequency;
				}
				set {
					trackBar.TickFrequency = value;
				}
			}

			#endregion
		}

		/// <summary>
		/// Override point; EditValue casts the result to CustomTrackBar, so a replacement must
		/// derive from it.
		/// </summary>
		protected virtual UserControl GetUserControl(IWindowsFormsEditorService formsEditorService) {
			return new CustomTrackBar(formsEditorService);
		}

		/// <summary>
		/// The value must be a boxed int. DropDownControl blocks until CloseDropDown runs or the
		/// drop-down loses focus, so the returned value is the user's last choice.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

			CustomTrackBar bar = GetUserControl(editorService) as CustomTrackBar;

			bar.Value = (int)value;

			// GetEditStyle() resolves to the override below, so this check only fails when the
			// editor service is missing.
			if (GetEditStyle() == UITypeEditorEditStyle.DropDown && editorService != null) {
				editorService.DropDownControl(bar);
			}

			return bar.Value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.DropDown;
        }
    }
}
