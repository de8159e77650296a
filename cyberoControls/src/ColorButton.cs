using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace cybero.Controls
{
    /// <summary>
    /// Provides a button that shows a colour swatch beside its text.
    /// </summary>
    public class ColorButton : Button
    {
        #region Private members

        private Color color = Color.Black;
        private Boolean border = false;

        #endregion

        #region Public properties

        /// <summary>
        /// The color shown by the swatch.
        /// </summary>
        [Category("Appearance")]
        [Description("The color shown by the swatch.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color Color
        {
            get { return this.color; }
            set
            {
                if (this.color == value) { return; }
                this.color = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Determines whether a thin frame is drawn around the swatch.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines whether a thin frame is drawn around the swatch.")]
        [DefaultValue(false)]
        public Boolean Border
        {
            get { return this.border; }
            set
            {
                if (this.border == value) { return; }
                this.border = value;
                this.Invalidate();
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Paints the button face, a square swatch on the left inside the padding and the text
        /// centred in the room right of the swatch.
        /// </summary>
        /// <remarks>
        /// The text is drawn here rather than by the base class, which lays it out inside the
        /// padding; Mono then finds no room for it on a 23 pixel high button and drops it.
        /// </remarks>
        /// <param name="args">
        /// Standard paint event arguments.
        /// </param>
        protected override void OnPaint(PaintEventArgs args)
        {
            Boolean over = this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition));
            PushButtonState state = !this.Enabled ? PushButtonState.Disabled
                : (over && this.Capture) ? PushButtonState.Pressed
                : over ? PushButtonState.Hot
                : this.Focused ? PushButtonState.Default : PushButtonState.Normal;

            ButtonRenderer.DrawButton(args.Graphics, this.ClientRectangle, this.Focused && this.ShowFocusCues, state);

            Int32 size = this.ClientSize.Height - this.Padding.Vertical;
            Rectangle swatch = new Rectangle(this.Padding.Left, this.Padding.Top, size, size);
            Rectangle text = Rectangle.FromLTRB(swatch.Right, 0, this.ClientSize.Width - this.Padding.Right, this.ClientSize.Height);

            TextRenderer.DrawText(args.Graphics, this.Text, this.Font, text, this.Enabled ? this.ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

            using (Brush brush = new SolidBrush(this.color))
            {
                args.Graphics.FillRectangle(brush, swatch);
            }

            if (this.border)
            {
                swatch.Width -= 1;
                swatch.Height -= 1;
                args.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            }
        }

        #endregion
    }
}
