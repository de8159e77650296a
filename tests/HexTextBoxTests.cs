/*
 * Drives a HexTextBox on a shown form through its properties, simulated key and character messages
 * and mouse events, checking the hex text, the bytes, the selection, the clipboard, undo and redo,
 * and the events raised. Each test builds a fresh Host from the given bytes, with the caret on the
 * first byte and overwrite mode on. Selections are byte indexes, and SetSelection takes an
 * exclusive end, so (1, 3) covers bytes 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace cybero.Controls.Tests
{
    public class HexTextBoxTests
    {
        [Fact]
        public void DataAndTextSetTheBytesAndRaiseTheirEvents()
        {
            using (Host host = new Host())
            {
                List<String> events = new List<String>();
                host.Box.DataChanged += (s, e) => events.Add("data");
                host.Box.TextChanged += (s, e) => events.Add("text");

                // Bytes show as lower-case two-digit pairs joined by the default space separator.
                host.Box.Data = new Byte[] { 0x01, 0xAB };
                Assert.Equal("01 ab", host.Box.Text);

                host.Box.Text = "ff 0";
                Assert.Equal(new Byte[] { 0xFF, 0x00 }, host.Box.Data);
                // Two entries in all over both assignments, the data event before the text event.
                Assert.Equal(new[] { "data", "text" }, events);
            }
        }

        [Fact]
        public void SeparatorIsSpaceOrOneCharacter()
        {
            using (Host host = new Host(0x01, 0x02))
            {
                host.Box.Separator = "-";
                Assert.Equal("01-02", host.Box.Text);

                // A separator longer than one character is cut to its first character, while the
                // word "space" is stored as "Space" and joins the bytes with a blank.
                host.Box.Separator = "Minus";
                Assert.Equal("M", host.Box.Separator);
                Assert.Equal("01M02", host.Box.Text);

                host.Box.Separator = "space";
                Assert.Equal("Space", host.Box.Separator);
                Assert.Equal("01 02", host.Box.Text);
            }
        }

        [Fact]
        public void TypingOverwritesTheNibbleUnderTheCaret()
        {
            using (Host host = new Host(0x01, 0x23))
            {
                // The caret starts on the high nibble of byte 0; the two digits replace both
                // nibbles and the caret skips the separator to byte 1.
                host.Type("fe");
                Assert.Equal("fe 23", host.Box.Text);

                host.Type("9");
                Assert.Equal("fe 93", host.Box.Text);
            }
        }

        [Fact]
        public void TheInsertKeySwitchesToInsertModeWhichInsertsAByte()
        {
            using (Host host = new Host(0x01))
            {
                Int32 changes = 0;
                host.Box.InsertModeChanged += (s, e) => changes++;

                // Insert toggles InsertMode and raises InsertModeChanged once.
                host.Key(Keys.Insert);
                Assert.True(host.Box.InsertMode);
                Assert.Equal(1, changes);

                // The first digit inserts a new byte before 01 and the second fills its low
                // nibble.
                host.Type("ab");
                Assert.Equal("ab 01", host.Box.Text);
            }
        }

        [Fact]
        public void TypingAtTheEndAppendsAByte()
        {
            using (Host host = new Host(0x01))
            {
                // End puts the caret after the last byte, where a digit starts a new byte.
                host.Key(Keys.End);
                host.Type("bc");
                Assert.Equal("01 bc", host.Box.Text);

                using (Host empty = new Host())
                {
                    // With no data the first digit becomes the high nibble of a new byte whose low
                    // nibble is zero.
                    empty.Type("7");
                    Assert.Equal("70", empty.Box.Text);
                }
            }
        }

        [Fact]
        public void OtherCharactersReadOnlyAndDisabledRefuseTyping()
        {
            using (Host host = new Host(0x01))
            {
                // g is not a hex digit, and the later digits are refused by the read-only and then
                // the disabled box, so the byte stays 01.
                host.Type("g");
                host.Box.ReadOnly = true;
                host.Type("f");
                host.Box.ReadOnly = false;
                host.Box.Enabled = false;
                host.Type("f");
                Assert.Equal("01", host.Box.Text);
            }
        }

        [Fact]
        public void TypingOverASelectionReplacesItWithOneByte()
        {
            using (Host host = new Host(0x01, 0x23, 0x45))
            {
                // (0, 2) selects 01 and 23, and the two digits replace both with the single byte
                // cd.
                host.Box.SetSelection(0, 2);
                host.Type("cd");
                Assert.Equal("cd 45", host.Box.Text);
            }
        }

        [Fact]
        public void BackspaceClearsTheNibbleBeforeTheCaret()
        {
            using (Host host = new Host(0x12, 0x34))
            {
                host.Key(Keys.End);
                // Backspace clears rather than removes: from the end it zeroes the low nibble of
                // 0x34, then its high nibble.
                host.Key(Keys.Back);
                Assert.Equal("12 30", host.Box.Text);

                host.Key(Keys.Back);
                Assert.Equal("12 00", host.Box.Text);
            }
        }

        [Fact]
        public void CtrlBackspaceZeroesTheByteBeforeAndWithShiftRemovesIt()
        {
            using (Host host = new Host(0x12, 0x34))
            {
                // Ctrl+Right moves a whole byte, so Ctrl+Backspace zeroes byte 0 before the caret.
                host.Key(Keys.Right, Keys.Control);
                host.Key(Keys.Back, Keys.Control);
                Assert.Equal("00 34", host.Box.Text);

                host.Key(Keys.Right, Keys.Control);
                // The result shows the caret went back to byte 0 after Ctrl+Backspace: Ctrl+Right
                // returns it to byte 1, and with Shift the zeroed byte is removed.
                host.Key(Keys.Back, Keys.Control | Keys.Shift);
                Assert.Equal("34", host.Box.Text);
            }
        }

        [Fact]
        public void BackspaceZeroesASelection()
        {
            using (Host host = new Host(0x12, 0x34, 0x56))
            {
                host.Box.SetSelection(1, 3);
                // With a selection Backspace zeroes each selected byte, here bytes 1 and 2, and
                // keeps the length.
                host.Key(Keys.Back);
                Assert.Equal("12 00 00", host.Box.Text);
            }
        }

        [Fact]
        public void DeleteMarksTheByteUnderTheCaretThenRemovesIt()
        {
            using (Host host = new Host(0x12, 0x34))
            {
                Int32 deleted = 0;
                host.Box.Deleted += (s, e) => deleted++;

                // Without a selection the first Delete only selects the byte under the caret; the
                // second removes it, and Deleted is raised only then.
                host.Key(Keys.Delete);
                Assert.Equal("12 34", host.Box.Text);
                Assert.Equal("12", host.Box.SelectedText);

                host.Key(Keys.Delete);
                Assert.Equal("34", host.Box.Text);
                Assert.Equal(1, deleted);
            }
        }

        [Fact]
        public void ShiftWithArrowsHomeAndEndSelectsWholeBytes()
        {
            using (Host host = new Host(0x01, 0x23, 0x45, 0x67))
            {
                // Plain Right moves by nibble, but with Shift each press extends the selection by
                // one whole byte from byte 0.
                host.Key(Keys.Right, Keys.Shift);
                host.Key(Keys.Right, Keys.Shift);
                Assert.Equal(0, host.Box.SelectionStart);
                Assert.Equal(2, host.Box.SelectionLength);
                Assert.Equal("01 23", host.Box.SelectedText);

                host.Key(Keys.End, Keys.Shift);
                Assert.Equal(new Byte[] { 0x01, 0x23, 0x45, 0x67 }, host.Box.SelectedData);

                host.Key(Keys.Escape);
                Assert.Equal(0, host.Box.SelectionLength);

                host.Key(Keys.End);
                // From the end Shift+Left selects the last byte; Shift+Home then extends back to
                // byte 0, so all four bytes are selected.
                host.Key(Keys.Left, Keys.Shift);
                Assert.Equal("67", host.Box.SelectedText);

                host.Key(Keys.Home, Keys.Shift);
                Assert.Equal(0, host.Box.SelectionStart);
                Assert.Equal(4, host.Box.SelectionLength);
            }
        }

        [Fact]
        public void ArrowsMoveByNibbleAndWithCtrlByByte()
        {
            using (Host host = new Host(0x01, 0x23, 0x45))
            {
                // Right moves one nibble, so f replaces the low nibble of byte 0 and the caret
                // passes on to byte 1.
                host.Key(Keys.Right);
                host.Type("f");
                Assert.Equal("0f 23 45", host.Box.Text);

                // Ctrl+Right goes to byte 2 and Left steps back to the low nibble of byte 1,
                // turning 23 into 2a.
                host.Key(Keys.Right, Keys.Control);
                host.Key(Keys.Left);
                host.Type("a");
                Assert.Equal("0f 2a 45", host.Box.Text);

                host.Key(Keys.Home);
                // Home, two Ctrl+Right and one Ctrl+Left leave the caret at the start of byte 1,
                // so b replaces its high nibble.
                host.Key(Keys.Right, Keys.Control);
                host.Key(Keys.Right, Keys.Control);
                host.Key(Keys.Left, Keys.Control);
                host.Type("b");
                Assert.Equal("0f ba 45", host.Box.Text);
            }
        }

        [Fact]
        public void SetSelectionTakesEitherOrderAndSelectAllAndDeselectAllFollow()
        {
            using (Host host = new Host(0x01, 0x23, 0x45, 0x67))
            {
                host.Box.SetSelection(1, 3);
                Assert.Equal("23 45", host.Box.SelectedText);

                // The bounds may come in either order; (3, 1) selects the same bytes as (1, 3).
                host.Box.SetSelection(3, 1);
                Assert.Equal(1, host.Box.SelectionStart);
                Assert.Equal(2, host.Box.SelectionLength);

                // An end past the data is limited to its length, so (2, 99) selects bytes 2 and 3.
                host.Box.SetSelection(2, 99);
                Assert.Equal("45 67", host.Box.SelectedText);

                host.Box.SelectAll();
                Assert.Equal(4, host.Box.SelectionLength);

                host.Box.DeselectAll();
                Assert.False(host.Box.IsSelected());
            }
        }

        [Fact]
        public void CopyCutAndPasteMoveHexTextThroughTheClipboard()
        {
            using (Host host = new Host(0x01, 0x23, 0x45))
            {
                List<String> events = new List<String>();
                host.Box.Copied += (s, e) => events.Add("copied");
                host.Box.Cutted += (s, e) => events.Add("cutted");
                host.Box.Pasted += (s, e) => events.Add("pasted");

                host.Box.SetSelection(0, 1);
                host.Key(Keys.C, Keys.Control);
                Assert.Equal("01", Clipboard.GetText());

                host.Key(Keys.End);
                // Pasting with the caret after the last byte appends the clipboard bytes.
                host.Key(Keys.V, Keys.Control);
                Assert.Equal("01 23 45 01", host.Box.Text);

                host.Box.SetSelection(1, 3);
                // Cut copies bytes 1 and 2 as "23 45" and removes them.
                host.Key(Keys.X, Keys.Control);
                Assert.Equal("23 45", Clipboard.GetText());
                Assert.Equal("01 01", host.Box.Text);

                Clipboard.SetText("aa bb cc");
                host.Box.SetSelection(0, 1);
                // The paste replaces the selected byte 01 with the three clipboard bytes.
                host.Box.Paste();
                Assert.Equal("aa bb cc 01", host.Box.Text);

                host.Box.Copy();
                host.Box.Cut();
                // One entry for each shortcut and Paste call above, and none for the last Copy and
                // Cut.
                Assert.Equal(new[] { "copied", "pasted", "cutted", "pasted" }, events);
            }
        }

        [Fact]
        public void PasteInTheMiddleInsertsAtTheCaret()
        {
            using (Host host = new Host(0x01, 0x02))
            {
                Clipboard.SetText("ff");
                // With nothing selected the pasted byte goes in before 02 and nothing is
                // overwritten.
                host.Key(Keys.Right, Keys.Control);
                host.Box.Paste();
                Assert.Equal("01 ff 02", host.Box.Text);
            }
        }

        [Fact]
        public void UndoAndRedoReverseTypingPasteAndDelete()
        {
            using (Host host = new Host(0x01, 0x23, 0x45))
            {
                host.Type("f");
                host.Key(Keys.Z, Keys.Control);
                Assert.Equal("01 23 45", host.Box.Text);
                host.Key(Keys.Y, Keys.Control);
                Assert.Equal("f1 23 45", host.Box.Text);

                Clipboard.SetText("aa bb cc");
                host.Box.SetSelection(1, 2);
                // The paste replaces byte 1 with three bytes; Undo restores 23 and Redo brings
                // back all three.
                host.Box.Paste();
                Assert.Equal("f1 aa bb cc 45", host.Box.Text);
                host.Box.Undo();
                Assert.Equal("f1 23 45", host.Box.Text);
                host.Box.Redo();
                Assert.Equal("f1 aa bb cc 45", host.Box.Text);

                host.Box.SetSelection(0, 2);
                // With a selection Delete removes at once, and Undo restores both bytes.
                host.Box.Delete();
                Assert.Equal("bb cc 45", host.Box.Text);
                host.Box.Undo();
                Assert.Equal("f1 aa bb cc 45", host.Box.Text);

                host.Key(Keys.End);
                host.Box.Paste();
                Assert.Equal("f1 aa bb cc 45 aa bb cc", host.Box.Text);
                host.Box.Undo();
                Assert.Equal("f1 aa bb cc 45", host.Box.Text);
                host.Box.Redo();
                Assert.Equal("f1 aa bb cc 45 aa bb cc", host.Box.Text);

                // A new edit after this Undo leaves Redo nothing to reapply: the appended paste
                // stays gone and only the first byte changes to 01.
                host.Box.Undo();
                host.Key(Keys.Home);
                host.Type("0");
                host.Box.Redo();
                Assert.Equal("01 aa bb cc 45", host.Box.Text);
            }
        }

        [Fact]
        public void ClearUndoEmptiesBothStacksAndClearEmptiesTheData()
        {
            using (Host host = new Host(0x01, 0x23))
            {
                host.Type("ff");
                // One Undo after two digits still leaves CanUndo true, so the digits were recorded
                // as more than one step.
                host.Box.Undo();
                Assert.True(host.Box.CanUndo() && host.Box.CanRedo());

                host.Box.ClearUndo();
                Assert.False(host.Box.CanUndo() || host.Box.CanRedo());

                host.Box.Clear();
                Assert.Empty(host.Box.Data);
            }
        }

        [Fact]
        public void WithoutShortcutsCtrlASelectsNothingAndCtrlUIsIgnored()
        {
            using (Host host = new Host(0x01, 0x23))
            {
                // With shortcuts off Ctrl+A selects nothing and Ctrl+U, which turns UpperCase off
                // in the tester test, leaves it true.
                host.Box.SupportShortcuts = false;
                host.Key(Keys.A, Keys.Control);
                host.Key(Keys.U, Keys.Control);
                Assert.False(host.Box.IsSelected());
                Assert.True(host.Box.UpperCase);
            }
        }

        [Fact]
        public void ClickPlacesTheCaretAndDragSelectsWholeBytes()
        {
            using (Host host = new Host(0x01, 0x23, 0x45, 0x67))
            {
                // The test counts x from the text's left edge without a border, each byte filling
                // three character cells of the width measured from "#".
                host.Box.BorderStyle = BorderStyle.None;
                Int32 width;
                using (Graphics graphics = host.Box.CreateGraphics())
                {
                    width = (Int32)Math.Ceiling(graphics.MeasureString("#", host.Box.Font, 100, StringFormat.GenericTypographic).Width);
                }

                // 3 * width + 1 falls just inside the first digit of byte 1, so the click puts the
                // caret on its high nibble and f turns 23 into f3.
                host.Box.Mouse("down", 3 * width + 1);
                host.Box.Mouse("up", 3 * width + 1);
                host.Type("f");
                Assert.Equal("01 f3 45 67", host.Box.Text);

                host.Box.Mouse("down", 3 * width + 1);
                host.Box.Mouse("move", 3 * width + 1);
                // Dragging on to the first digit of byte 3 selects whole bytes 1 and 2 only.
                host.Box.Mouse("move", 9 * width + 1);
                host.Box.Mouse("up", 9 * width + 1);
                Assert.Equal("f3 45", host.Box.SelectedText);

                // A click past the end of the text puts the caret after the last byte, so e
                // appends e0.
                host.Box.Mouse("down", 50 * width);
                host.Type("e");
                Assert.Equal("01 f3 45 67 e0", host.Box.Text);
            }
        }

        [Fact]
        public void CaretSettingsRaiseTheirEventsAndRecreateTheCaret()
        {
            using (Host host = new Host(0x01))
            {
                List<String> events = new List<String>();
                host.Box.Caret.FullsizeChanged += (s, e) => events.Add("fullsize");
                host.Box.Caret.OutlinedChanged += (s, e) => events.Add("outlined");
                host.Box.Caret.FillingChanged += (s, e) => events.Add("filling");

                host.Box.Caret.Fullsize = false;
                host.Box.Caret.Outlined = true;
                host.Box.Caret.Filling = Color.Red;
                // Setting the same Filling again raises no second FillingChanged.
                host.Box.Caret.Filling = Color.Red;
                host.Box.InsertMode = true;

                Assert.Equal(new[] { "fullsize", "outlined", "filling" }, events);
                host.Type("a");
                // With the caret settings changed and insert mode on, a inserts the byte a0 before
                // 01.
                Assert.Equal("a0 01", host.Box.Text);
            }
        }
    }
}
