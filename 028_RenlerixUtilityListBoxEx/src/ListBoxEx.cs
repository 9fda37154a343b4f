using System;
using System.Drawing;
using System.Windows.Forms;
namespace Renlerix.Utility.ListBoxEx
{
    public delegate void TextChangedDel(string name);
    public delegate void SelectedItemChangedDel(object item);
    public delegate void ButtonClickedDel();

    /// <summary>
    /// Summary description for ListBoxEx.
    /// </summary>

public class ListBoxEx : UserControl
{ 

	#region constant properties
	/// <summary>
	/// Value of the Button Y Position
	/// </summary>
	protected const int ButtonYPosition = 0;
	#endregion

	#region static, member, and local variables
	/// <summary>
	/// event delegate for changing the display field
	/// </summary>
	public event TextChangedDel SelectedItemTextChanged;
	/// <summary>
	/// Event Delegate for the Selected Item Changing, 
	/// this is for external use. To get updated when the list changes
	/// </summary>
	public event SelectedItemChangedDel SelectedItemChanged;
	/// <summary>
	/// event delegate for the Add Button Clicked
	/// </summary>
	public event ButtonClickedDel AddButtonClicked;
	/// <summary>
	/// event delegate for the Remove Button Clicked
	/// </summary>
	public event ButtonClickedDel RemoveButtonClicked;
	/// <summary>
	/// event delegate for the Move Up Button Clicked
	/// </summary>
	public event ButtonClickedDel MoveUpButtonClicked;
	/// <summary>
	/// event delegate for the Move Down Button clicked
	/// </summary>
	public event ButtonClickedDel MoveDownButtonClicked;

	protected System.Windows.Forms.Panel panel1;
	/// <summary>
	/// The inner list; derived controls reach it directly to hook ShowName and call EditName.
	/// </summary>
	protected PListBox listBox1;
	private System.Windows.Forms.Button btnRemove;
	private System.Windows.Forms.Button btnUp;
	private System.Windows.Forms.Button btnDown;
	protected System.Windows.Forms.ToolTip toolTip;
	private System.Windows.Forms.Button btnAddEdit;
	private System.ComponentModel.IContainer components;
	private bool removeHidden;
	private bool upHidden;
	private bool downHidden;
    #endregion

    #region constructors and destructor
    /// <summary>
    /// Constructor for the Enhanced List Control
    /// </summary>
    public ListBoxEx()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();


		// Buttons never keep focus; any focus they get is passed straight to the list so keyboard
		// handling stays in one place.
		btnAddEdit.GotFocus += new System.EventHandler(ButtonGotFocus);
		btnRemove.GotFocus += new System.EventHandler(ButtonGotFocus);
		btnUp.GotFocus += new System.EventHandler(ButtonGotFocus);
		btnDown.GotFocus += new System.EventHandler(ButtonGotFocus);

		// Each toolbar image has its cyan pixels swapped for the control background color, so the
		// buttons blend into the panel. Only RGB is compared, so alpha is ignored.
		ReplaceColor(Color.Cyan, SystemColors.Control, ref btnAddEdit);
		ReplaceColor(Color.Cyan, SystemColors.Control, ref btnRemove);
		ReplaceColor(Color.Cyan, SystemColors.Control, ref btnUp);
		ReplaceColor(Color.Cyan, SystemColors.Control, ref btnDown);

        // The inner list keeps a back-reference to this control in Tag.
        listBox1.Tag = this;
        listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
        listBox1.SelectedItemTextChanged += new TextChangedDel(listBox1_SelectedItemTextChanged);
    }
	#endregion

	#region properties
	/// <summary>
	/// A null font is ignored, so the list keeps its current font.
	/// </summary>
	public Font ListBoxFont
	{ 
		get { return listBox1.Font; }
		set
		{ 
			if (value != null)
			{ 
				listBox1.Font = value;
			}
		}
	}

