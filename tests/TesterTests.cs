/*
 * Opens the tester's MainForm and drives its buttons, check boxes, combo boxes and number fields,
 * checking the settings they pass to the HexTextBox and the text of the events label. xUnit builds
 * a new instance for each test and disposes it afterwards, so each test starts from a freshly
 * shown form with its eight bytes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HexTextBoxTest;
using Xunit;

namespace cybero.Controls.Tests
{
    public class TesterTests : IDisposable
    {
        private readonly MainForm form;

        public TesterTests()
        {
            // As Program starts the tester.
            Application.EnableVisualStyles();
            this.form = new MainForm();
            this.form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            this.form.Dispose();
        }

        private T Find<T>(String name) where T : Control
        {
            // The string indexer finds a control by Name among the form's own children only, not
            // inside nested containers.
            return (T)this.form.Controls[name];
        }

        private HexTextBox Hex { get { return this.Find<HexTextBox>("hexTextBox"); } }

        /// <summary>
        /// The label shows one event description at a time, so each check sees only the latest
        /// event.
        /// </summary>
        private String Events { get { return this.Find<Label>("lblEvents").Text; } }

        private void Click(String button)
        {
            this.Find<Button>(button).PerformClick();
        }

        [Fact]
        public void TheMainWindowShowsTheEightBytesItPutsIn()
        {
            Assert.Equal("Hex Text Box - Tester", this.form.Text);
            Assert.True(this.form.Visible);
            Assert.Equal("01 23 45 67 89 ab cd ef", this.Hex.Text);
        }

        [Fact]
        public void TheColorButtonsStartWithTheHexBoxColours()
        {
            // The caret button starts black, while the other two copy the box's back and fore
            // colours.
            Assert.Equal(Color.Black, this.Find<ColorButton>("btnCaretColor").Color);
            Assert.Equal(this.Hex.BackColor, this.Find<ColorButton>("btnBackColor").Color);
            Assert.Equal(this.Hex.ForeColor, this.Find<ColorButton>("btnForeColor").Color);
        }

        [Fact]
        public void TakeoverParsesTheReferenceText()
        {
            this.Find<TextBox>("refTextBox").Text = "de ad";
            // Takeover parses the reference text into the box, and the label reports the resulting
            // text change.
            this.Click("btnTakeover");
            Assert.Equal(new Byte[] { 0xDE, 0xAD }, this.Hex.Data);
            Assert.Equal("Text Changed", this.Events);
        }

        [Fact]
        public void SelectionButtonsSelectAndReport()
        {
            this.Find<NumericUpDown>("numSelStart").Value = 1;
            this.Find<NumericUpDown>("numSelEnd").Value = 3;
            // Start 1 and end 3 select bytes 1 and 2: the reported length is 2 and btnSelection
            // copies "23 45" into the reference box.
            this.Click("btnSelect");

            this.Click("btnSelStart");
            Assert.Equal("Selection Start = 1", this.Events);
            this.Click("btnSelLength");
            Assert.Equal("Selection Length = 2", this.Events);
            this.Click("btnSelection");
            Assert.Equal("23 45", this.Find<TextBox>("refTextBox").Text);
        }

        [Fact]
        public void ClearUndoAndClearButtons()
        {
            // 0x102 is WM_CHAR; one typed digit is enough to leave an undo step.
            Host.Send(this.Hex, 0x102, 'f', Keys.None);
            Assert.True(this.Hex.CanUndo());

            this.Click("btnClearUndo");
            Assert.False(this.Hex.CanUndo());
            Assert.Equal("Cleared Undo", this.Events);

            this.Click("btnClear");
            Assert.Empty(this.Hex.Data);
            Assert.Equal("Cleared", this.Events);
        }

        [Fact]
        public void CheckBoxesSetTheOptions()
        {
            this.Find<CheckBox>("chkReadOnly").Checked = true;
            Assert.True(this.Hex.ReadOnly);
            // Read only is set on the hex box and the reference box together.
            Assert.True(this.Find<TextBox>("refTextBox").ReadOnly);
            Assert.Equal("Read Only Changed", this.Events);

            this.Find<CheckBox>("chkHideSelection").Checked = false;
            this.Find<CheckBox>("chkContextMenuEnabled").Checked = false;
            this.Find<CheckBox>("chkContextMenuOptionsEnabled").Checked = false;
            this.Find<CheckBox>("chkSupportShortcuts").Checked = false;
            Assert.False(this.Hex.HideSelection || this.Hex.ContextMenuEnabled || this.Hex.ContextMenuOptionsEnabled || this.Hex.SupportShortcuts);
            // Four boxes change, and the label keeps only the last of their events.
            Assert.Equal("Support Shortcuts Changed", this.Events);

            this.Find<CheckBox>("chkEnabled").Checked = false;
            Assert.False(this.Hex.Enabled);
            Assert.Equal("Enabled Changed", this.Events);
        }

        [Fact]
        public void TheCueBannerBoxClearsAndRestoresTheBanner()
        {
            CheckBox cueBanner = this.Find<CheckBox>("chkCueBanner");
            cueBanner.Checked = false;
            // Unchecking sets CueBanner to null; checking again restores the banner text.
            Assert.Null(this.Hex.CueBanner);

            cueBanner.Checked = true;
            Assert.Equal("Input data...", this.Hex.CueBanner);
            Assert.Equal("Cue Banner Changed", this.Events);
        }

        [Fact]
        public void TheCombosSetBorderStyleAndSeparator()
        {
            this.Find<ComboBox>("cmbBorderStyle").SelectedItem = BorderStyle.FixedSingle;
            Assert.Equal(BorderStyle.FixedSingle, this.Hex.BorderStyle);
            Assert.Equal("Border Style Changed", this.Events);

            // Choosing "-" rejoins all eight bytes with a dash.
            this.Find<ComboBox>("cmbSpeparator").SelectedItem = "-";
            Assert.Equal("01-23-45-67-89-ab-cd-ef", this.Hex.Text);
            Assert.Equal("Separator Changed", this.Events);
        }

        [Fact]
        public void TheCheckBoxesFollowTheControlsOwnKeys()
        {
            // 0x100 is WM_KEYDOWN; Ctrl+U handled by the box turns UpperCase off, and the tester's
            // check box follows the change.
            Host.Send(this.Hex, 0x100, (Int32)Keys.U, Keys.Control);
            Assert.False(this.Hex.UpperCase);
            Assert.False(this.Find<CheckBox>("chkUpperCase").Checked);

            // The Insert key turns insert mode on inside the box, and the check box and label
            // follow it.
            Host.Send(this.Hex, 0x100, (Int32)Keys.Insert, Keys.None);
            Assert.True(this.Find<CheckBox>("chkInsertMode").Checked);
            Assert.Equal("Insert Mode Changed", this.Events);
        }

        [Fact]
        public void TheCaretBoxesReportTheCaretEvents()
        {
            // The caret check boxes set the Caret properties, and the label reports the caret's
            // own change events.
            this.Find<CheckBox>("chkFullsize").Checked = false;
            Assert.False(this.Hex.Caret.Fullsize);
            Assert.Equal("Fullsize Changed", this.Events);

            this.Find<CheckBox>("chkOutlined").Checked = true;
            Assert.True(this.Hex.Caret.Outlined);
            Assert.Equal("Outlined Changed", this.Events);
        }
    }
}
