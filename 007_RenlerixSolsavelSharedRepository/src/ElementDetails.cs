/*
 * A read-only panel that shows an Element's filename, media type and, for video elements, its
 * content kind, with buttons that work on that file. Assigning the Element property fills the text
 * boxes through SetUpControls. The static ShowDialog wraps a new panel in a GenericOKCancel
 * dialog. Both buttons read the filename text box, not the element itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
    public class ElementDetails : BasicItemDetails
    {
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtMediaType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtContent;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button cmdCopyFile;
        private System.Windows.Forms.Button cmdProperties;

        public Element Element
        {
            // There is no getter. Assigning an element only calls SetUpControls, which writes its
            // values into the text boxes.
            set { SetUpControls(value); }
        }

        private System.ComponentModel.Container components = null;

        public ElementDetails()
        {
            InitializeComponent();

            // This must come after InitializeComponent so the stored default is the designer size
            // of 376 by 288.
            this.mDefaultSize = this.Size;
            this.DialogTitle = "Element Details";
        }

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

        private void InitializeComponent()
        {
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtMediaType = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmdCopyFile = new System.Windows.Forms.Button();
            this.cmdProperties = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtFilename
            // 
            this.txtFilename.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.txtFilename.Location = new System.Drawing.Point(88, 168);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.ReadOnly = true;
            this.txtFilename.Size = new System.Drawing.Size(264, 20);
            this.txtFilename.TabIndex = 11;
            this.txtFilename.Text = "";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 168);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 10;
            this.label6.Text = "Filename";
            // 
            // txtMediaType
            // 
            this.txtMediaType.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.txtMediaType.Location = new System.Drawing.Point(88, 224);
            this.txtMediaType.Name = "txtMediaType";
            this.txtMediaType.ReadOnly = true;
            this.txtMediaType.Size = new System.Drawing.Size(264, 20);
            this.txtMediaType.TabIndex = 13;
            this.txtMediaType.Text = "";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 224);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 16);
            this.label7.TabIndex = 12;
            this.label7.Text = "Media Type";
            // 
            // txtContent
            // 
            this.txtContent.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.txtContent.Location = new System.Drawing.Point(88, 256);
            this.txtContent.Name = "txtContent";
            this.txtContent.ReadOnly = true;
            this.txtContent.Size = new System.Drawing.Size(264, 20);
            this.txtContent.TabIndex = 15;
            this.txtContent.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 256);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 23);
            this.label8.TabIndex = 16;
            this.label8.Text = "Content";
            // 
            // cmdCopyFile
            // 
            this.cmdCopyFile.Location = new System.Drawing.Point(240, 192);
            this.cmdCopyFile.Name = "cmdCopyFile";
            this.cmdCopyFile.Size = new System.Drawing.Size(104, 20);
            this.cmdCopyFile.TabIndex = 17;
            this.cmdCopyFile.Text = "Copy to Clipboard";
            this.cmdCopyFile.Click += new System.EventHandler(this.cmdCopyFile_Click);
            // 
            // cmdProperties
            // 
            this.cmdProperties.Location = new System.Drawing.Point(152, 192);
            this.cmdProperties.Name = "cmdProperties";
            this.cmdProperties.Size = new System.Drawing.Size(80, 20);
            this.cmdProperties.TabIndex = 17;
            this.cmdProperties.Text = "Properties";
            this.cmdProperties.Click += new System.EventHandler(this.cmdProperties_Click);
            // 
            // ElementDetails
            // 
            this.Controls.Add(this.cmdCopyFile);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.txtMediaType);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtFilename);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmdProperties);
            this.Name = "ElementDetails";
            this.Size = new System.Drawing.Size(376, 288);
            this.Controls.SetChildIndex(this.cmdProperties, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.txtFilename, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.txtMediaType, 0);
            this.Controls.SetChildIndex(this.txtContent, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.cmdCopyFile, 0);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// The base fills the shared fields first. txtContent is set only when the item is a
        /// VideoElement, so for any other Element it keeps its previous text.
        /// </summary>
        protected override void SetUpControls(BasicItem item)
        {
            base.SetUpControls (item);

            if (item is Element)
            {
                txtFilename.Text = ((Element)item).Filename;
                txtMediaType.Text = ((Element)item).MediaType.MOName;
                VideoElement vElement = item as VideoElement;
                if (vElement != null)
                    txtContent.Text = vElement.ElementContent.ToString();
            }

        }

        public static void ShowDialog(IWin32Window win, Element element)
        {
            // ShowOKCancel is turned off here. The Element is assigned before ShowDialog, so the
            // fields are already filled when the dialog appears.
            GenericOKCancel diag = new GenericOKCancel();
            diag.ShowOKCancel = false;
            ElementDetails d = new ElementDetails();
            d.Element = element;
            diag.Control = d;
            diag.ShowDialog (win);

        }

        private void cmdCopyFile_Click(object sender, System.EventArgs e)
        {
            // This reads the displayed filename. If no element was ever set, an empty path is
            // passed.
            string[] paths = { txtFilename.Text };
            FileUtility.CopyFileLinksToClipboard( paths );
        }

        private void cmdProperties_Click(object sender, System.EventArgs e)
        {
            FileUtility.ShowPropertiesDialog( txtFilename.Text );
        }
    }
}
