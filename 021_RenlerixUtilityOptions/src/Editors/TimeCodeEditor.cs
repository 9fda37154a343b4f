/*
 * Edits a frame count stored as a long using a timecode control. The control is shown in the
 * property grid's drop-down when the editor service is available, and otherwise in a modal form.
 * The value returned is whatever frame the control holds when it closes.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Renlerix.Utility.Options.Editors
{
  class TimeCodeEditor : UITypeEditor
  {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      IWindowsFormsEditorService editorService = (provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService);
      Renlerix.TimeCode.TimeCodeEditor theCode = null;
      // The cast throws an InvalidCastException unless the edited property's value is a boxed
      // long.
      long val = (long)value;
      // The parameterless GetEditStyle calls the overload below, which always answers DropDown, so
      // the choice of path depends only on whether the host supplied an editor service.
      if(GetEditStyle() == UITypeEditorEditStyle.DropDown && editorService != null)
      {
        theCode = new TimeCodeEditorDropDown(editorService, val);
        (provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService).DropDownControl(theCode);
      }
      else
      {
        theCode = new Renlerix.TimeCode.TimeCodeEditor();
        theCode.Frame = val;
        Form showcode = new Form();
        showcode.Controls.Add(theCode);
        showcode.ShowDialog();
      }
      return theCode.Frame;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    private class TimeCodeEditorDropDown : Renlerix.TimeCode.TimeCodeEditor
    {
      IWindowsFormsEditorService editorService;
      private long previousFrameValue;
      /// <summary>
      /// Keeps the starting frame so the Escape handler can put it back.
      /// </summary>
      public TimeCodeEditorDropDown(IWindowsFormsEditorService editorService, long previousFrameValue)
      {
        this.editorService = editorService;
        this.previousFrameValue = previousFrameValue;
        this.Frame = previousFrameValue;
        this.EscPressed += new EmptyDelegate(TimeCodeEditorDropDown_EscPressed);
      }

      private void TimeCodeEditorDropDown_EscPressed()
      {
        // Escape in the timecode control restores the starting frame before closing so the edit
        // is discarded.
        Frame = previousFrameValue;
        this.editorService.CloseDropDown();
      }
    }


  }
}
