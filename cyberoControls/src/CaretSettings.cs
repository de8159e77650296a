using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace cybero.Controls
{
    /// <summary>
    /// Provides settings to configure the appearance of the text box cursor.
    /// </summary>
    [Category("Appearance")]
    [Description("Provides settings to modify the appearance of the text box cursor.")]
    public class CaretSettings
    {
        #region Private members

        private Boolean outlined = false;
        private Boolean fullsize = true;
        private Color filling = Color.Blue;

        #endregion

        #region Construction

        /// <summary>
        /// The standard constructor.
        /// </summary>
        public CaretSettings() : base()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the value of Outlined property has changed.
        /// </summary>
        [Description("Occurs when the value of Outlined property has changed.")]
        public event EventHandler<EventArgs> OutlinedChanged;

        /// <summary>
        /// Occurs when the value of Fullsize property has changed.
        /// </summary>
        [Description("Occurs when the value of Fullsize property has changed.")]
        public event EventHandler<EventArgs> FullsizeChanged;

        /// <summary>
        /// Occurs when the value of Filling property has changed.
        /// </summary>
        [Description("Occurs when the value of Filling property has changed.")]
        public event EventHandler<EventArgs> FillingChanged;

        #endregion

        #region Public properties

        /// <summary>
        /// Determines whether the cursor is drawn filled or outlined.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines whether the cursor is drawn filled or outlined.")]
        [DefaultValue(false)]
        public Boolean Outlined
        {
            // Default is false, which matches the DefaultValue attribute, so the designer does not
            // serialize it while it is unchanged.
            get { return this.outlined; }
            set
            {
                // Setting the same value again raises no event, so handlers run only on a real
                // change.
                if (this.outlined == value) { return; }
                this.outlined = value;
                this.OnOutlinedChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Determines whether the cursor uses full size or just a line.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines whether the cursor uses full size or just a line.")]
        [DefaultValue(true)]
        public Boolean Fullsize
        {
            // Default is true, matching DefaultValue(true); keep the field initializer and the
            // attribute in step.
            get { return this.fullsize; }
            set
            {
                if (this.fullsize == value) { return; }
                this.fullsize = value;
                this.OnFullsizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The color used to fill the caret.
        /// </summary>
        [Category("Appearance")]
        [Description("The color used to fill the caret.")]
        [DefaultValue(typeof(Color), "Blue")]
        public Color Filling
        {
            get { return this.filling; }
            set
            {
                // Color equality compares more than the visible colour, so a named colour and the
                // same ARGB colour count as different values and raise the event.
                if (this.filling == value) { return; }
                this.filling = value;
                this.OnFillingChanged(EventArgs.Empty);
            }
        }

        #endregion

        #region Event invokers

        /// <summary>
        /// Raises the OutlinedChanged event.
        /// </summary>
        /// <param name="args">
        /// Standard event arguments.
        /// </param>
        protected virtual void OnOutlinedChanged(EventArgs args)
        {
            // The null-conditional call does nothing when no handler is attached, so setting the
            // property before anyone subscribes is allowed.
            this.OutlinedChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Raises the FullsizeChanged event.
        /// </summary>
        /// <param name="args">
        /// Standard event arguments.
        /// </param>
        protected virtual void OnFullsizeChanged(EventArgs args)
        {
            this.FullsizeChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Raises the FillingChanged event.
        /// </summary>
        /// <param name="args">
        /// Standard event arguments.
        /// </param>
        protected virtual void OnFillingChanged(EventArgs args)
        {
            this.FillingChanged?.Invoke(this, args);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Standard method to return the object as string.
        /// </summary>
        /// <returns>
        /// A more detailed textual description of this class instance
        /// or just the name of this class if called outside the VisualStudio.
        /// </returns>
        public override String ToString()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                // LicenseManager.UsageMode can report Runtime inside the designer, so the process
                // name is also checked; in a host process named "devenv" this returns the short
                // label even at run time.
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || process.ProcessName.ToUpper().Equals("DEVENV"))
                {
                    return "Caret Settings";
                }
                else
                {
                    // Outside design time this returns object.ToString, which gives the full type
                    // name.
                    return base.ToString();
                }
            }
        }

        #endregion
    }
}