    /// <summary>
    /// Gets or sets if the add button is enabled
    /// </summary>
    public bool AddButtonEnabled
    {
        get { return btnAddEdit.Enabled; }
        // Hiding goes with disabling, so a disabled button leaves a gap until the buttons to its
        // left are shifted.
        set
        {
            btnAddEdit.Enabled = value;
            btnAddEdit.Visible = value;
        }
    }

    /// <summary>
    /// Gets or sets if the Remove button is enabled
    /// </summary>
    public bool RemoveButtonEnabled
    {
        get { return btnRemove.Enabled; }
        set
        {
            btnRemove.Enabled = value;
            btnRemove.Visible = value;
            // Hiding Remove shifts Add right by one button width, closing the gap. The shift is
            // applied only when the state changes, and showing Remove again shifts Add back.
            if (value == removeHidden)
            {
                removeHidden = !value;
                int width = value ? -btnRemove.Width : btnRemove.Width;
                int newX = btnAddEdit.Location.X + width;
                btnAddEdit.Location = new Point(newX, ButtonYPosition);
            }
        }
    }

    /// <summary>
    /// Gets or sets if the Up button is enabled
    /// </summary>
    public bool UpButtonEnabled
    {
        get { return btnUp.Enabled; }
        set
        {
            btnUp.Enabled = value;
            btnUp.Visible = value;
            // Hiding Up shifts Remove and Add right by Up's width. With 24-pixel buttons, Add
            // moves from 0 to 24.
            if (value == upHidden)
            {
                upHidden = !value;
                int width = value ? -btnUp.Width : btnUp.Width;
                int newX = btnRemove.Location.X + width;
                btnRemove.Location = new Point(newX, ButtonYPosition);
                newX = btnAddEdit.Location.X + width;
                btnAddEdit.Location = new Point(newX, ButtonYPosition);
            }
        }
    }

    /// <summary>
    /// Gets or sets if the Down button is enabled
    /// </summary>
    public bool DownButtonEnabled
    {
        get { return btnDown.Enabled; }
        set
        {
            btnDown.Enabled = value;
            btnDown.Visible = value;
            // Hiding Down shifts every button left of it right by Down's width, keeping the
            // toolbar flush against the right side.
            if (value == downHidden)
            {
                downHidden = !value;
                int width = value ? -btnDown.Width : btnDown.Width;
                int newX = btnUp.Location.X + width;
                btnUp.Location = new Point(newX, ButtonYPosition);
                newX = btnRemove.Location.X + width;
                btnRemove.Location = new Point(newX, ButtonYPosition);
                newX = btnAddEdit.Location.X + width;
                btnAddEdit.Location = new Point(newX, ButtonYPosition);
            }
        }
    }

    /// <summary>
    /// Gets the number of items in the list
    /// </summary>
    public int ItemCount
    {
        get { return listBox1.Items.Count; }
    }

    /// <summary>
    /// Gets or sets the selected index of the list
    /// </summary>
    public int SelectedIndex
    {
        get { return listBox1.SelectedIndex; }
        set
        {
            // Any out-of-range value, including too large, clears the selection rather than
            // throwing.
            if ((value < listBox1.Items.Count) && (value >= 0))
            {
                listBox1.SelectedIndex = value;
            }
            else
            {
                listBox1.SelectedIndex = -1; // Non-selected
            }
        }
    }

    /// <summary>
    /// Gets or sets the selected item
    /// </summary>
    public object SelectedItem
    {
        get { return listBox1.SelectedItem; }
        set { listBox1.SelectedItem = value; }
    }

	#endregion

	#region event handlers

	#endregion

