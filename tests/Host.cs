using System;
using System.Reflection;
using System.Windows.Forms;

namespace cybero.Controls.Tests
{
    /// <summary>
    /// A shown form holding one HexTextBox with the focus, driven with key messages as
    /// Windows Forms hands them to the control.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly MouseHexTextBox Box = new MouseHexTextBox();

        public Host(params Byte[] data)
        {
            this.Form.Controls.Add(this.Box);
            this.Form.Show();
            this.Box.Data = data;
            this.Box.Focus();
            Application.DoEvents();
        }

        public void Key(Keys key, Keys modifiers = Keys.None)
        {
            Host.Send(this.Box, 0x100, (Int32)key, modifiers);
        }

        public void Type(String chars)
        {
            foreach (Char c in chars) { Host.Send(this.Box, 0x102, c, Keys.None); }
        }

        public void Dispose()
        {
            this.Form.Dispose();
        }

        /// <summary>
        /// Sends WM_KEYDOWN (0x100) or WM_CHAR (0x102) with the given modifier keys held.
        /// </summary>
        public static Boolean Send(Control control, Int32 msg, Int32 key, Keys modifiers)
        {
            Host.Hold(modifiers);
            try
            {
                Message message = Message.Create(control.Handle, msg, (IntPtr)key, IntPtr.Zero);
                return control.PreProcessMessage(ref message);
            }
            finally
            {
                Host.Hold(Keys.None);
            }
        }

        /// <summary>
        /// Control.ModifierKeys reads Mono's X11 keyboard state, which has no public setter.
        /// </summary>
        private static void Hold(Keys modifiers)
        {
            const BindingFlags all = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Object driver = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetField("driver", all).GetValue(null);
            Object keyboard = driver.GetType().GetField("Keyboard", all).GetValue(driver);
            Byte[] state = (Byte[])keyboard.GetType().GetField("key_state_table", all).GetValue(keyboard);
            state[0x10] = (Byte)((modifiers & Keys.Shift) == Keys.Shift ? 0x80 : 0);
            state[0x11] = (Byte)((modifiers & Keys.Control) == Keys.Control ? 0x80 : 0);
        }
    }

    /// <summary>
    /// Hands mouse events to the control as its window does.
    /// </summary>
    internal sealed class MouseHexTextBox : HexTextBox
    {
        public void Mouse(String what, Int32 x)
        {
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, x, this.Height / 2, 0);
            if (what == "down") { this.OnMouseDown(args); }
            if (what == "move") { this.OnMouseMove(args); }
            if (what == "up") { this.OnMouseUp(args); }
        }
    }
}
