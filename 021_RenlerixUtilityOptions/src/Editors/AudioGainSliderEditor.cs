/*
 * Drop-down property-grid editor for an integer gain. The user drags an AVFader set to the range
 * -72 to 24 while a large label shows the current number, and a Done button closes the drop-down.
 * EditValue loads the incoming value into that control, clamped to the range, then shows it
 * through the forms editor service and returns whatever the fader holds afterwards.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace Renlerix.Utility.Options.Editors {
	public class AudioGainSliderEditor : UITypeEditor {

		/// <summary>
		/// Content of the drop-down: the fader on the left, the value label beside it and the Done
		/// button docked along the bottom.
		/// </summary>
		protected class CustomTrackBar : UserControl {

			private Button doneButton;

			/// <summary>
			/// Can be null when the host supplies no editor service; the Done handler checks for
			/// that.
			/// </summary>
			private IWindowsFormsEditorService editorService;

			private Label valueLabel;

            protected AVFader trackBar;

			public CustomTrackBar(IWindowsFormsEditorService editorService) {
				this.editorService = editorService;
                this.Font = new Font("Tahoma", 8);

				doneButton = new Button();
				doneButton.BackColor = SystemColors.Control;
				doneButton.Click += new EventHandler(doneButton_Click);
				doneButton.Dock = DockStyle.Bottom;
				doneButton.Text = "Done";
                doneButton.FlatStyle = FlatStyle.System;

                trackBar = new AVFader();
				trackBar.BackColor = SystemColors.Control;
                trackBar.Left = 0;
                trackBar.Top = 5;
                trackBar.Height = 145;
                trackBar.Width = 90;
				trackBar.Maximum = 24;
				// Minimum is set only here and has no setter, so -72 stays fixed while the Maximum
				// property can move the top.
				trackBar.Minimum = -72;
				trackBar.TickFrequency = 12;
                
                trackBar.ValueChanged += new EventHandler(trackBar_ValueChanged);

				Font viewFont = new Font(this.Font.FontFamily, 18, FontStyle.Bold);
				valueLabel = new Label();
				valueLabel.BackColor = SystemColors.Control;
				valueLabel.Font = viewFont;
                valueLabel.Location = new Point(37, 50);
                valueLabel.Height = 24;
                valueLabel.TextAlign = ContentAlignment.MiddleRight;
				
                this.BackColor = SystemColors.Control;
				this.Controls.Add(trackBar);
				this.Controls.Add(valueLabel);
				this.Controls.Add(doneButton);

                // Leaves 155 pixels above the docked button, enough for the 145-pixel fader placed
                // 5 pixels down.
                this.Height = 155 + doneButton.Height;
			}

			private void trackBar_ValueChanged(object sender, EventArgs e) {
				valueLabel.Text = trackBar.Value.ToString();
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
				// Clamps into the fader's range before assigning, so 30 becomes 24 and -100
				// becomes -72. It also refreshes the label here, so the number is shown as soon as
				// the value is first set.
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
		/// Subclasses may supply another control, but EditValue casts the result to CustomTrackBar,
		/// so the control must derive from this nested type or the cast yields null and EditValue
		/// throws.
		/// </summary>
		protected virtual UserControl GetUserControl(IWindowsFormsEditorService formsEditorService) {
			return new CustomTrackBar(formsEditorService);
		}

		/// <summary>
		/// The incoming value must be a boxed int, because the cast throws for any other type.
		/// DropDownControl blocks until the drop-down closes, so the return value is the user's
		/// final choice. Without an editor service, the clamped input is returned instead.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

			CustomTrackBar bar = GetUserControl(editorService) as CustomTrackBar;

			bar.Value = (int)value;

			// The parameterless GetEditStyle calls this class's override, so this condition is
			// true whenever an editor service was found.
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