	#region private methods
	/// <summary>
	/// Dispose the Control
	/// </summary>
	/// <param name="disposing">bool - true if disposing</param>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
			// The button images are the bitmaps built by ReplaceColor, which this control owns, so
			// it disposes them here.
			btnAddEdit.Image.Dispose();
			btnDown.Image.Dispose();
			btnRemove.Image.Dispose();
			btnUp.Image.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Initializes the Component
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.panel1 = new System.Windows.Forms.Panel();
		this.btnAddEdit = new System.Windows.Forms.Button();
		this.btnRemove = new System.Windows.Forms.Button();
		this.btnUp = new System.Windows.Forms.Button();
		this.btnDown = new System.Windows.Forms.Button();
		listBox1 = new PListBox();
		panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Control;
		this.panel1.Controls.Add(this.btnAddEdit);
		this.panel1.Controls.Add(this.btnRemove);
		this.panel1.Controls.Add(this.btnUp);
		this.panel1.Controls.Add(this.btnDown);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(168, 23);
		this.panel1.TabIndex = 0;
		// 
		// btnAddEdit
		// 
		this.btnAddEdit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.btnAddEdit.Image = global::Renlerix.Utility.ListBoxEx.Properties.Resources.document_new;
		this.btnAddEdit.Location = new System.Drawing.Point(0, 0);
		this.btnAddEdit.Name = "btnAddEdit";
		this.btnAddEdit.Size = new System.Drawing.Size(24, 23);
		this.btnAddEdit.TabIndex = 1;
		this.btnAddEdit.Click += new System.EventHandler(this.btnAddEdit_Click);
		// 
		// btnRemove
		// 
		this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.btnRemove.Image = global::Renlerix.Utility.ListBoxEx.Properties.Resources.document_delete;
		this.btnRemove.Location = new System.Drawing.Point(24, 0);
		this.btnRemove.Name = "btnRemove";
		this.btnRemove.Size = new System.Drawing.Size(24, 23);
		this.btnRemove.TabIndex = 2;
		this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
		// 
		// btnUp
		// 
		this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.btnUp.Image = Renlerix.Utility.ListBoxEx.Properties.Resources.arrow_up_blue;
		this.btnUp.Location = new System.Drawing.Point(48, 0);
		this.btnUp.Name = "btnUp";
		this.btnUp.Size = new System.Drawing.Size(24, 23);
		this.btnUp.TabIndex = 3;
		this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
		// 
		// btnDown
		// 
		this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.btnDown.Image = Renlerix.Utility.ListBoxEx.Properties.Resources.arrow_down_blue;
		this.btnDown.Location = new System.Drawing.Point(72, 0);
		this.btnDown.Name = "btnDown";
		this.btnDown.Size = new System.Drawing.Size(24, 23);
		this.btnDown.TabIndex = 4;
		this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
		// 
		// listBox1
		// 
		listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		listBox1.Location = new System.Drawing.Point(0, 23);
		listBox1.Name = "listBox1";
		listBox1.ScrollAlwaysVisible = true;
		listBox1.Size = new System.Drawing.Size(168, 175);
		listBox1.TabIndex = 5;
		// 
		// ListBoxEx
		// 
		this.Controls.Add(listBox1);
		this.Controls.Add(this.panel1);
		this.Name = "ListBoxEx";
		this.Size = new System.Drawing.Size(168, 175);
		panel1.ResumeLayout(false);
		this.ResumeLayout(false);
		toolTip.SetToolTip(this.btnAddEdit, "Add");
		toolTip.SetToolTip(this.btnRemove, "Remove");
		toolTip.SetToolTip(this.btnUp, "Move Up");
		toolTip.SetToolTip(this.btnDown, "Move Down");
    }

    /// <summary>
    /// Adds an item to the list
    /// </summary>
    /// <param name="item">The item to add</param>
    public void AddItem(ListItem item)
    {
        listBox1.AddItem(item);
    }

	/// <summary>
	/// Clears the items in the listbox
	/// </summary>
	public void Clear()
	{ 
		listBox1.Clear();
	}

    /// <summary>
    /// Sets the Selected Item By the Item ID
    /// </summary>
    /// <param name="id">The ID of the Item to select</param>
    /// <returns>true if an item with the ID was found</returns>
    public bool SetSelectedByID(Guid id)
    {
        // Every entry is assumed to be a ListItem; any other object in Items makes this cast
        // throw.
        foreach (ListItem item in listBox1.Items)
        {
            if (item.ID.Equals(id))
            {
                listBox1.SelectedItem = item;
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// The Resize for the list
	/// </summary>
	/// <param name="e">EventArgs</param>
	protected override void OnResize(EventArgs e)
	{
        // The width is held at no less than 168 pixels, the width of the toolbar panel built in
        // InitializeComponent.
        if (Size.Width < 168)
        {
            Size = new Size(168, Size.Height);
        }
        base.OnResize(e);
	}

    /// <summary>
    /// OnGotFocus Event for the List
    /// </summary>
    /// <param name="e">EventArgs</param>
    protected override void OnGotFocus(EventArgs e)
    {
        // Focus on the user control itself is forwarded to the list, as with the buttons.
        ButtonGotFocus(null, EventArgs.Empty);
    }

	/// <summary>
	/// Builds a fixed 16x16 bitmap, so a source image larger than that would throw on SetPixel
	/// outside its bounds. The source image is replaced and not disposed here.
	/// </summary>
	private void ReplaceColor(Color colorFrom, Color colorTo, ref Button btn)
	{
        Color color;
		Bitmap bm = new Bitmap(16,16);
		Bitmap bmImage = (Bitmap)btn.Image;
		for (int i = 0;i < bmImage.Width;i++)
		{
			for (int k = 0;k < bmImage.Height;k++)
			{

				color = bmImage.GetPixel(i,k);
				if (color.R == colorFrom.R && color.G == colorFrom.G && color.B == colorFrom.B)
				{
					bm.SetPixel(i,k,colorTo);
				}
				else
				{
					bm.SetPixel(i, k, color);
				}
			}
		}
		btn.Image = bm;
	}




	/// <summary>
	/// EventHandler for GotFocus for the Buttons
	/// </summary>
	/// <param name="sender">Object</param>
	/// <param name="e">EventArgs</param>
	private void ButtonGotFocus(object sender, EventArgs e)
	{
		listBox1.Focus();
	}

	/// <summary>
	/// EventHandler for the Add Button Click
	/// </summary>
	/// <param name="sender">Object</param>
	/// <param name="e">EventArgs</param>
	private void btnAddEdit_Click(object sender, EventArgs e)
	{
		// Each toolbar click only raises the matching event; the work is done by subscribers such
		// as EnhancedListBox.
		if (AddButtonClicked != null)
		{
			AddButtonClicked();
		}
	}

	/// <summary>
	/// EventHandler for the Remove Button Click
	/// </summary>
	/// <param name="sender">Object</param>
	/// <param name="e">EventArgs</param>
	private void btnRemove_Click(object sender, EventArgs e)
	{
        if (RemoveButtonClicked != null)
        {
            RemoveButtonClicked();
        }
    }

	/// <summary>
	/// EventHandler for the Move Up Click
	/// </summary>
	/// <param name="sender">Object</param>
	/// <param name="e">EventArgs</param>
	private void btnUp_Click(object sender, EventArgs e)
	{
        if (MoveUpButtonClicked != null)
        {
            MoveUpButtonClicked();
        }
    }

	/// <summary>
	/// EventHandler for the Move Down Click
	/// </summary>
	/// <param name="sender">Object</param>
	/// <param name="e">EventArgs</param>
	private void btnDown_Click(object sender, EventArgs e)
	{
        if (MoveDownButtonClicked != null)
        {
            MoveDownButtonClicked();
        }
    }

	/// <summary>
	/// SelectedIndexChanged EventHandler from the List
	/// </summary>
	/// <param name="sender">Object</param>
	/// <param name="e">EventArgs</param>
	private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
	{
        // Raised with the item itself, which may be null when the selection is cleared.
        if (SelectedItemChanged != null)
        {
            SelectedItemChanged(listBox1.SelectedItem);
        }		
	}

	private void listBox1_SelectedItemTextChanged(string name)
	{
        if (SelectedItemTextChanged != null)
        {
            SelectedItemTextChanged(name);
        }
	}
	#endregion
	#region public methods
    /// <summary>
    /// Gets the Item Collection
    /// </summary>
    public ListBox.ObjectCollection Items
    {
        get { return listBox1.Items; }
    }
	#endregion

}
}
