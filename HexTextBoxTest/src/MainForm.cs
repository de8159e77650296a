/*
 * Drives a form for trying out a hex-entry text box by hand: each checkbox, combo box, button and
 * dialog handler writes one setting or performs one action on hexTextBox, and most of them also
 * move focus to the box when chkAutoFocus is ticked. The constructor fills the controls from the
 * box's current values, which can fire their change handlers; these write the same values back.
 * Every event the box or its caret raises is reported by a handler that overwrites lblEvents with
 * the event's name, so the label shows only the latest one. The insert-mode and upper-case
 * handlers also copy the box's state back into their checkboxes, keeping them in step when the
 * change starts inside the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using cybero.Controls;

namespace HexTextBoxTest
{

  /// <summary>
  /// This is the test form for the hex text box control.
  /// </summary>
  public partial class MainForm : Form
  {

    /// <summary>
    /// Cue banner text saved when chkCueBanner is unticked, so that ticking it again can restore
    /// it; the constructor seeds it with the box's starting cue banner.
    /// </summary>
    private string oldCueBanner = "";


    /// <summary>
    /// This is the class constructor.
    /// </summary>
    public MainForm()
    {

      // Creates every control field used below, so it must run before any of them is touched.
      InitializeComponent();

      // The border styles are added before SelectedItem is set so the box's current style can be
      // matched to an item; that match raises SelectedIndexChanged, which writes the same style
      // back to the box.
      this.cmbBorderStyle.Items.AddRange(new object[] {
        BorderStyle.None,
        BorderStyle.FixedSingle,
        BorderStyle.Fixed3D
      });

      this.cmbBorderStyle.SelectedItem   = this.hexTextBox.BorderStyle;

      // The separator combo keeps its default editable style, so its text is set directly rather
      // than by picking an item.
      this.cmbSpeparator.Text            = this.hexTextBox.Separator;
      // The caret's events are subscribed by hand here, since the designer wires only the box's
      // own events.
      this.hexTextBox.Caret.FillingChanged += new EventHandler<EventArgs>(this.Caret_FillingChanged);
      this.hexTextBox.Caret.FullsizeChanged += new EventHandler<EventArgs>(this.Caret_FullsizeChanged);
      this.hexTextBox.Caret.OutlinedChanged += new EventHandler<EventArgs>(this.Caret_OutlinedChanged);

      // Sample bytes give the box content to select, cut and copy as soon as the form opens.
      this.hexTextBox.Data = new byte[] {
        0x01, 0x23, 0x45, 0x67,
        0x89, 0xAB, 0xCD, 0xEF
      };

      this.refTextBox.Text               = "This is a reference text!";
      // Each assignment raises CheckedChanged only where the box's value differs from the
      // checkbox's current state; the handler then writes the same value back to the box, and
      // focuses it too, because chkAutoFocus starts ticked.
      this.chkInsertMode.Checked         = this.hexTextBox.InsertMode;
      this.chkFullsize.Checked           = this.hexTextBox.Caret.Fullsize;
      this.chkOutlined.Checked           = this.hexTextBox.Caret.Outlined;
      this.chkEnabled.Checked            = this.hexTextBox.Enabled;
      this.chkReadOnly.Checked           = this.hexTextBox.ReadOnly;
      this.chkUpperCase.Checked          = this.hexTextBox.UpperCase;
      this.chkHideSelection.Checked      = this.hexTextBox.HideSelection;
      this.chkContextMenuOptionsEnabled.Checked = this.hexTextBox.ContextMenuOptionsEnabled;
      this.chkContextMenuEnabled.Checked = this.hexTextBox.ContextMenuEnabled;
      this.chkSupportShortcuts.Checked   = this.hexTextBox.SupportShortcuts;

      // oldCueBanner must be filled before chkCueBanner is ticked: ticking it runs
      // chkCueBanner_CheckedChanged, which, when a cue banner is already set, writes oldCueBanner
      // into the box and would otherwise blank it.
      this.oldCueBanner = this.hexTextBox.CueBanner;
      this.chkCueBanner.Checked = !String.IsNullOrEmpty(this.oldCueBanner);

      // The reference box mirrors the hex box's enabled and read-only state, as the two matching
      // checkbox handlers keep doing later.
      this.refTextBox.Enabled            = this.hexTextBox.Enabled;
      this.refTextBox.ReadOnly           = this.hexTextBox.ReadOnly;

      // The font button shows the current font, and the colour buttons show swatches of the
      // current colours.
      this.btnTextFont.Font              = this.hexTextBox.Font;
      this.btnBackColor.Color            = this.hexTextBox.BackColor;
      this.btnForeColor.Color            = this.hexTextBox.ForeColor;
      this.btnCaretColor.Color           = this.hexTextBox.Caret.Filling;

    }


    private void MainForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs args)
    {
      System.Windows.Forms.Help.ShowHelp(this, "hextextbox.chm");
    }

    private void chkInsertMode_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.InsertMode = this.chkInsertMode.Checked;
    }

    private void cmbBorderStyle_SelectedIndexChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.BorderStyle = (System.Windows.Forms.BorderStyle)this.cmbBorderStyle.SelectedItem;
    }

    private void btnCaretColor_Click(object sender, EventArgs args)
    {
      // The dialog opens on the current colour. On OK the box takes the new colour and the swatch
      // is read back from the box, so it shows what the box kept. Focus returns to the box in both
      // branches.
      this.dlgColor.Color = this.hexTextBox.Caret.Filling;
      if (DialogResult.OK == this.dlgColor.ShowDialog(this))
      {
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
        this.hexTextBox.Caret.Filling = this.dlgColor.Color;
        this.btnCaretColor.Color = this.hexTextBox.Caret.Filling;
      }
      else
      {
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      }
    }

    private void btnTextFont_Click(object sender, EventArgs args)
    {
      // Unlike the colour handlers, focus moves to the box only after the new font is applied;
      // Cancel leaves the font unchanged.
      this.dlgFont.Font = this.hexTextBox.Font;
      if (DialogResult.OK == this.dlgFont.ShowDialog(this))
      {
        this.hexTextBox.Font = this.dlgFont.Font;
        this.btnTextFont.Font = this.hexTextBox.Font;
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      }
      else
      {
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      }
    }

    private void chkFullsize_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.Caret.Fullsize = this.chkFullsize.Checked;
    }

    private void btnBackColor_Click(object sender, EventArgs args)
    {
      this.dlgColor.Color = this.hexTextBox.BackColor;
      if (DialogResult.OK == this.dlgColor.ShowDialog(this))
      {
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
        this.hexTextBox.BackColor = this.dlgColor.Color;
        this.btnBackColor.Color = this.hexTextBox.BackColor;
      }
      else
      {
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      }
    }

    private void btnForeColor_Click(object sender, EventArgs args)
    {
      this.dlgColor.Color = this.hexTextBox.ForeColor;
      if (DialogResult.OK == this.dlgColor.ShowDialog(this))
      {
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
        this.hexTextBox.ForeColor = this.dlgColor.Color;
        this.btnForeColor.Color = this.hexTextBox.ForeColor;
      }
      else
      {
        if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      }
    }

    private void chkOutlined_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.Caret.Outlined = this.chkOutlined.Checked;
    }

    private void chkEnabled_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      // The reference box copies the hex box's resulting state rather than the checkbox, so the
      // two boxes stay alike.
      this.hexTextBox.Enabled = this.chkEnabled.Checked;
      this.refTextBox.Enabled = this.hexTextBox.Enabled;
    }

    private void chkReadOnly_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.ReadOnly = this.chkReadOnly.Checked;
      this.refTextBox.ReadOnly = this.hexTextBox.ReadOnly;
    }

    private void chkUpperCase_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.UpperCase = this.chkUpperCase.Checked;
    }

    private void btnTakeover_Click(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      // Hands the reference box's text to the hex box as is; what the box keeps of text that is
      // not hex is up to the box.
      this.hexTextBox.Text = this.refTextBox.Text;
    }

    private void btnSelect_Click(object sender, EventArgs args)
    {
      // Each decimal goes through its string form to an int, so a value of 5 gives "5" and then 5.
      // If either parse fails, the selection is left alone. The two numbers are passed as start
      // and end, not as start and length.
      int start = 0;
      int end = 0;
      if (Int32.TryParse(this.numSelStart.Value.ToString(), out start))
      {
        if (Int32.TryParse(this.numSelEnd.Value.ToString(), out end))
        {
          if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
          this.hexTextBox.SetSelection(start, end);
        }
      }
    }

    private void btnClear_Click(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.Clear();
    }

    private void btnClearUndo_Click(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.ClearUndo();
    }

    private void cmbSpeparator_Leave(object sender, EventArgs args)
    {
      // Leaving the editable combo applies text typed into it, which picking an item does not
      // cover. The text goes through unchanged, "Space" included.
      this.hexTextBox.Separator = this.cmbSpeparator.Text;
    }

    private void cmbSpeparator_SelectedValueChanged(object sender, EventArgs args)
    {
      // Runs when an item is picked; it writes the same property as the Leave handler above.
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.Separator = this.cmbSpeparator.Text;
    }

    private void chkHideSelection_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.HideSelection = this.chkHideSelection.Checked;
    }

    private void chkContextMenuOptionsEnabled_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.ContextMenuOptionsEnabled = this.chkContextMenuOptionsEnabled.Checked;
    }

    private void chkContextMenuEnabled_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.ContextMenuEnabled = this.chkContextMenuEnabled.Checked;
    }

    private void chkSupportShortcuts_CheckedChanged(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.hexTextBox.SupportShortcuts = this.chkSupportShortcuts.Checked;
    }

    private void chkCueBanner_CheckedChanged(object sender, EventArgs args)
    {
      // Ticked with no cue banner set: restore the saved text, or a default text when none was
      // saved. Ticked with a cue banner already set, as during construction: write oldCueBanner
      // over it. Unticked: save the current text first, then clear the banner with null.
      if (this.chkCueBanner.Checked)
      {
        if (String.IsNullOrEmpty(this.hexTextBox.CueBanner))
        {
          if (String.IsNullOrEmpty(this.oldCueBanner))
          {
            this.hexTextBox.CueBanner = "This is a Cue Banner";
          }
          else
          {
            this.hexTextBox.CueBanner = this.oldCueBanner;
          }
        }
        else
        {
          this.hexTextBox.CueBanner = this.oldCueBanner;
        }
      }
      else
      {
        this.oldCueBanner = this.hexTextBox.CueBanner;
        this.hexTextBox.CueBanner = null;
      }
    }

    private void btnSelStart_Click(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      // Shows the box's selection start in the event label, where the next box event will
      // overwrite it.
      this.lblEvents.Text = "Selection Start = " + this.hexTextBox.SelectionStart;
    }

    private void btnSelLength_Click(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      this.lblEvents.Text = "Selection Length = " + this.hexTextBox.SelectionLength;
    }

    private void btnSelection_Click(object sender, EventArgs args)
    {
      if (this.chkAutoFocus.Checked) this.hexTextBox.Focus();
      // Copies the selected text, as the box reports it, into the reference box so the two can be
      // compared.
      this.refTextBox.Text = this.hexTextBox.SelectedText;
    }

    /// <summary>
    /// This handler and the next two are raised by the caret object subscribed in the constructor.
    /// </summary>
    private void Caret_OutlinedChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Outlined Changed";
    }

    private void Caret_FullsizeChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Fullsize Changed";
    }

    private void Caret_FillingChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Filling Changed";
    }

    /// <summary>
    /// From here on, each handler only overwrites lblEvents, so the label names only the most
    /// recent event.
    /// </summary>
    private void hexTextBox_DataChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Data Changed";
    }

    private void hexTextBox_SeparatorChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Separator Changed";
    }

    private void hexTextBox_UpperCaseChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Upper Case Changed";
      // Copies the box's state back so the checkbox follows changes made inside the box, such as
      // through its shortcut; the CheckedChanged this may raise writes the same value back to the
      // box.
      this.chkUpperCase.Checked = this.hexTextBox.UpperCase;
    }

    private void hexTextBox_TextChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Text Changed";
    }

    private void hexTextBox_BorderStyleChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Border Style Changed";
    }

    private void hexTextBox_InsertModeChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Insert Mode Changed";
      // Same write-back as for upper case, so the checkbox follows insert mode when it is toggled
      // inside the box.
      this.chkInsertMode.Checked = this.hexTextBox.InsertMode;
    }

    private void hexTextBox_ReadOnlyChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Read Only Changed";
    }

    private void hexTextBox_HideSelectionChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Hide Selection Changed";
    }

    private void hexTextBox_EnabledChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Enabled Changed";
    }

    private void hexTextBox_Undone(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Undone";
    }

    private void hexTextBox_Redone(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Redone";
    }

    private void hexTextBox_Cutted(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Cutted";
    }

    private void hexTextBox_Deleted(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Deleted";
    }

    private void hexTextBox_Copied(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Copied";
    }

    private void hexTextBox_Pasted(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Pasted";
    }

    private void hexTextBox_ContextMenuOptionsEnabledChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Context Menu Options Enabled Changed";
    }

    private void hexTextBox_ContextMenuEnabledChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Context Menu Enabled Changed";
    }

    private void hexTextBox_SupportShortcutsChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Support Shortcuts Changed";
    }

    private void hexTextBox_Cleared(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Cleared";
    }

    private void hexTextBox_ClearedUndo(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Cleared Undo";
    }

    private void hexTextBox_CueBannerChanged(object sender, EventArgs args)
    {
      this.lblEvents.Text = "Cue Banner Changed";
    }

  } // MainForm

} // HexTextBoxTest
