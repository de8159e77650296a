/*
 * A single-line WinForms control that shows a list of bytes as hex pairs and lets the user edit
 * them. Each byte is painted as two digit cells plus one separator cell, and a native bitmap caret
 * is positioned over those cells. Key messages are caught in PreProcessMessage and passed to
 * handlers that move the caret, grow or shrink the selection, or change bytes; mouse handlers map
 * pixel positions onto the same cell index. Each editing command pushes an UndoItem holding the
 * byte offset and the old and new bytes, clears the redo stack, and lets Undo and Redo move items
 * between the two stacks. The shared state is the byte buffer, the caret index, the scroll offset
 * and the selection ends, all counted in cells of three per byte, and SetCaretIndex is the single
 * place that clamps, skips separators, scrolls and repaints.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using System.Collections;
using System.Collections.Generic;

namespace cybero.Controls
{
    /// <summary>
    /// Two coordinate systems meet here: byte indices into the buffer, and cell indices where byte
    /// i owns cells 3i (high digit), 3i+1 (low digit) and 3i+2 (separator). Caret, selection and
    /// scroll fields use cell indices, so dividing by 3 yields a byte and multiplying by 3 yields
    /// that byte's first cell; for bytes 0x12 0x34 the cells are 0='1', 1='2', 2=separator, 3='3',
    /// 4='4', and 5 is the end position.
    /// </summary>
    public class HexTextBox : Control
    {
        // ------------------------------------------------------------------------------------
        // Constants
        // ------------------------------------------------------------------------------------

        private const String PLAIN_SEPARATOR = "Space";

        /// <summary>
        /// GetSeparator maps a null, empty or "Space" separator string to this blank character, so
        /// the default separator field value of PLAIN_SEPARATOR is drawn and parsed as a blank.
        /// </summary>
        private const Char DEFAULT_SEPARATOR = ' ';

        // The following constants are based on MSDN Virtual-Key Codes.

        private const Int32 WM_KEYDOWN = 0x100;
        /// <summary>
        /// PreProcessMessage routes these window message identifiers (key down, key up, character)
        /// to ProcessKeyDown, ProcessKeyUp and ProcessChar.
        /// </summary>
        private const Int32 WM_KEYUP = 0x101;
        private const Int32 WM_CHAR = 0x102;

        // ------------------------------------------------------------------------------------
        // Local classes
        // ------------------------------------------------------------------------------------

        private class UndoItem
        {
            /// <summary>
            /// Tells Undo and Redo how to replay an item: Inserted means OldData was inserted at
            /// Offset, Removed means OldData was taken out at Offset, and Replaced means OldData at
            /// Offset was swapped for NewData. Unknown has no replay branch, so Undo and Redo leave
            /// the buffer alone when they pop it.
            /// </summary>
            internal enum Action
            {
                Unknown = 0x00,

                Inserted = 0x01,
                Removed = 0x02,
                Replaced = 0x03
            }

            /// <summary>
            /// Used for Inserted and Removed items, where one array is enough; NewData stays null,
            /// so only Replaced items may read it.
            /// </summary>
            public UndoItem(Action what, Int32 offset, Byte[] oldData)
            {
                Debug.Assert(!(oldData == null));

                this.What = what;
                this.Offset = offset;
                this.OldData = oldData;
                this.NewData = null;
            }

            /// <summary>
            /// Used for Replaced items; the two arrays may differ in length (a paste over a
            /// two-byte selection can store two old bytes and five new ones), which is why Undo and
            /// Redo remove by one array's length and insert the other.
            /// </summary>
            public UndoItem(Action what, Int32 offset, Byte[] oldData, Byte[] newData) : this(what, offset, oldData)
            {
                Debug.Assert(!(newData == null));

                this.NewData = newData;
            }

            public Action What { get; private set; }
            public Int32 Offset { get; private set; }
            public Byte[] OldData { get; private set; }
            public Byte[] NewData { get; private set; }
        }

        // ------------------------------------------------------------------------------------
        // Variables
        // ------------------------------------------------------------------------------------

        private StringFormat stringFormat;
        /// <summary>
        /// The client rectangle minus the border; painting is clipped to it, and its width divided
        /// by the cell width gives how many cells fit (GetMaxVisible).
        /// </summary>
        private Rectangle drawingBounds;
        /// <summary>
        /// Size of one character cell rounded up to whole pixels by CalculateCharacterSize; its
        /// width is the horizontal step for both drawing and caret placement, so every cell must be
        /// the same width.
        /// </summary>
        private SizeF charSize;

        /// <summary>
        /// The last built default context menu, kept so the next ShowDefaultMenu call can dispose
        /// it before building a fresh one.
        /// </summary>
        private ContextMenu defaultMenu = null;

        /// <summary>
        /// Non-generic stacks that hold UndoItem objects; each new edit pushes onto undoStack and
        /// clears redoStack, and Undo/Redo pop from one and push the same item onto the other.
        /// </summary>
        private Stack undoStack = new Stack();
        private Stack redoStack = new Stack();

        /// <summary>
        /// caretIndex is the caret's cell index in the whole content (0 up to GetCaretLimit).
        /// caretOffset is the first cell shown at the left edge, i.e. the horizontal scroll
        /// position, kept at a multiple of 3 when scrolling right.
        /// </summary>
        private Int32 caretIndex = 0;
        private Int32 caretOffset = 0;

        /// <summary>
        /// Cell indices of the selection ends: the anchor is where the selection started, the
        /// active end follows the caret. They are equal (both reset to 0 by ReleaseSelection) when
        /// nothing is selected, and the selected bytes span from min/3 up to (max+1)/3.
        /// </summary>
        private Int32 selAnchor = 0;
        private Int32 selActive = 0;

        /// <summary>
        /// Pixel origin of cell 0 inside the border, copied from drawingBounds by
        /// UpdateDrawingBounds; every cell-to-pixel conversion adds these.
        /// </summary>
        private Int32 xOffset = 0;
        private Int32 yOffset = 0;

        /// <summary>
        /// True while the left button is dragging a selection; OnMouseMove sets it and fixes the
        /// anchor on the first move, OnMouseUp clears it and shows the caret again.
        /// </summary>
        private Boolean mouseSelect = false;

        /// <summary>
        /// The managed bitmap drawn for the caret and the GDI bitmap handle made from it for the
        /// native caret; both are released in DestroyCaret and OnHandleDestroyed, and the handle
        /// must be deleted through NativeAccess.DeleteObject.
        /// </summary>
        private Bitmap caretBitmap = null;
        private IntPtr hCaretBitmap = IntPtr.Zero;

        // ------------------------------------------------------------------------------------
        // Internal data (managed properties)
        // ------------------------------------------------------------------------------------

        private List<Byte> buffer = new List<Byte>();

        // The following members are based on default WinForms members from the below given
        // URL's but adjusted to the specific scope of this control. Further I added members
        // which makes the control more suitable for my uses.
        //
        // http://referencesource.microsoft.com/#WinForms/Managed/System/WinForms/TextBox.cs
        // https://referencesource.microsoft.com/#System.Windows.Forms/winforms/Managed/System/WinForms/Control.cs

        private CaretSettings caretSettings = null;
        /// <summary>
        /// Backing fields for the public properties; each setter below returns early when the value
        /// is unchanged, so the change events only fire on real changes.
        /// </summary>
        private Boolean insertMode = false;
        private Boolean upperCase = true;
        private Boolean readOnly = false;
        private Boolean hideSelection = true;
        private Boolean contextMenuOptionsEnabled = true;
        private Boolean contextMenuEnabled = true;
        private Boolean supportShortcuts = true;
        private BorderStyle borderStyle = BorderStyle.Fixed3D;
        /// <summary>
        /// Holds either the word "Space" or a single character; GetSeparator turns it into the one
        /// character used for drawing, for Text and for clipboard text.
        /// </summary>
        private String separator = PLAIN_SEPARATOR;
        private String cueBanner = null;

        // ------------------------------------------------------------------------------------
        // Public properties
        // ------------------------------------------------------------------------------------

        [DefaultValue("")]
        public override String Text
        {
            // Formats the whole buffer with HexParser using the current separator character, so
            // the same bytes give different Text when Separator changes.
            get
            {
                return HexParser.ToString(buffer.ToArray(), this.GetSeparator());
            }
            set
            {
                // Null is treated as empty input. Parsing uses the current separator, so text must
                // be written with that separator to be split into bytes the way it appears.
                if (value == null)
                {
                    value = String.Empty;
                }

                buffer = new List<Byte>(HexParser.ToArray(value, this.GetSeparator()));

                // A wholesale replacement invalidates all recorded offsets, so undo history is
                // dropped before the change is announced.
                this.ClearUndo();

                // OnTextChanged is overridden to release the selection and home the caret before
                // raising TextChanged, so handlers see a cleared selection.
                this.OnTextChanged(EventArgs.Empty);

                this.SetCaretIndex(0);
            }
        }

        /// <summary>
        /// Read-only reference to the settings object; the constructor subscribes to its change
        /// events, so editing its members rebuilds the caret instead of replacing the object.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaretSettings Caret
        {
            get
            {
                return this.caretSettings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Byte[] Data
        {
            // Returns a new array each call, so callers can alter it without touching the
            // control's buffer.
            get
            {
                return this.buffer.ToArray();
            }
            // Like the Text setter this drops undo history and puts the caret at 0, but it raises
            // DataChanged instead of TextChanged.
            set
            {
                // Note that the following prevents the buffer become null.

                if (value == null || value.Length == 0)
                {
                    buffer = new List<Byte>();
                }
                else
                {
                    buffer = new List<Byte>(value);
                }

                this.ClearUndo();

                this.OnDataChanged(EventArgs.Empty);

                this.SetCaretIndex(0);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String SelectedText
        {
            get
            {
                return HexParser.ToString(this.SelectedData, this.GetSeparator());
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Byte[] SelectedData
        {
            // Example with anchor 3 and active 9: start 3/3 = 1, length (9+1)/3 - 1 = 2, so bytes
            // 1 and 2 are returned. With no selection the result is an empty array, never null.
            get
            {
                Byte[] selBuffer = new Byte[0];

                if (this.IsSelected())
                {
                    Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                    Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;

                    selBuffer = new Byte[selLength];

                    // At this point the following always has to be true:
                    // (selStart + selLength) <= buffer.Count

                    buffer.CopyTo(selStart, selBuffer, 0, selLength);
                }

                return selBuffer;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 SelectionStart
        {
            // Gives a byte index, not a cell index, and is 0 when nothing is selected.
            get
            {
                Int32 value = 0;

                if (this.IsSelected())
                {
                    value = Math.Min(selAnchor, selActive) / 3;
                }

                return value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 SelectionLength
        {
            // Uses the same start/length arithmetic as SelectedData, so the two always agree; e.g.
            // anchor 0 and active 11 on four bytes gives (11+1)/3 - 0 = 4.
            get
            {
                Int32 value = 0;

                if (this.IsSelected())
                {
                    Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                    value = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;
                }

                return value;
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Determines whether insert or overwrite mode is active.")]
        public Boolean InsertMode
        {
            get
            {
                return this.insertMode;
            }
            // The caret bitmap shape depends on insert mode (vertical bar versus overwrite
            // shapes), so the caret is rebuilt before listeners are told.
            set
            {
                if (this.insertMode == value)
                {
                    return;
                }

                this.insertMode = value;

                this.CreateCaret();

                this.OnInsertModeChanged(EventArgs.Empty);

                this.Invalidate();
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Determines whether displayed text uses capital letters.")]
        public Boolean UpperCase
        {
            get
            {
                return this.upperCase;
            }
            // Only painting reads this flag (X2 versus x2 format), so a repaint is all that is
            // needed; Text and clipboard output are not changed by it.
            set
            {
                if (this.upperCase == value)
                {
                    return;
                }

                this.upperCase = value;

                this.OnUpperCaseChanged(EventArgs.Empty);

                this.Invalidate();
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Indicates whether the text box content is editable or not.")]
        public Boolean ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            // Read-only changes the background colour (Background property) and the visual style
            // element, hence the repaint; editing commands check it through CanChange.
            set
            {
                if (this.readOnly == value)
                {
                    return;
                }

                this.readOnly = value;

                this.OnReadOnlyChanged(EventArgs.Empty);

                this.Invalidate();
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Indicates whether the text box shall hide its selection or not if it loses the input focus.")]
        public Boolean HideSelection
        {
            get
            {
                return this.hideSelection;
            }
            // OnPaint draws the selection when focused or when this is false, so toggling it only
            // requires a repaint.
            set
            {
                if (this.hideSelection == value)
                {
                    return;
                }

                this.hideSelection = value;

                this.OnHideSelectionChanged(EventArgs.Empty);

                this.Invalidate();
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Indicates whether the default context menu shall display additional options.")]
        public Boolean ContextMenuOptionsEnabled
        {
            get
            {
                return this.contextMenuOptionsEnabled;
            }
            // Only read when the default context menu is built, so no repaint is needed.
            set
            {
                if (this.contextMenuOptionsEnabled == value)
                {
                    return;
                }

                this.contextMenuOptionsEnabled = value;

                this.OnContextMenuOptionsEnabledChanged(EventArgs.Empty);
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Indicates whether a context menu shall be displayed.")]
        public Boolean ContextMenuEnabled
        {
            get
            {
                return this.contextMenuEnabled;
            }
            // Checked by ProcessContextMenu; when false no menu appears, but the triggering key or
            // click is still reported as handled.
            set
            {
                if (this.contextMenuEnabled == value)
                {
                    return;
                }

                this.contextMenuEnabled = value;

                this.OnContextMenuEnabledChanged(EventArgs.Empty);
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Indicates whether the control shall support predefined shortcuts.")]
        public Boolean SupportShortcuts
        {
            get
            {
                return this.supportShortcuts;
            }
            // Checked by ProcessShortcut before acting on Ctrl key combinations.
            set
            {
                if (this.supportShortcuts == value)
                {
                    return;
                }

                this.supportShortcuts = value;

                this.OnSupportShortcutsChanged(EventArgs.Empty);
            }
        }

        [Category("Appearance")]
        [DefaultValue(BorderStyle.Fixed3D)]
        [Description("Indicates whether the text box should have a border.")]
        public BorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }

            // Border size changes the drawing bounds and offsets, which the caret position depends
            // on, so the bounds are recomputed before the caret is rebuilt.
            set
            {
                if (this.borderStyle == value)
                {
                    return;
                }

                this.borderStyle = value;

                this.UpdateDrawingBounds();

                this.CreateCaret();

                this.OnBorderStyleChanged(EventArgs.Empty);

                this.Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue(PLAIN_SEPARATOR)]
        [Description("Indicates the separator to be used between items.")]
        public String Separator
        {
            // Any separator that resolves to a blank is reported as the word "Space", so the
            // getter never returns " " itself.
            get
            {
                if (this.GetSeparator() == DEFAULT_SEPARATOR)
                {
                    return PLAIN_SEPARATOR;
                }
                else
                {
                    return this.separator;
                }
            }
            // Normalises input: null, empty or "space" in any letter case become a single blank,
            // and any other string is cut to its first character, e.g. "::" becomes ":".
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = DEFAULT_SEPARATOR.ToString();
                }
                else if (value.ToLower().Equals(PLAIN_SEPARATOR.ToLower()))
                {
                    value = DEFAULT_SEPARATOR.ToString();
                }
                else
                {
                    value = value.Substring(0, 1);
                }

                // Compares the normalised value with the stored string; the initial stored value
                // is the word "Space", so the first assignment of "Space" still stores " " and
                // raises SeparatorChanged.
                if (this.separator.Equals(value))
                {
                    return;
                }

                this.separator = value;

                this.OnSeparatorChanged(EventArgs.Empty);

                this.Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Indicates the textual cue that is displayed to prompt the user for information.")]
        public String CueBanner
        {
            get
            {
                return this.cueBanner;
            }
            // Only painted when the control is empty, unfocused and editable (see
            // OnPaintBackground).
            set
            {
                if (cueBanner != value)
                {
                    cueBanner = value;

                    this.OnCueBannerChanged(EventArgs.Empty);

                    this.Invalidate();
                }
            }
        }

        // ------------------------------------------------------------------------------------
        // Public methods
        // ------------------------------------------------------------------------------------

        public HexTextBox()
        {
            // Subscribing here means any change to the caret's filling, full-size or outlined
            // setting calls CreateCaret.
            this.caretSettings = new CaretSettings();
            this.caretSettings.FillingChanged += this.OnCaretFillingChanged;
            this.caretSettings.FullsizeChanged += this.OnCaretFullsizeChanged;
            this.caretSettings.OutlinedChanged += this.OnCaretOutlinedChanged;

            // A fixed-pitch font is the default because each character is drawn in a cell of one
            // measured width; a proportional font would still be stepped at the width of "#".
            this.Font = new Font("Courier New", 10, FontStyle.Regular, GraphicsUnit.Point, 0);

            this.ForeColor = SystemColors.WindowText;
            this.BackColor = SystemColors.Window;

            // A copy of the typographic format with trailing spaces measured, so measuring and
            // drawing single characters adds no extra padding and blank separators keep their
            // width.
            this.stringFormat = new StringFormat(StringFormat.GenericTypographic);

            // The following two calls were taken from WinForms Textbox source at
            // http://referencesource.microsoft.com/#WinForms/Managed/System/WinForms/TextBox.cs

            this.stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            // The control paints everything itself, double buffered, all in WM_PAINT, and repaints
            // on every resize so the scrolled cells stay in step with the width.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public Boolean IsSelected()
        {
            // A selection exists only when the two ends differ; ReleaseSelection sets both to 0.
            return (selAnchor != selActive);
        }

        public Boolean CanChange()
        {
            return !readOnly && Enabled;
        }

        public Boolean CanModify()
        {
            // Changing also needs data: with an empty buffer GetCaretLimit is 0, so cut, delete,
            // backspace and delete key do nothing, while typing and paste only need CanChange.
            return this.CanChange() && (0 != this.GetCaretLimit());
        }

        public Boolean CanUndo()
        {
            return this.CanChange() && undoStack.Count > 0;
        }

        public Boolean CanRedo()
        {
            return this.CanChange() && redoStack.Count > 0;
        }

        public Boolean CanCut()
        {
            return this.IsSelected() && this.CanModify();
        }

        public Boolean CanCopy()
        {
            // Copy only needs a selection over data, so it works in read-only or disabled state.
            return this.IsSelected() && (0 != this.GetCaretLimit());
        }

        public Boolean CanPaste()
        {
            // Only checks that the clipboard holds text; whether it parses to bytes is decided in
            // Paste.
            return this.CanChange() && Clipboard.ContainsText();
        }

        public Boolean CanDelete()
        {
            return this.CanModify() && this.IsSelected();
        }

        public Boolean CanSelectAll()
        {
            // True while data exists and the selection does not already span the whole range; e.g.
            // with four bytes (limit 11) a selection of 0..11 makes it false.
            return ((this.GetCaretLimit() != 0) && ((Math.Abs(selActive - selAnchor) < this.GetCaretLimit())));
        }

        public void Undo()
        {
            // Any exception from a buffer range call is only written to debug output, so a failed
            // undo leaves the item already popped off the stack.
            if (this.CanUndo())
            {
                try
                {
                    UndoItem last = (UndoItem)undoStack.Pop();

                    // For inserted data OldData holds the inserted bytes, so undo removes that
                    // many bytes at the offset.
                    if (last.What == UndoItem.Action.Inserted)
                    {
                        buffer.RemoveRange(last.Offset, last.OldData.Length);
                    }
                    else if (last.What == UndoItem.Action.Removed)
                    {
                        buffer.InsertRange(last.Offset, last.OldData);
                    }
                    else if (last.What == UndoItem.Action.Replaced)
                    {
                        // Removes the replacement bytes and puts the original ones back; the two
                        // lengths may differ, so both arrays are needed.
                        buffer.RemoveRange(last.Offset, last.NewData.Length);
                        buffer.InsertRange(last.Offset, last.OldData);
                    }
                    else
                    {
                        // Items with any other action leave this method here, after being popped,
                        // without reaching the redo stack or firing Undone.
                        return;
                    }

                    // The same item goes onto the redo stack, so Redo replays it in the opposite
                    // direction.
                    redoStack.Push(last);

                    this.ReleaseSelection();

                    // The caret goes to the first cell of the byte at the item's offset, e.g.
                    // offset 2 gives cell 6.
                    this.SetCaretIndex(last.Offset * 3);
                    this.ScrollIntoView();

                    this.OnUndone(EventArgs.Empty);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e);
                }
            }
        }

        public void Redo()
        {
            // Mirror of Undo: Inserted puts OldData back, Removed takes it out again, and Replaced
            // swaps OldData for NewData.
            if (this.CanRedo())
            {
                try
                {
                    UndoItem last = (UndoItem)redoStack.Pop();

                    if (last.What == UndoItem.Action.Inserted)
                    {
                        buffer.InsertRange(last.Offset, last.OldData);
                    }
                    else if (last.What == UndoItem.Action.Removed)
                    {
                        buffer.RemoveRange(last.Offset, last.OldData.Length);
                    }
                    else if (last.What == UndoItem.Action.Replaced)
                    {
                        // Removes by OldData's length because that is what Undo inserted.
                        buffer.RemoveRange(last.Offset, last.OldData.Length);
                        buffer.InsertRange(last.Offset, last.NewData);
                    }
                    else
                    {
                        return;
                    }

                    undoStack.Push(last);

                    this.ReleaseSelection();

                    this.SetCaretIndex(last.Offset * 3);
                    this.ScrollIntoView();

                    this.OnRedone(EventArgs.Empty);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e);
                }
            }
        }

        public void ClearUndo()
        {
            // Raises ClearedUndo only when either stack held something, so repeated calls stay
            // silent.
            if (undoStack.Count > 0 || redoStack.Count > 0)
            {
                undoStack.Clear();
                redoStack.Clear();

                this.OnClearedUndo(EventArgs.Empty);
            }
        }

        public void Cut()
        {
            // Clipboard text is the selected bytes formatted with the current separator, the same
            // text Copy would produce.
            if (this.CanCut())
            {
                Int32 offset = this.caretIndex;

                Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;
                Byte[] selBuffer = new Byte[selLength];

                // At this point the following always has to be true:
                // (selStart + selLength) <= buffer.Count

                buffer.CopyTo(selStart, selBuffer, 0, selLength);

                Clipboard.SetText(HexParser.ToString(selBuffer, this.GetSeparator()));

                buffer.RemoveRange(selStart, selLength);

                undoStack.Push(new UndoItem(UndoItem.Action.Removed, selStart, selBuffer));
                redoStack.Clear();

                // When the selection was dragged to the right the caret was at its end, so it
                // moves to where the removed bytes started; a leftward selection already has the
                // caret at the start.
                if (selAnchor < selActive)
                {
                    offset = selStart * 3;
                }

                this.ReleaseSelection();

                this.SetCaretIndex(offset);
                this.ScrollIntoView();

                this.OnCutted(EventArgs.Empty);
            }
        }

        public void Copy()
        {
            // Does not change the buffer, so no undo item is recorded.
            if (this.CanCopy())
            {
                Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;
                Byte[] selBuffer = new Byte[selLength];

                // At this point the following always has to be true:
                // (selStart + selLength) <= buffer.Count

                buffer.CopyTo(selStart, selBuffer, 0, selLength);

                Clipboard.SetText(HexParser.ToString(selBuffer, this.GetSeparator()));

                this.OnCopied(EventArgs.Empty);
            }
        }

        public void Paste()
        {
            if (this.CanPaste())
            {
                // The clipboard text is parsed with the current separator, so text copied with
                // another separator may parse differently.
                Byte[] pasteData = HexParser.ToArray(Clipboard.GetText(), this.GetSeparator());

                if (pasteData != null && pasteData.Length > 0)
                {
                    Int32 offset = this.caretIndex;

                    // Edits happen on a copy that replaces buffer only after the undo item and
                    // caret offset are worked out.
                    List<Byte> workBuffer = new List<Byte>(buffer);

                    if (this.IsSelected())
                    {
                        Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                        Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;

                        // The caret target below works out to (selStart + pasteData.Length) * 3:
                        // e.g. replacing 2 selected bytes at byte 1 with 5 pasted bytes gives
                        // offsetLength -3 and offset (1 + 2 + 3) * 3 = 18, the first cell after
                        // the pasted bytes.
                        Int32 offsetLength = selLength - pasteData.Length;

                        Byte[] selBuffer = new Byte[selLength];

                        // At this point the following always has to be true:
                        // (selStart + selLength) <= buffer.Count

                        buffer.CopyTo(selStart, selBuffer, 0, selLength);

                        // Note that due to the possible offsetLength this is required.
                        // Otherwise an exception might occur due to an out of range access.

                        workBuffer.RemoveRange(selStart, selLength);
                        workBuffer.InsertRange(selStart, pasteData);

                        undoStack.Push(new UndoItem(UndoItem.Action.Replaced, selStart, selBuffer, pasteData));

                        // Pay attention about the following to keep it the last operation
                        // before tacking over the workBuffer.

                        offset = (selStart + selLength - offsetLength) * 3;

                        // Clearing the selection before SetCaretIndex keeps the caret move from
                        // being treated as a selection change in painting.
                        this.ReleaseSelection();
                    }
                    else
                    {
                        // Paste always inserts without a selection, whatever InsertMode says; the
                        // end position gets a separate branch because offset / 3 would point past
                        // the last byte.
                        if (offset == this.GetCaretLimit())
                        {
                            // In case we are at the end of the data we can simply append
                            // the pasted bytes.

                            Int32 insertOffset = buffer.Count;

                            workBuffer.AddRange(pasteData);

                            undoStack.Push(new UndoItem(UndoItem.Action.Inserted, insertOffset, pasteData));

                            // Puts the caret one cell past the new limit; SetCaretIndex clamps it,
                            // e.g. 6 bytes give 18 which is clamped to 17.
                            offset = workBuffer.Count * 3;
                        }
                        else
                        {
                            // In all other cases we need to insert the pasted bytes
                            // in between.

                            Int32 insertOffset = offset / 3;

                            // A caret on a byte's low digit still inserts before that byte,
                            // because offset / 3 drops the digit, e.g. cell 7 inserts at byte 2.
                            workBuffer.InsertRange(insertOffset, pasteData);

                            undoStack.Push(new UndoItem(UndoItem.Action.Inserted, insertOffset, pasteData));

                            // The caret ends at the first cell after the inserted bytes.
                            offset = (insertOffset + pasteData.Length) * 3;
                        }
                    }

                    // A new edit drops what was undone before it.
                    redoStack.Clear();

                    // The buffer list is swapped for the edited copy in one step.
                    buffer = workBuffer;

                    this.SetCaretIndex(offset);
                    this.ScrollIntoView();

                    this.OnPasted(EventArgs.Empty);
                }
            }
        }

        public void Clear()
        {
            // Does nothing on an empty buffer, so Cleared and ClearedUndo do not fire then.
            if (buffer.Count > 0)
            {
                buffer = new List<Byte>();

                this.ReleaseSelection();

                this.ClearUndo();

                this.OnCleared(EventArgs.Empty);

                this.SetCaretIndex(0);
            }
        }

        public void Delete()
        {
            // Unlike Cut, the caret always moves to the first cell of the removed range, and the
            // clipboard is left alone.
            if (this.CanDelete())
            {
                Int32 offset = this.caretIndex;

                Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;
                Byte[] selBuffer = new Byte[selLength];

                // At this point the following always has to be true:
                // (selStart + selLength) <= buffer.Count

                buffer.CopyTo(selStart, selBuffer, 0, selLength);

                buffer.RemoveRange(selStart, selLength);

                undoStack.Push(new UndoItem(UndoItem.Action.Removed, selStart, selBuffer));
                redoStack.Clear();

                offset = selStart * 3;

                this.ReleaseSelection();

                this.SetCaretIndex(offset);
                this.ScrollIntoView();

                this.OnDeleted(EventArgs.Empty);
            }
        }

        public void SetSelection(Int32 start, Int32 end)
        {
            // Takes byte indices and turns them into cells, clamped to 0 and GetCaretLimit. With
            // four bytes, SetSelection(1, 4) gives anchor 3 and active min(12, 11) = 11. Equal
            // arguments produce equal ends, so nothing is selected.
            if (start < end)
            {
                selActive = Math.Min(end * 3, this.GetCaretLimit());
                selAnchor = Math.Max((start * 3), 0);
            }
            else
            {
                selActive = Math.Max(end * 3, 0);
                selAnchor = Math.Min(start * 3, this.GetCaretLimit());
            }

            this.SetCaretIndex(selActive);
        }

        public void SelectAll()
        {
            // The active end is the content end, so SelectedData covers every byte and the caret
            // sits after the last byte.
            selAnchor = 0;
            selActive = this.GetCaretLimit();
            this.SetCaretIndex(selActive);
        }

        public void DeselectAll()
        {
            // Only clears the ends and repaints; the caret stays where it is.
            this.ReleaseSelection();

            this.Invalidate();
        }

        public Boolean ScrollIntoView()
        {
            // Scrolls back to the left when the content end plus two spare cells no longer fills
            // the view, e.g. after bytes were removed. Returns true only when caretOffset changed.
            if (buffer.Count > 0)
            {
                // Scroll adjustment is intentionally +2 to take the width of
                // caret into account.

                Int32 caretSpace = this.GetCaretLimit() + 2;
                Int32 nextCaretOffset = caretOffset;

                // Negative means cells to the right of the content end are showing; e.g. limit 11
                // gives 13, and with caretOffset 6 and 12 visible cells that is 13 - 18 = -5.
                Int32 maxCaretSpace = caretSpace - (nextCaretOffset + this.GetMaxVisible());

                if ((nextCaretOffset > 0) && (maxCaretSpace < 0))
                {
                    // Steps back one byte at a time so the offset stays a multiple of 3; in the
                    // example it goes 6 to 3 to 0, while the shortfall goes -5 to -2 to 1.
                    while ((nextCaretOffset > 0) && (maxCaretSpace < 0))
                    {
                        maxCaretSpace += 3;
                        nextCaretOffset = Math.Max(nextCaretOffset - 3, 0);
                    }

                    caretOffset = nextCaretOffset;

                    // The caret pixel position depends on caretOffset, so it is placed again at
                    // the same index before the repaint.
                    this.SetCaretIndex(caretIndex);
                    this.Invalidate();

                    return true;
                }
            }

            return false;
        }

        // ------------------------------------------------------------------------------------
        // Protected functions
        // ------------------------------------------------------------------------------------

        protected override void OnHandleCreated(EventArgs args)
        {
            // Measuring needs a graphics object from the handle, and the native caret needs the
            // window handle, so both wait for handle creation.
            base.OnHandleCreated(args);

            this.CalculateCharacterSize();

            this.CreateCaret();
        }

        protected override void OnHandleDestroyed(EventArgs args)
        {
            // The GDI bitmap handle is not freed by the managed bitmap, so it is deleted here
            // through NativeAccess.
            if (hCaretBitmap != IntPtr.Zero)
            {
                NativeAccess.DeleteObject(hCaretBitmap);
                hCaretBitmap = IntPtr.Zero;
            }

            if (caretBitmap != null)
            {
                caretBitmap.Dispose();
                caretBitmap = null;
            }

            base.OnHandleDestroyed(args);
        }

        protected override void OnGotFocus(EventArgs args)
        {
            // The caret is created on focus and destroyed when focus is lost, so only the focused
            // control shows one.
            base.OnGotFocus(args);

            this.CreateCaret();
        }

        protected override void OnLostFocus(EventArgs args)
        {
            base.OnLostFocus(args);

            this.DestroyCaret();
        }

        protected override void OnResize(EventArgs args)
        {
            base.OnResize(args);

            // The drawing bounds and offsets depend on the client rectangle, so they follow every
            // resize.
            this.UpdateDrawingBounds();
        }

        protected override void OnSizeChanged(EventArgs args)
        {
            base.OnSizeChanged(args);

            // Reads the native caret position to see whether the caret now lies past the visible
            // right edge.
            Point position = this.GetCaretPosition();

            // Note that the below conditional block has been taken from WinForms TextBox
            // class at http://referencesource.microsoft.com/#WinForms/Managed/System/WinForms/TextBox.cs

            // Check if text field can physically display another position.
            // If not caret will move to next line. To prevent this we have to adjust the current
            // caret position by "stepping back" until we got a visible field again.

            if (position.X > (drawingBounds.Right - this.GetCaretWidth()))
            {
                // Steps the caret back so it lands on a digit: from a high digit to the previous
                // byte's low digit (9 to 7), from a low digit to its high digit (10 to 9), and
                // from the end position onto the last low digit (11 to 10).
                if (caretIndex % 3 == 0)
                {
                    // Caret is at left nibble value/field switch position.
                    // Move to right nibble value/field of left value/field.

                    caretIndex -= 2;
                }
                else if (caretIndex % 3 == 1)
                {
                    // Caret is at right nibble value/field switch position
                    // Move to left nibble value/field.

                    caretIndex -= 1;
                }
                else if (caretIndex % 3 == 2)
                {
                    // Caret is at space/blank switch position
                    // Move end to previous value/field

                    caretIndex -= 1;
                }

                // The native caret is moved directly, without going through SetCaretIndex, so
                // caretOffset is not changed here.
                position.X = ((caretIndex - caretOffset) * this.GetCaretWidth()) + xOffset;

                NativeAccess.SetCaretPos(position.X, position.Y);
            }
            else
            {
                // When the caret still fits, the view may have grown, so any blank space on the
                // right is scrolled back.
                this.ScrollIntoView();
            }
        }

        protected override void OnBackColorChanged(EventArgs args)
        {
            base.OnBackColorChanged(args);

            // The caret bitmap colours are XORed against BackColor, so the caret must be redrawn
            // for a new background.
            this.CreateCaret();
        }

        protected override void OnFontChanged(EventArgs args)
        {
            base.OnFontChanged(args);

            // A new font changes cell size, client height and caret size.
            this.CalculateCharacterSize();

            this.CreateCaret();
        }

        protected override void OnTextChanged(EventArgs args)
        {
            // Every TextChanged, including those raised from the Text setter, first clears the
            // selection and homes the caret.
            this.ReleaseSelection();
            this.SetCaretIndex(0);

            base.OnTextChanged(args);
        }

        protected override void OnMouseDown(MouseEventArgs args)
        {
            // Focus is taken first so the caret exists before it is placed.
            if (!this.Focused)
            {
                this.Focus();
            }

            Int32 limit = this.GetCaretLimit();

            if (args.Button == MouseButtons.Left)
            {
                this.ReleaseSelection();

                // Turns the pointer X into a cell index: e.g. xOffset 2, cell width 8, X 42 and
                // caretOffset 3 give (42 - 2) / 8 + 3 = 8.
                Int32 index = (args.Location.X - xOffset) / this.GetCaretWidth() + this.caretOffset;

                if (index < limit)
                {
                    // A click on a separator cell is moved to the low digit before it, e.g. cell 8
                    // becomes 7.
                    if ((index % 3) == 2)
                    {
                        // Perhaps the next field has been clicked which is the blank/space
                        // between two value/effields. Move one field to the left.

                        index = Math.Max(index - 1, 0);
                    }
                }
                else
                {
                    // Clicks past the content end put the caret at the end position.
                    index = limit;
                }

                this.SetCaretIndex(index);
            }
            else if (args.Button == MouseButtons.Right)
            {
                // The right button opens a context menu at the pointer, and the selection is kept
                // so Cut, Copy and Delete can act on it.
                this.ProcessContextMenu(args.Location);
            }

            base.OnMouseDown(args);
        }

        protected override void OnMouseMove(MouseEventArgs args)
        {
            Int32 limit = this.GetCaretLimit();

            // Dragging only selects when there is data; with an empty buffer the limit is 0 and
            // moves are ignored.
            if (args.Button == MouseButtons.Left && limit > 0)
            {
                Int32 index = (args.Location.X - xOffset) / this.GetCaretWidth() + this.caretOffset;

                // The first drag move fixes the anchor and hides the caret until the button is
                // released.
                if (!mouseSelect)
                {
                    mouseSelect = true;
                    NativeAccess.HideCaret(this.Handle);

                    // The anchor snaps to the first cell of the byte under the pointer, e.g. cell
                    // 7 gives 6, so whole bytes are selected.
                    if (index < limit)
                    {
                        selAnchor = ValueLeftOffset(index);
                        selActive = selAnchor;
                    }
                    else
                    {
                        // Past the content end, ValueRightOffset returns the limit, so the anchor
                        // is the end position.
                        selAnchor = ValueRightOffset(index, limit);
                        selActive = selAnchor;
                    }
                }
                else
                {
                    // Both in-range cases snap the active end to the start of the byte under the
                    // pointer, so dragging left from anchor 9 to cell 4 gives active 3 and selects
                    // bytes 1 and 2.
                    if (index < selAnchor)
                    {
                        // Mouse has been moved left of initial position or already processed
                        // selection during move. Go to left in order to process selection
                        // until new value/field.

                        selActive = ValueLeftOffset(index);
                    }
                    else if (index < limit)
                    {
                        // Here we are right of initial position or already processed selection
                        // during move, but still inside value/field limit. Keep selection right
                        // in order to process selection until new value/field.

                        selActive = ValueLeftOffset(index);
                    }
                    else
                    {
                        selActive = ValueRightOffset(index, limit);
                    }
                }

                // SetCaretIndex clamps the raw pointer index, so a pointer far to the right still
                // leaves the caret at the limit.
                this.SetCaretIndex(index);
            }

            base.OnMouseMove(args);
        }

        protected override void OnMouseUp(MouseEventArgs args)
        {
            if (args.Button == MouseButtons.Left)
            {
                // Only ends a drag that OnMouseMove started; a plain click without movement leaves
                // the caret where OnMouseDown put it.
                if (mouseSelect)
                {
                    if (this.IsSelected())
                    {
                        // The caret jumps to the snapped active end, since the pointer cell may
                        // lie inside a byte.
                        this.SetCaretIndex(selActive);
                    }

                    mouseSelect = false;
                    NativeAccess.ShowCaret(this.Handle);
                }
            }

            base.OnMouseUp(args);
        }

        protected override void OnPaintBackground(PaintEventArgs args)
        {
            // Manual background and border are drawn only when the visual-style renderer did not
            // already draw them.
            if (!this.TryVisualStyleDrawing(args.Graphics))
            {
                Rectangle bounds = this.ClientRectangle;

                using (Brush bkgBrush = new SolidBrush(this.Background))
                {
                    // Draw background according to specification and if necessary adjust
                    // inner bounds to avoid text overlapping the borders.

                    args.Graphics.FillRectangle(bkgBrush, bounds);

                    // BorderStyle.None draws no border; the drawing bounds already account for
                    // each style's border thickness.
                    switch (borderStyle)
                    {
                        case BorderStyle.Fixed3D:
                            // In disabled or read-only state the 3D border is drawn one pixel
                            // further in.
                            if (!this.Enabled || this.ReadOnly)
                            {
                                bounds.Inflate(-1, -1);
                            }

                            ControlPaint.DrawVisualStyleBorder(args.Graphics, bounds);
                            break;

                        case BorderStyle.FixedSingle:
                            ControlPaint.DrawBorder(args.Graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                            break;
                    }
                }
            }

            // Draw cue banner if active, enabled and no value exists.

            if (!this.Focused && this.CanChange() && buffer.Count == 0 && !String.IsNullOrEmpty(cueBanner))
            {
                // The cue font size is the cell width in points, so it grows with the main font.
                using (Font cueFont = new Font(SystemFonts.DialogFont.FontFamily, charSize.Width, FontStyle.Italic))
                {
                    TextFormatFlags cueFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;

                    Color cueColor = SystemColors.ControlDark;

                    // If the back colour equals the dark cue colour the light one is used, so the
                    // cue stays visible.
                    if (this.IsEqualColor(BackColor, cueColor))
                    {
                        cueColor = SystemColors.ControlLight;
                    }

                    TextRenderer.DrawText(args.Graphics, cueBanner, cueFont, drawingBounds, cueColor, cueFlags);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs args)
        {
            base.OnPaint(args);

            // The selection highlight is only drawn while enabled, and when unfocused only if
            // HideSelection is off.
            Boolean drawSelection = (this.Focused || !hideSelection) && this.IsSelected();
            drawSelection = drawSelection && this.Enabled;

            // Do not draw items about client area. Really needed as we are not realy cropping
            // the visible canvas. i.e. we are drawing line by line around the visible chars.

            Region clippingRegion = new Region(ClientRectangle);
            // Excluding everything outside drawingBounds keeps characters stepped past the right
            // edge off the border.
            clippingRegion.Exclude(drawingBounds);
            args.Graphics.ExcludeClip(clippingRegion);
            clippingRegion.Dispose();

            // Activate selection colour if something was selected. As the colors
            // are acquired from core .NET the selection color will be changed to
            // gray in case the control has lost the input focus.

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;

            // Selection ends are made relative to the scroll offset so they match the drawn cells.
            Int32 selRelAnchor = selAnchor - caretOffset;
            Int32 selRelActive = selActive - caretOffset;

            Single selStart = Math.Min(selRelAnchor, selRelActive);
            Single selEnd = Math.Max(selRelAnchor, selRelActive);
            Char selSeparator = this.GetSeparator();

            Single xPos = xOffset;
            Single yPos = yOffset;

            Single stepX = charSize.Width;
            Single stepY = charSize.Height;

            // Note that as we are internally using an array, which is clipped to the
            // necessary values, there is no need to determine the current text value.

            // Adjust internal selection end.

            if (selRelActive < selRelAnchor && selEnd < this.GetCaretLimit())
            {
                // For a selection made to the left whose end is not the content end, the highlight
                // end is pulled back to a separator cell, e.g. anchor 9 and active 3 give end 8,
                // so the highlight covers cells 3 to 7 and stops before the separator after byte
                // 2.
                while (selEnd % 3 != 2 && selEnd > selStart)
                {
                    selEnd = Math.Max(selEnd - 1, selStart);
                }
            }

            // -----------------------------------------------------------------

            // Draw selection background if available.

            RectangleF highlightRect = new RectangleF();
            // The highlight runs from the start cell to the end cell; e.g. start 3 and end 9 at an
            // 8-pixel cell width give a 48-pixel-wide band.
            highlightRect.X = xOffset + (selStart * stepX);
            highlightRect.Y = yOffset;
            highlightRect.Width = (xOffset + (selEnd * stepX)) - highlightRect.X;
            highlightRect.Height = stepY;

            if (drawSelection)
            {
                args.Graphics.FillRectangle(SystemBrushes.Highlight, highlightRect);
            }

            // -----------------------------------------------------------------

            // Iteratire value per value and draw chars on top of selection
            // background if necessary.

            using (Brush fgBrush = new SolidBrush(this.Foreground))
            {
                // Draws from the byte at the scroll offset to the last byte, capped at the byte
                // holding the last visible cell; e.g. caretOffset 6 and 30 visible cells cap it at
                // byte 12.
                Int32 lastItem = buffer.Count - 1;

                // The cap is computed from the whole content's cell numbers, so the loop stops at
                // the last byte that can start inside the view.
                if (lastItem > (caretOffset + this.GetMaxVisible()) / 3)
                {
                    lastItem = (caretOffset + this.GetMaxVisible()) / 3;
                }

                Int32 offsetItem = caretOffset / 3;
                Int32 currIndex = offsetItem;
                while (currIndex <= lastItem)
                {
                    // Each byte gives three characters, e.g. 0xAB with separator ':' and upper
                    // case gives "AB:". The last drawn byte gets a blank instead of the separator.
                    String currValue = String.Format(culture, (upperCase ? "{0:X2}{1}" : "{0:x2}{1}"), buffer[currIndex], (currIndex < lastItem) ? selSeparator : ' ');

                    Int32 charIndex = 0;
                    while (charIndex < currValue.Length)
                    {
                        // If selected try to switch foreground color between selected and
                        // not selected state. This is necessary to avoid
                        // "unreadable" text while selection.

                        Brush theBrush = fgBrush;

                        // A cell's text colour switches to the highlight text colour when its
                        // top-left corner lies in the highlight band, so selected digits stay
                        // readable.
                        if (drawSelection && highlightRect.Contains(xPos, yPos))
                        {
                            theBrush = SystemBrushes.HighlightText;
                        }

                        // Characters are drawn one at a time at fixed steps, which keeps them
                        // aligned with the caret's cell grid whatever the font's own advance
                        // widths.
                        args.Graphics.DrawString(currValue.Substring(charIndex, 1), this.Font, theBrush, xPos, yPos, stringFormat);

                        xPos += stepX;

                        charIndex++;
                    }

                    currIndex++;
                }
            }
        }

        // ------------------------------------------------------------------------------------
        // Private functions
        // ------------------------------------------------------------------------------------

        private Boolean TryVisualStyleDrawing(Graphics graphics)
        {
            // Visual-style drawing is used only with the 3D border; the element state follows the
            // same priority as the colours: disabled, then read-only, then focused.
            if (TextBoxRenderer.IsSupported && borderStyle == BorderStyle.Fixed3D)
            {
                VisualStyleRenderer visual = null;

                if ((!this.Enabled))
                {
                    visual = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Disabled);
                }
                else if (this.ReadOnly)
                {
                    visual = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.ReadOnly);
                }
                else if (this.Focused)
                {
                    visual = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Focused);
                }
                else
                {
                    visual = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Normal);
                }

                // The themed frame is drawn over the whole client area, then its inner area is
                // filled with Background so read-only and disabled colours still apply.
                visual.DrawBackground(graphics, ClientRectangle);

                using (Brush backgroundBrush = new SolidBrush(this.Background))
                {
                    graphics.FillRectangle(backgroundBrush, visual.GetBackgroundContentRectangle(graphics, ClientRectangle));
                }

                // Returning true tells OnPaintBackground to skip its own fill and border.
                return true;
            }

            return false;
        }

        private Color Background
        {
            get
            {
                // Disabled or read-only controls use the system control colour instead of
                // BackColor; painting and the visual-style fill both use this.
                if (!this.Enabled || this.ReadOnly)
                {
                    return SystemColors.Control;
                }
                else
                {
                    return this.BackColor;
                }
            }
        }

        private Color Foreground
        {
            get
            {
                // Disabled text is drawn in the darkest control colour; read-only keeps ForeColor.
                if (!this.Enabled)
                {
                    return SystemColors.ControlDarkDark;
                }
                else
                {
                    return this.ForeColor;
                }
            }
        }

        /// <summary>
        /// Modifier state is read at the time of the call rather than from the message, so the key
        /// handlers below see the keys held at that moment.
        /// </summary>
        private Boolean IsShift()
        {
            return ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
        }

        private Boolean IsControl()
        {
            return ((Control.ModifierKeys & Keys.Control) == Keys.Control);
        }

        private Int32 ValueLeftOffset(Int32 index)
        {
            // Moves down to the first cell of the byte holding index: 7 gives 6, 5 gives 3, 6
            // stays 6. It never goes below 0.
            while(index % 3 != 0 && index > 0)
            {
                index = Math.Max(index - 1, 0);
            }
            return Math.Max(index, 0);
        }

        private Int32 ValueRightOffset(Int32 index, Int32 limit)
        {
            // Moves up at least one cell, to the next byte's first cell or the limit, whichever
            // comes first: with limit 11, 4 gives 6, 6 gives 9, and 9 gives 11.
            do
            {
                index = Math.Min(index + 1, limit);
            }
            while (index % 3 != 0 && index < limit);
            return index;
        }

        // ------------------------------------------------------------------------------------
        // Protected functions
        // ------------------------------------------------------------------------------------

        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
        [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode=true)]
        public override Boolean PreProcessMessage(ref Message message)
        {
            // Returning true marks the message as handled so normal processing skips it. Other
            // messages go to the base class.
            switch (message.Msg)
            {
                case WM_KEYDOWN:
                    return ProcessKeyDown(ref message);
                case WM_CHAR:
                    return ProcessChar(ref message);
                case WM_KEYUP:
                    return ProcessKeyUp(ref message);
                default:
                    return base.PreProcessMessage(ref message);
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
        [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode=true)]
        protected override Boolean ProcessCmdKey(ref Message message, Keys keys)
        {
            // Shift+F10 opens the context menu just below the caret, like the Apps key in
            // ProcessKeyDown.
            if ((keys & Keys.KeyCode) == Keys.F10 && (keys & Keys.Shift) == Keys.Shift)
            {
                Point location = this.GetCaretPosition();
                location.Y += this.charSize.ToSize().Height;

                return this.ProcessContextMenu(location);
            }

            return base.ProcessCmdKey(ref message, keys);
        }

        private Boolean ProcessKeyDown(ref Message message)
        {
            // For key-down messages the parameter is the virtual-key code, which is how Keys
            // values are numbered, so it compares directly with Keys members; modifiers are not
            // included and are read separately.
            Keys keys = (Keys)message.WParam.ToInt32();

            // Escape clears the selection and is always reported as handled.
            if (keys == Keys.Escape)
            {
                this.DeselectAll();

                return true;
            }

            if (keys == Keys.Home)
            {
                return this.ProcessHomeKey();
            }
            else if (keys == Keys.End)
            {
                return this.ProcessEndKey();
            }
            else if (keys == Keys.Left)
            {
                return this.ProcessLeftKey();
            }
            else if (keys == Keys.Right)
            {
                return this.ProcessRightKey();
            }
            else if (keys == Keys.Insert)
            {
                // Setting the property rebuilds the caret shape and raises InsertModeChanged.
                InsertMode = !InsertMode;

                return true;
            }
            else if (keys == Keys.Delete)
            {
                return this.ProcessDeleteKey();
            }
            else if (keys == Keys.Back)
            {
                return this.ProcessBackspaceKey();
            }
            else if (keys == Keys.Tab)
            {
                // Tab is routed by hand, since the control handles key-down messages itself: the
                // first selectable ancestor moves focus forward, or backward with Shift. With no
                // such ancestor the key is passed on.
                Control parent = this.Parent;

                while (parent != null)
                {
                    if (parent.CanSelect)
                    {
                        return parent.SelectNextControl(this, !this.IsShift(), true, true, true);
                    }

                    parent = parent.Parent;
                }

                return false;
            }
            else if (keys == Keys.Apps)
            {
                // Places the menu one cell height below the caret's top-left corner.
                Point location = this.GetCaretPosition();
                location.Y += this.charSize.ToSize().Height;

                return this.ProcessContextMenu(location);
            }

            // Every other key goes to shortcut handling, which reports Ctrl combinations as
            // handled and all others as not handled.
            return this.ProcessShortcut(keys);
        }

        private Boolean ProcessChar(ref Message message)
        {
            // For character messages the parameter is the character code; casting through Keys to
            // Char keeps that number.
            Keys keys = (Keys)message.WParam.ToInt32();

            // Char isn't correctly converted in conjunction with simple ASCII value.
            // That's why we are directly using the key.

            if (HexParser.IsHexDigit((Char)keys))
            {
                return this.ProcessHexInput((Char)keys);
            }

            // Do not handle other chars here. Just return false in order to make
            // application ignore key press because content is handled as Hex.

            return false;
        }

        /// <summary>
        /// Key-up is never consumed, so it always continues to normal processing.
        /// </summary>
        private Boolean ProcessKeyUp(ref Message message)
        {
            // Do not handle anything so far.

            return false;
        }

        private Boolean ProcessShortcut(Keys keys)
        {
            // Try to derive intension by checking the distinct key codes.

            if (this.IsControl() && supportShortcuts)
            {
                // With Ctrl held and shortcuts enabled, these letters run the matching command;
                // every other letter is swallowed, so Ctrl combinations never reach default
                // processing.
                switch (keys)
                {
                    case Keys.A:
                        this.SelectAll();
                        break;
                    case Keys.C:
                        this.Copy();
                        break;
                    case Keys.X:
                        this.Cut();
                        break;
                    case Keys.V:
                        this.Paste();
                        break;
                    case Keys.Z:
                        this.Undo();
                        break;
                    case Keys.Y:
                        this.Redo();
                        break;
                    case Keys.U:
                        this.UpperCase = !this.UpperCase;
                        break;
                    case Keys.B:
                    case Keys.W:
                        // Do absolutely nothing to avoid the CTRL+B and CTRL+W beep.
                        break;
                }

                // Any Ctrl combination is reported handled here, even unlisted ones.
                return true;
            }

            // With shortcuts disabled, Ctrl combinations are still reported handled and do
            // nothing; keys without Ctrl return false.
            return this.IsControl();
        }

        private Boolean ProcessContextMenu(Point location)
        {
            // Prefers an assigned ContextMenu, then a ContextMenuStrip, and only builds the
            // default menu when neither is set.
            if (contextMenuEnabled)
            {
                if (this.ContextMenu != null)
                {
                    this.ContextMenu.Show(this, location);
                }
                else if (this.ContextMenuStrip != null)
                {
                    this.ContextMenuStrip.Show(this, location);
                }
                else 
                {
                    this.ShowDefaultMenu(location);
                }
            }

            // Reports handled even when menus are disabled, so the triggering key does nothing
            // else.
            return true;
        }

        private Boolean ProcessHomeKey()
        {
            // Home moves the caret to cell 0; with Shift it extends the selection from the current
            // byte to the start.
            Int32 offset = this.caretIndex;
            Int32 limit = this.GetCaretLimit();

            if (limit == 0)
            {
                return true;
            }

            if (this.IsShift())
            {
                if (offset == 0)
                {
                    return true;
                }

                if (!this.IsSelected())
                {
                    // On a byte's first cell the caret's own byte is left out: cell 6 steps to
                    // byte 1's start (3) and the anchor becomes 6, selecting bytes 0 and 1. Inside
                    // a byte (cell 7) the anchor becomes 9 and byte 2 is included.
                    if (offset % 3 == 0)
                    {
                        offset = this.ValueLeftOffset(offset - 1);
                    }
                    else
                    {
                        offset = this.ValueLeftOffset(offset);
                    }
                    selAnchor = this.ValueRightOffset(offset, limit);
                }
                else if (selAnchor > 0 && selAnchor < selActive)
                {
                    // For a selection made to the right, the anchor is moved to a byte start; e.g.
                    // anchor 6 gives ValueRightOffset(5) = 6, and active 0 then selects everything
                    // before it.
                    selAnchor = this.ValueRightOffset(selAnchor - 1, limit);
                }

                selActive = 0;
            }
            else
            {
                this.ReleaseSelection();
            }

            // SetCaretIndex places the caret without touching the selection ends set above.
            this.SetCaretIndex(0);

            return true;
        }

        private Boolean ProcessEndKey()
        {
            // End moves the caret to the content end; with Shift it extends the selection from the
            // byte under the caret to the end.
            Int32 offset = this.caretIndex;
            Int32 limit = this.GetCaretLimit();

            if (limit == 0)
            {
                return true;
            }

            if (this.IsShift())
            {
                if (offset == limit)
                {
                    return true;
                }

                if (!this.IsSelected())
                {
                    // Without a selection the anchor is the start of the byte under the caret,
                    // e.g. cell 7 gives 6, so that byte is included.
                    selAnchor = this.ValueLeftOffset(offset);
                }
                else if (selActive < selAnchor && selAnchor < limit)
                {
                    // For a selection made to the left, the anchor snaps to a byte start before
                    // the selection is flipped to run to the end.
                    selAnchor = this.ValueLeftOffset(selAnchor);
                }

                // The active end becomes the limit, so (limit + 1) / 3 covers the last byte.
                selActive = limit;
            }
            else
            {
                this.ReleaseSelection();
            }

            this.SetCaretIndex(limit);

            return true;
        }

        private Boolean ProcessLeftKey()
        {
            // Left moves one cell (Ctrl: to a byte start); with Shift it grows or shrinks the
            // selection one byte at a time.
            Int32 offset = this.caretIndex;
            Int32 limit = this.GetCaretLimit();

            if (limit == 0)
            {
                return true;
            }

            if (this.IsShift())
            {
                if (offset == 0)
                {
                    return true;
                }

                if (!this.IsSelected())
                {
                    // Starting a Shift selection works like Shift+Home: from cell 6 the active end
                    // becomes 3 and the anchor 6, selecting byte 1; from cell 7 the active end is
                    // 6 and the anchor 9, selecting byte 2.
                    if (offset % 3 == 0)
                    {
                        offset = this.ValueLeftOffset(offset - 1);
                    }
                    else
                    {
                        offset = this.ValueLeftOffset(offset);
                    }
                    selAnchor = this.ValueRightOffset(offset, limit);
                }
                else
                {
                    // With a selection already present, the active end moves to the previous byte
                    // start, e.g. 6 to 3.
                    offset--;
                    offset = this.ValueLeftOffset(offset);
                }

                selActive = offset;
            }
            else
            {
                this.ReleaseSelection();

                // One cell left; if that lands on a separator, SetCaretIndex skips one further
                // left because the new index is below caretIndex, e.g. 6 goes to 5 then 4.
                offset--;

                if (this.IsControl())
                {
                    offset = this.ValueLeftOffset(offset);
                }
            }

            this.SetCaretIndex(offset);

            return true;
        }

        private Boolean ProcessRightKey()
        {
            // Right moves one cell (Ctrl: to the next byte start); with Shift the active end moves
            // to the next byte start.
            Int32 offset = this.caretIndex;
            Int32 limit = this.GetCaretLimit();

            if (limit == 0)
            {
                return true;
            }

            if (this.IsShift())
            {
                if (offset == limit)
                {
                    return true;
                }

                if (!this.IsSelected())
                {
                    // A new Shift selection is anchored at the start of the byte under the caret,
                    // so that byte is included.
                    selAnchor = this.ValueLeftOffset(offset);
                }

                // The active end becomes the next byte start or the limit, e.g. 4 gives 6.
                offset = this.ValueRightOffset(offset, limit);

                selActive = offset;
            }
            else
            {
                this.ReleaseSelection();

                if (this.IsControl())
                {
                    offset = this.ValueRightOffset(offset, limit);
                }
                else
                {
                    // One cell right; a separator is skipped to the right by SetCaretIndex because
                    // the index grew, e.g. 4 goes to 5 then 6.
                    offset++;
                }
            }

            this.SetCaretIndex(offset);

            return true;
        }

        private Boolean ProcessBackspaceKey()
        {
            // Returning false here leaves the key unhandled when the control is read-only,
            // disabled or empty.
            if (!this.CanModify())
            {
                return false;
            }

            Int32 offset = this.caretIndex;
            Int32 limit = this.GetCaretLimit();

            if (this.IsSelected())
            {
                // With a selection, Backspace zeros the selected bytes instead of removing them:
                // the count stays the same and the undo item records old and zero data.
                Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;
                Byte[] selData = new Byte[selLength];
                Byte[] oldData = new Byte[selLength];
                
                buffer.CopyTo(selStart, oldData, 0, selLength);

                buffer.RemoveRange(selStart, selLength);
                buffer.InsertRange(selStart, selData);

                undoStack.Push(new UndoItem(UndoItem.Action.Replaced, selStart, oldData, selData));

                this.ReleaseSelection();

                offset = selStart * 3;
            }
            else if (this.IsControl())
            {
                // Ctrl+Backspace at cell 0 does nothing but still counts as handled.
                if (offset == 0)
                {
                    return true;
                }

                if (this.IsShift())
                {
                    // Ctrl+Shift removes the byte before the caret: on a byte start or the end it
                    // targets the previous byte (cell 6 gives byte 1), inside a byte it targets
                    // that byte (cell 7 gives byte 2).
                    if (offset % 3 == 0 || offset == limit)
                    {
                        offset = this.ValueLeftOffset(offset - 1);
                    }
                    else
                    {
                        offset = this.ValueLeftOffset(offset);
                    }

                    Int32 eraseIndex = Math.Max(offset / 3, 0);
                    Byte[] oldData = new Byte[] { buffer[eraseIndex] };

                    // This branch removes the byte outright and raises Deleted; the other branches
                    // keep the byte count.
                    buffer.RemoveAt(eraseIndex);

                    undoStack.Push(new UndoItem(UndoItem.Action.Removed, eraseIndex, oldData));

                    this.OnDeleted(EventArgs.Empty);
                }
                else
                {
                    // Ctrl without Shift sets the byte before the caret to zero: cell 7 gives byte
                    // 2, cell 6 gives byte 1, and the caret moves to that byte's start.
                    offset = this.ValueLeftOffset(offset - 1);

                    Int32 eraseIndex = Math.Max(offset / 3, 0);
                    Byte[] oldData = new Byte[] { buffer[eraseIndex] };

                    buffer[eraseIndex] = 0;

                    undoStack.Push(new UndoItem(UndoItem.Action.Replaced, eraseIndex, oldData, new Byte[1]));
                }
            }
            else
            {
                if (offset == 0)
                {
                    return true;
                }

                if (offset % 3 == 0 || offset == limit)
                {
                    // On a byte start or the end, the previous byte's low digit is cleared. With
                    // limit 11 and the caret at 6, ValueRightOffset(5, 12) - 1 = 5, so byte 1 is
                    // edited. At the end (11), ValueRightOffset(10, 12) - 1 = 11, which gives byte
                    // 3.
                    offset = this.ValueRightOffset(offset - 1, limit + 1) - 1;

                    Int32 eraseIndex = Math.Max(offset / 3, 0);
                    Byte[] oldData = new Byte[] { buffer[eraseIndex] };

                    Int32 highNibble = HexParser.HighNibble(buffer[eraseIndex]);

                    // Keeps the high nibble and sets the other to zero; the old and new single
                    // bytes go into a Replaced undo item.
                    buffer[eraseIndex] = HexParser.ToByte(0, highNibble); 

                    Byte[] newData = new Byte[] { buffer[eraseIndex] };

                    undoStack.Push(new UndoItem(UndoItem.Action.Replaced, eraseIndex, oldData, newData));

                    // The computed cell is the separator after the edited byte, so the caret moves
                    // back onto its low digit, e.g. 5 becomes 4.
                    if (offset % 3 == 2)
                    {
                        // We are in between the values, slip one step left.
                        offset--;
                    }
                }
                else
                {
                    // On a low digit the byte's other nibble is cleared and the caret moves to the
                    // byte's first cell, e.g. 7 gives byte 2 and cell 6.
                    offset = this.ValueLeftOffset(offset);

                    Int32 eraseIndex = Math.Max(offset / 3, 0);
                    Byte[] oldData = new Byte[] { buffer[eraseIndex] };

                    Int32 lowNibble = HexParser.LowNibble(buffer[eraseIndex]);

                    buffer[eraseIndex] = HexParser.ToByte(lowNibble, 0);

                    Byte[] newData = new Byte[] { buffer[eraseIndex] };

                    undoStack.Push(new UndoItem(UndoItem.Action.Replaced, eraseIndex, oldData, newData));
                }
            }

            // Reached by every branch that changed the buffer, so the redo history never outlives
            // a new edit.
            redoStack.Clear();

            this.SetCaretIndex(offset);

            // Only a removal can leave blank cells on the right, so scrolling back is needed only
            // after Ctrl+Shift+Backspace.
            if (this.IsControl() && this.IsShift())
            {
                this.ScrollIntoView();
            }

            return true;
        }

        private Boolean ProcessDeleteKey()
        {
            // Like Backspace, the key is left unhandled when nothing can be changed.
            if (!this.CanModify())
            {
                return false;
            }

            Int32 offset = this.caretIndex;
            Int32 limit = this.GetCaretLimit();

            if (!this.IsSelected())
            {
                // Without a selection, Delete only selects the byte under the caret (active at its
                // start, anchor at the next byte start); a second press then removes it.
                this.selActive = this.ValueLeftOffset(offset);
                this.selAnchor = this.ValueRightOffset(offset, limit);
                offset = this.selActive;
            }
            else
            {
                // With a selection, the selected bytes are removed with a Removed undo item and
                // the caret goes to where they started.
                Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;
                Byte[] selBuffer = new Byte[selLength];

                // At this point the following always has to be true:
                // (selStart + selLength) <= buffer.Count

                buffer.CopyTo(selStart, selBuffer, 0, selLength);

                buffer.RemoveRange(selStart, selLength);

                undoStack.Push(new UndoItem(UndoItem.Action.Removed, selStart, selBuffer));
                redoStack.Clear();

                offset = selStart * 3;

                this.ReleaseSelection();

                this.OnDeleted(EventArgs.Empty);
            }

            this.SetCaretIndex(offset);

            // Scrolling back is only needed after a removal; after the first press the selection
            // still exists and the content is unchanged.
            if (!this.IsSelected())
            {
                this.ScrollIntoView();
            }

            return true;
        }

        private Boolean ProcessHexInput(Char nibble)
        {
            // The caret index and limit are read before the editability check, so an early return
            // has changed nothing.
            Int32 offset = this.caretIndex;
            Int32 limit = this.GetCaretLimit();

            // Typing needs only CanChange, not data, so a digit can start an empty buffer.
            if (!this.CanChange())
            {
                return false;
            }

            try
            {
                // Typing over a selection replaces all selected bytes with one new byte, recorded
                // as a single Replaced item, and the caret ends on that byte's low digit.
                if (this.IsSelected())
                {
                    Int32 selStart = Math.Min(selAnchor, selActive) / 3;
                    Int32 selLength = (Math.Max(selAnchor, selActive) + 1) / 3 - selStart;

                    // The left nibble value will always be replaced with zero as we
                    // are selecting a new value.

                    Byte[] newData = new Byte[] { HexParser.ToByte('0',nibble) };
                    Byte[] oldData = new Byte[selLength];

                    buffer.CopyTo(selStart, oldData, 0, selLength);

                    buffer.RemoveRange(selStart, selLength);
                    buffer.InsertRange(selStart, newData);

                    undoStack.Push(new UndoItem(UndoItem.Action.Replaced, selStart, oldData, newData));

                    this.ReleaseSelection();

                    offset = selStart * 3;
                }
                else
                {
                    // At the end position a new byte is appended whatever the insert mode, so
                    // typing past the end always grows the data.
                    if (offset == limit)
                    {
                        Int32 insertIndex = buffer.Count;

                        // The left nibble value will always be replaced with zero as we
                        // are inserting a new value.

                        Byte[] newData = new Byte[] { HexParser.ToByte('0', nibble) };

                        buffer.AddRange(newData);

                        undoStack.Push(new UndoItem(UndoItem.Action.Inserted, insertIndex, newData));

                        // The new byte's first cell is one past the old limit (e.g. 11 to 12), and
                        // the common increment below then puts the caret on its low digit (13).
                        // With an empty buffer the limit is 0 and the caret ends at 1.
                        if (limit > 0)
                        {
                            offset++;
                        }
                    }
                    else
                    {
                        // The byte under the caret; the cell's remainder modulo 3 chooses which
                        // nibble the digit changes.
                        Int32 targetIndex = offset / 3;

                        // On a high digit, insert mode adds a new byte before the current one,
                        // while overwrite mode changes that nibble and keeps the other.
                        if ((offset % 3) == 0)
                        {
                            // Selected left nibble of a 2 char value

                            if (this.insertMode)
                            {
                                // Enter value into an empty slot in insert mode

                                // The left nibble value will always be replaced with zero as we
                                // are inserting a new value.

                                Byte[] newData = new Byte[] { HexParser.ToByte('0', nibble) };

                                // The caret then lands on the new byte's low digit, and the byte
                                // that was here moves one byte to the right.
                                buffer.InsertRange(targetIndex, newData);

                                undoStack.Push(new UndoItem(UndoItem.Action.Inserted, targetIndex, newData));
                            }
                            else
                            {
                                // Overwrite keeps the byte's low nibble and combines it with the
                                // typed digit through HexParser.
                                Byte[] oldData = new Byte[] { buffer[targetIndex] };

                                Char lowNibble = HexParser.ToChar(HexParser.LowNibble(buffer[targetIndex]));

                                buffer[targetIndex] = HexParser.ToByte(lowNibble, nibble);

                                Byte[] newData = new Byte[] { buffer[targetIndex] };

                                undoStack.Push(new UndoItem(UndoItem.Action.Replaced, targetIndex, oldData, newData));
                            }
                        }
                        else if ((offset % 3) == 1)
                        {
                            // Selected right nibble of a 2 char value

                            Byte[] oldData = new Byte[] { buffer[targetIndex] };

                            // On a low digit the high nibble is kept and the typed digit is
                            // combined with it; the caret then moves to the separator, which
                            // SetCaretIndex skips to the next byte's high digit.
                            Char highNibble = HexParser.ToChar(HexParser.HighNibble(buffer[targetIndex]));

                            buffer[targetIndex] = HexParser.ToByte(nibble, highNibble);

                            Byte[] newData = new Byte[] { buffer[targetIndex] };

                            undoStack.Push(new UndoItem(UndoItem.Action.Replaced, targetIndex, oldData, newData));
                        }
                        else
                        {
                            // Input is neither left nor right side of a 2 char value.
                            // Could be a space "value". Just ignore any input here.

                            return false;
                        }
                    }
                }

                // Every path that reaches here changed the buffer, so the redo history is dropped.
                redoStack.Clear();

                // Advances one cell past the edited position; landing on a separator goes right
                // because the index grew.
                this.SetCaretIndex(offset += 1);

                return true;
            }
            catch (Exception e)
            {
                // Any exception is written to debug output and the key is reported unhandled.
                Debug.WriteLine(e);

                return false;
            }
        }

        // ------------------------------------------------------------------------------------
        // Event handler
        // ------------------------------------------------------------------------------------

        private void UndoMenuClick(Object sender, EventArgs args)
        {
            this.Undo();
        }

        private void RedoMenuClick(Object sender, EventArgs args)
        {
            this.Redo();
        }

        private void CutMenuClick(Object sender, EventArgs args)
        {
            this.Cut();
        }

        private void CopyMenuClick(Object sender, EventArgs args)
        {
            this.Copy();
        }

        private void PasteMenuClick(Object sender, EventArgs args)
        {
            this.Paste();
        }

        private void DeleteMenuClick(Object sender, EventArgs args)
        {
            this.Delete();
        }

        private void SelectAllMenuClick(Object sender, EventArgs args)
        {
            this.SelectAll();
        }

        private void UpperCaseMenuClick(Object sender, EventArgs args)
        {
            // The menu item's check mark is flipped first and its new state is copied into the
            // property, whose setter ignores unchanged values.
            MenuItem item = sender as MenuItem;

            if (item != null)
            {
                item.Checked = !item.Checked;

                // Only re-draw when needed. Setter properly handles re-draw.

                this.UpperCase = item.Checked;
            }
        }

        private void InsertModeMenuClick(Object sender, EventArgs args)
        {
            MenuItem item = sender as MenuItem;

            if (item != null)
            {
                item.Checked = !item.Checked;

                // Only re-draw when needed. Setter properly handles re-draw.

                this.InsertMode = item.Checked;
            }
        }

        // ------------------------------------------------------------------------------------
        // Custom events
        // ------------------------------------------------------------------------------------

        [Description("Occurs when the value of Data property has changed.")]
        public event EventHandler<EventArgs> DataChanged;

        /// <summary>
        /// The delegate is copied to a local first so a handler removed on another thread between
        /// the null check and the call cannot cause a null call; every raiser below follows this
        /// pattern.
        /// </summary>
        protected virtual void OnDataChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.DataChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of InsertMode property has changed.")]
        public event EventHandler<EventArgs> InsertModeChanged;

        protected virtual void OnInsertModeChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.InsertModeChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of UpperCase property has changed.")]
        public event EventHandler<EventArgs> UpperCaseChanged;

        protected virtual void OnUpperCaseChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.UpperCaseChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of ReadOnly property has changed.")]
        public event EventHandler<EventArgs> ReadOnlyChanged;

        protected virtual void OnReadOnlyChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.ReadOnlyChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of HideSelection property has changed.")]
        public event EventHandler<EventArgs> HideSelectionChanged;

        protected virtual void OnHideSelectionChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.HideSelectionChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of ContextMenuOptionsEnabled property has changed.")]
        public event EventHandler<EventArgs> ContextMenuOptionsEnabledChanged;

        protected virtual void OnContextMenuOptionsEnabledChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.ContextMenuOptionsEnabledChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of ContextMenuEnabled property has changed.")]
        public event EventHandler<EventArgs> ContextMenuEnabledChanged;

        protected virtual void OnContextMenuEnabledChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.ContextMenuEnabledChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of SupportShortcuts property has changed.")]
        public event EventHandler<EventArgs> SupportShortcutsChanged;

        protected virtual void OnSupportShortcutsChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.SupportShortcutsChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of BorderStyle property has changed.")]
        public event EventHandler<EventArgs> BorderStyleChanged;

        protected virtual void OnBorderStyleChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.BorderStyleChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of Separator property has changed.")]
        public event EventHandler<EventArgs> SeparatorChanged;

        protected virtual void OnSeparatorChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.SeparatorChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when the value of CueBanner property has changed.")]
        public event EventHandler<EventArgs> CueBannerChanged;

        protected virtual void OnCueBannerChanged(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.CueBannerChanged;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when Undo method was invoked and clipboard data has changed.")]
        public event EventHandler<EventArgs> Undone;

        protected virtual void OnUndone(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.Undone;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when Redo method was invoked and clipboard data has changed.")]
        public event EventHandler<EventArgs> Redone;

        protected virtual void OnRedone(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.Redone;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when Cut method was invoked and clipboard data has changed.")]
        public event EventHandler<EventArgs> Cutted;

        protected virtual void OnCutted(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.Cutted;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when Copy method was invoked and clipboard data has changed.")]
        public event EventHandler<EventArgs> Copied;

        protected virtual void OnCopied(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.Copied;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when Paste method was invoked and internal data has changed.")]
        public event EventHandler<EventArgs> Pasted;

        protected virtual void OnPasted(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.Pasted;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when Delete method was invoked and internal data has changed.")]
        public event EventHandler<EventArgs> Deleted;

        protected virtual void OnDeleted(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.Deleted;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when Clear method was invoked.")]
        public event EventHandler<EventArgs> Cleared;

        protected virtual void OnCleared(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.Cleared;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        [Description("Occurs when ClearUndo method was invoked.")]
        public event EventHandler<EventArgs> ClearedUndo;

        protected virtual void OnClearedUndo(EventArgs args)
        {
            EventHandler<EventArgs> handler = this.ClearedUndo;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        // ------------------------------------------------------------------------------------
        // Private functions
        // ------------------------------------------------------------------------------------

        private Int32 GetCaretWidth()
        {
            // Rounded cell width in whole pixels, used as a divisor for pixel-to-cell conversion;
            // it is never less than 1, so the divisions stay valid before the font is measured.
            Int32 value = (Int32)Math.Round(charSize.Width, 0);

            // The following turned out to be necessary during serialization.
            // Otherwise the designer will complain about a division by zero.

            return (value == 0) ? 1 : value;
        }

        private Int32 GetMaxVisible()
        {
            // Number of whole cells that fit in the drawing bounds, e.g. width 200 and cell width
            // 8 give 25; 0 when no width has been measured.
            Int32 value = (Int32)Math.Round(charSize.Width, 0);

            // The following turned out to be necessary during serialization.
            // Otherwise the designer will complain about a division by zero.

            return (value == 0) ? 0 : drawingBounds.Width / value;
        }

        private Int32 GetCaretLimit()
        {
            // The end cell index, 3n - 1 for n bytes (four bytes give 11), which is the separator
            // cell of the last byte and serves as the position after the data. An empty buffer
            // gives 0.
            return Math.Max(buffer.Count * 2 + buffer.Count - 1, 0);
        }

        private void SetCaretIndex(Int32 index)
        {
            // All caret moves pass through here: the index is clamped to 0..limit before being
            // used.
            Int32 limit = this.GetCaretLimit();

            index = Math.Max(index, 0);
            index = Math.Min(index, limit);

            // Separator cells are never caret positions: the index moves on in the direction of
            // travel, e.g. 4 to 5 goes on to 6, while 6 to 5 goes back to 4. The end position is
            // the only separator cell allowed.
            if (index % 3 == 2 && index < limit)
            {
                if (caretIndex < index)
                {
                    index = Math.Min(index + 1, limit);
                }
                else
                {
                    index = Math.Max(index - 1, 0);
                }
            }

            Point position = new Point(0,0);

            // Caret does not know about fonts and internal positioning. Caret operates
            // bulk ignorant by coordinates only.

            position.X = xOffset + (index * this.GetCaretWidth());

            // SetCaretPosition turns the pixel X back into a cell, updates scrolling and moves the
            // native caret. The Y value is 0 and is raised to yOffset there.
            this.SetCaretPosition(position);

            // caretIndex is stored after the position call, so the separator check above compares
            // against the previous index.
            caretIndex = index;
        }

        private Point GetCaretPosition()
        {
            Point position;

            // Reads the native caret position in client pixels, as last set through SetCaretPos.
            NativeAccess.GetCaretPos(out position);

            return position;
        }

        private void SetCaretPosition(Point position)
        {
            // Positions left of or above the drawing origin are pulled back to it.
            if (position.X < xOffset)
            {
                position.X = xOffset;
            }

            if (position.Y < yOffset)
            {
                position.Y = yOffset;
            }

            // Calculate current position according to internal character width
            // specification. Caret works character-ignorant.

            Int32 caretIndex = (position.X - xOffset) / this.GetCaretWidth();

            // Scrolling is skipped while the control has no width, so caretOffset stays unchanged
            // then.
            if (drawingBounds.Width > 0)
            {
                // The caret must stay at least two cells inside the right edge; beyond that the
                // view scrolls so the caret is near the right.
                if (caretIndex > caretOffset + this.GetMaxVisible() - 2)
                {
                    // Example: 20 visible cells, caretOffset 0, caret at 20: 20 - 20 + 1 = 1,
                    // rounded up to a byte start gives 3.
                    caretOffset = caretIndex - this.GetMaxVisible() + 1;

                    // Step forward until we are at the start of a new byte value. Otherwise
                    // we might incorrectly shift space(s).

                    while (caretOffset % 3 != 0)
                    {
                        caretOffset++;
                    }
                }
                else if (caretIndex < caretOffset)
                {
                    // Moving left of the view scrolls back one byte, or fully to 0 when the caret
                    // is at the first cell.
                    if (caretIndex <= 0)
                    {
                        caretOffset = 0;
                    }
                    else
                    {
                        caretOffset = Math.Max(caretOffset - 3, 0);
                    }
                }
            }

            // The native caret is placed relative to the scrolled view, e.g. caret 20 with offset
            // 3 lands at 17 cells from xOffset.
            position.X = xOffset + (caretIndex - caretOffset) * this.GetCaretWidth();

            NativeAccess.SetCaretPos(position.X, position.Y);

            this.Invalidate();
        }

        private void CreateCaret()
        {
            // A native caret is destroyed before a new one is made, since a window keeps one caret
            // at a time.
            this.DestroyCaret();

            // Disabled controls get no caret at all.
            if (!this.Enabled)
            {
                // Don't create caret if control is not "alive"
                // according to Enabled specification.

                return;
            }

            // Caret size is one measured character cell, so the size must be current before the
            // bitmap is made.
            this.CalculateCharacterSize();

            Size size = charSize.ToSize();

            // The following turned out to be necessary during serialization.
            // Otherwise the designer will complain about a division by zero.

            if (size.Height <= 0 || size.Width <= 0)
            {
                return;
            }

            // The shape is drawn in this bitmap and handed to the native caret, which combines it
            // with the screen using XOR. Black pixels therefore leave the background as is, and
            // pixels drawn in BackColor XOR caret colour show the caret colour.
            caretBitmap = new Bitmap(size.Width, size.Height);

            using (Graphics g = Graphics.FromImage(caretBitmap))
            {
                // A caret colour equal to BackColor would XOR to black and draw nothing, so it is
                // inverted first, e.g. white becomes black.
                Color caretColor = Caret.Filling;

                // Invert color if both colors are the same

                if (this.IsEqualColor(BackColor, caretColor))
                {
                    caretColor = this.InvertColor(caretColor);
                }

                // Insert mode draws a 2-pixel vertical bar at the left edge. Example of the colour
                // merge: BackColor white (255,255,255) XOR caret black (0,0,0) gives white, which
                // XORed onto the white background shows black.
                if (insertMode)
                {
                    // In order to let the bit-wise-xor work properly we need to start
                    // with a black background.

                    using (Brush blackBrush = new SolidBrush(Color.Black))
                    using (Pen pen = new Pen(MergeColor(BackColor, caretColor), 2))
                    {
                        g.FillRectangle(blackBrush, 0, 0, caretBitmap.Width, caretBitmap.Height);
                        g.DrawLine(pen, 1, 0, 1, caretBitmap.Height);
                    }
                }
                else
                {
                    // Outlined overwrite mode draws a one-pixel frame around the cell.
                    if (Caret.Outlined)
                    {
                        // In order to let the bit-wise-xor work properly we need to start
                        // with a black background.

                        using (Brush blackBrush = new SolidBrush(Color.Black))
                        using (Pen pen = new Pen(MergeColor(BackColor, caretColor)))
                        {
                            g.FillRectangle(blackBrush, 0, 0, caretBitmap.Width, caretBitmap.Height);
                            g.DrawRectangle(pen, 0, 0, caretBitmap.Width - 1, caretBitmap.Height - 1);
                        }
                    }
                    else
                    {
                        // Full-size overwrite mode fills the whole cell, so the digit under it
                        // shows in the XOR of its own colours.
                        if (Caret.Fullsize)
                        {
                            using (Brush brush = new SolidBrush(MergeColor(BackColor, caretColor)))
                            {
                                g.FillRectangle(brush, 0, 0, caretBitmap.Width, caretBitmap.Height);
                            }
                        }
                        else
                        {
                            // In order to let the bit-wise-xor work properly we need to start
                            // with a black background.

                            using (Brush blackBrush = new SolidBrush(Color.Black))
                            using (Pen pen = new Pen(MergeColor(BackColor, caretColor), 2))
                            {
                                g.FillRectangle(blackBrush, 0, 0, caretBitmap.Width, caretBitmap.Height);
                                g.DrawLine(pen, 0, caretBitmap.Height - 1, caretBitmap.Width, caretBitmap.Height - 1);
                            }
                        }
                    }
                }
            }

            // GetHbitmap creates a separate GDI bitmap, kept in hCaretBitmap so it can be deleted
            // later.
            hCaretBitmap = caretBitmap.GetHbitmap();

            NativeAccess.CreateCaret(this.Handle, hCaretBitmap, 0, 0);

            // The new caret is placed at the current index, which also refreshes scrolling.
            this.SetCaretIndex(caretIndex);

            // Shown only when focused; otherwise it exists hidden until focus arrives.
            if (this.Focused)
            {
                NativeAccess.ShowCaret(this.Handle);
            }
        }

        private void DestroyCaret()
        {
            // Native calls may fail, e.g. when no handle exists yet; errors are written to debug
            // output and the repaint still happens.
            try
            {
                NativeAccess.HideCaret(this.Handle);
                NativeAccess.DestroyCaret();

                if (hCaretBitmap != IntPtr.Zero)
                {
                    NativeAccess.DeleteObject(hCaretBitmap);
                    hCaretBitmap = IntPtr.Zero;
                }

                if (caretBitmap != null)
                {
                    caretBitmap.Dispose();
                    caretBitmap = null;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }

            this.Invalidate();
        }

        // ------------------------------------------------------------------------------------
        // Private functions (event handler)
        // ------------------------------------------------------------------------------------

        private void OnCaretFillingChanged(Object sender, EventArgs args)
        {
            // Any caret setting change rebuilds the caret bitmap from scratch.
            this.CreateCaret();
        }

        private void OnCaretFullsizeChanged(Object sender, EventArgs args)
        {
            this.CreateCaret();
        }

        private void OnCaretOutlinedChanged(Object sender, EventArgs args)
        {
            this.CreateCaret();
        }

        protected override void SetBoundsCore(Int32 x, Int32 y, Int32 width, Int32 height, BoundsSpecified specified)
        {
            // The height passed in is always replaced by one text line plus the top and bottom
            // insets, so the control can only be resized in width.
            height = this.CalculateClientHeight();

            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void ReleaseSelection()
        {
            // Both ends become 0, which IsSelected reads as no selection; the caret index is not
            // changed.
            selAnchor = 0;
            selActive = 0;
        }

        private void ShowDefaultMenu(Point location)
        {
            // A new menu is built each time so its enabled and checked states match the current
            // state.
            if (defaultMenu != null)
            {
                defaultMenu.Dispose();
            }

            defaultMenu = new ContextMenu();

            defaultMenu.MenuItems.Add("&Undo", new EventHandler(this.UndoMenuClick)).Enabled = this.CanUndo();
            defaultMenu.MenuItems.Add("&Redo", new EventHandler(this.RedoMenuClick)).Enabled = this.CanRedo();
            defaultMenu.MenuItems.Add("-");
            defaultMenu.MenuItems.Add("Cu&t", new EventHandler(this.CutMenuClick)).Enabled = this.CanCut();
            defaultMenu.MenuItems.Add("&Copy", new EventHandler(this.CopyMenuClick)).Enabled = this.CanCopy();
            defaultMenu.MenuItems.Add("&Paste", new EventHandler(this.PasteMenuClick)).Enabled = this.CanPaste();
            defaultMenu.MenuItems.Add("&Delete", new EventHandler(this.DeleteMenuClick)).Enabled = this.CanDelete();
            defaultMenu.MenuItems.Add("-");
            defaultMenu.MenuItems.Add("Select &All", new EventHandler(this.SelectAllMenuClick)).Enabled = this.CanSelectAll();

            // The option items show their current state as check marks, and clicking them toggles
            // that state.
            if (contextMenuOptionsEnabled)
            {
                defaultMenu.MenuItems.Add("-");
                defaultMenu.MenuItems.Add("Upp&er Case", new EventHandler(this.UpperCaseMenuClick)).Checked = this.UpperCase;
                defaultMenu.MenuItems.Add("&Insert Mode", new EventHandler(this.InsertModeMenuClick)).Checked = this.InsertMode;
            }

            defaultMenu.Show(this, location);
        }

        private Char GetSeparator()
        {
            // Resolves the stored separator to one character: null, empty or "Space" in any letter
            // case give a blank, and anything else gives its first character.
            if (String.IsNullOrEmpty(separator))
            {
                return DEFAULT_SEPARATOR;
            }
            else if (separator.ToLower().Equals(PLAIN_SEPARATOR.ToLower()))
            {
                return DEFAULT_SEPARATOR;
            }
            else
            {
                return this.separator[0];
            }
        }

        private void CalculateCharacterSize()
        {
            // CreateGraphics needs a handle, so this runs from OnHandleCreated and later changes.
            using (Graphics graphics = this.CreateGraphics())
            {
                // Note that the following string with a "#" is default as it is one of the
                // largest ASCII characters. Perhaps it would be nice to retrieve the largest
                // character from the desired font instead.

                SizeF size = graphics.MeasureString("#", this.Font, 100, this.stringFormat);

                // Need this to ensure always addressing full pixels. SizeF might deliver
                // something like 7.56 as character width which would mean the caret precision
                // will drift about 6px after 10 chars. Oddly, the vertical precision is not
                // that important. Just roud up to the next available integer number.

                this.charSize = new SizeF((Single)Math.Ceiling(size.Width), (Single)Math.Ceiling(size.Height));
            }

            // Need to recalculate client height as less accurate calculated bounds like 7.2
            // would lead into flickering. OnSize might be called more than once.

            this.AdjustClientSize();
        }

        /// <summary>
        /// One rounded cell height plus yOffset twice, so the border inset appears above and below
        /// the text line.
        /// </summary>
        private Int32 CalculateClientHeight()
        {
            return (Int32)Math.Round(charSize.Height, 0) + yOffset + yOffset;
        }

        private void AdjustClientSize()
        {
            // Changing ClientSize passes through SetBoundsCore, which applies the computed height
            // again.
            this.ClientSize = new Size(ClientSize.Width, this.CalculateClientHeight());
        }

        private void UpdateDrawingBounds()
        {
            // The border thickness is removed from both sides: each style sets the left and top
            // inset and the same amount is subtracted again for the right and bottom.
            Int32 borderWidth;
            Int32 borderHeight;
            Int32 borderLeft;
            Int32 borderTop;

            // Be save and won't let the border become negative. OnPaint won't like it.
            // Please mind that somehow SystemInformation.HighContrast is always showing
            // false even if it is actively true. That's why we won't follow MSDN and
            // ignore that information.

            switch (borderStyle)
            {
                // A flat single border is one pixel, the 3D border takes the system's 3D border
                // size, and no border takes nothing.
                case BorderStyle.None:
                    borderLeft = borderTop = borderWidth = borderHeight = 0;
                    break;

                case BorderStyle.Fixed3D:
                    borderLeft = borderWidth = SystemInformation.Border3DSize.Width;
                    borderTop = borderHeight = SystemInformation.Border3DSize.Height;
                    break;

                case BorderStyle.FixedSingle:
                    borderLeft = borderWidth = borderTop = borderHeight = 1;
                    break;

                // Any unknown style leaves the previous bounds and offsets as they were.
                default:
                    return;
            }

            drawingBounds = ClientRectangle;
            drawingBounds.X += borderLeft;
            drawingBounds.Y += borderTop;

            // Example: a 100-pixel-wide client with a 2-pixel 3D border gives X 2 and width 96.
            drawingBounds.Width -= borderWidth + borderLeft;
            drawingBounds.Height -= borderHeight + borderTop;

            // The inset origin becomes the pixel start of cell 0 for drawing and caret placement.
            xOffset = drawingBounds.Left;
            yOffset = drawingBounds.Top;

            this.AdjustClientSize();
        }

        // ------------------------------------------------------------------------------------
        // Private functions (helper)
        // ------------------------------------------------------------------------------------

        private Color MergeColor(Color left, Color right)
        {
            // Just make use of bit-wise-xor in order to avoid an endless fight
            // about background color and foreground color. Doesn't matter whether
            // system colors (US) or my very own (EN) colors are used.

            return Color.FromArgb(
                (Byte)(left.R ^ right.R),
                (Byte)(left.G ^ right.G),
                (Byte)(left.B ^ right.B)
            );
        }

        /// <summary>
        /// Flips every bit of each colour channel, e.g. (0,128,255) becomes (255,127,0). Like
        /// MergeColor, the result is fully opaque because the alpha value is not passed.
        /// </summary>
        private Color InvertColor(Color color)
        {
            return Color.FromArgb(
                (Byte)(~color.R),
                (Byte)(~color.G),
                (Byte)(~color.B)
            );
        }

        /// <summary>
        /// Compares ARGB values, so a named colour and an unnamed colour with the same channels
        /// count as equal, which Color's own equality would not.
        /// </summary>
        private Boolean IsEqualColor(Color left, Color right)
        {
            return left.ToArgb() == right.ToArgb();
        }

    }
}
