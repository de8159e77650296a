namespace HexTextBoxTest
{

    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private cybero.Controls.HexTextBox hexTextBox;
        private System.Windows.Forms.TextBox refTextBox;
        private System.Windows.Forms.CheckBox chkInsertMode;
        private System.Windows.Forms.ComboBox cmbBorderStyle;
        private System.Windows.Forms.ColorDialog dlgColor;
        private cybero.Controls.ColorButton btnCaretColor;
        private System.Windows.Forms.Button btnTextFont;
        private System.Windows.Forms.FontDialog dlgFont;
        private System.Windows.Forms.CheckBox chkFullsize;
        private cybero.Controls.ColorButton btnBackColor;
        private cybero.Controls.ColorButton btnForeColor;
        private System.Windows.Forms.CheckBox chkOutlined;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.CheckBox chkReadOnly;
        private System.Windows.Forms.CheckBox chkAutoFocus;
        private System.Windows.Forms.CheckBox chkUpperCase;
        private System.Windows.Forms.Button btnTakeover;
        private System.Windows.Forms.ComboBox cmbSpeparator;
        private System.Windows.Forms.CheckBox chkHideSelection;
        private System.Windows.Forms.Label lblEvents;
        private System.Windows.Forms.NumericUpDown numSelStart;
        private System.Windows.Forms.NumericUpDown numSelEnd;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.CheckBox chkContextMenuOptionsEnabled;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnClearUndo;
        private System.Windows.Forms.CheckBox chkContextMenuEnabled;
        private System.Windows.Forms.CheckBox chkSupportShortcuts;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnSelLength;
        private System.Windows.Forms.Button btnSelStart;
        private System.Windows.Forms.Button btnSelection;
        private System.Windows.Forms.CheckBox chkCueBanner;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chkInsertMode = new System.Windows.Forms.CheckBox();
            this.cmbBorderStyle = new System.Windows.Forms.ComboBox();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.btnTextFont = new System.Windows.Forms.Button();
            this.dlgFont = new System.Windows.Forms.FontDialog();
            this.chkFullsize = new System.Windows.Forms.CheckBox();
            this.chkOutlined = new System.Windows.Forms.CheckBox();
            this.refTextBox = new System.Windows.Forms.TextBox();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.chkReadOnly = new System.Windows.Forms.CheckBox();
            this.chkHideSelection = new System.Windows.Forms.CheckBox();
            this.cmbSpeparator = new System.Windows.Forms.ComboBox();
            this.chkUpperCase = new System.Windows.Forms.CheckBox();
            this.chkAutoFocus = new System.Windows.Forms.CheckBox();
            this.btnTakeover = new System.Windows.Forms.Button();
            this.lblEvents = new System.Windows.Forms.Label();
            this.numSelStart = new System.Windows.Forms.NumericUpDown();
            this.numSelEnd = new System.Windows.Forms.NumericUpDown();
            this.btnSelect = new System.Windows.Forms.Button();
            this.chkContextMenuOptionsEnabled = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClearUndo = new System.Windows.Forms.Button();
            this.chkContextMenuEnabled = new System.Windows.Forms.CheckBox();
            this.chkSupportShortcuts = new System.Windows.Forms.CheckBox();
            this.btnSelLength = new System.Windows.Forms.Button();
            this.btnSelStart = new System.Windows.Forms.Button();
            this.btnSelection = new System.Windows.Forms.Button();
            this.chkCueBanner = new System.Windows.Forms.CheckBox();
            this.hexTextBox = new cybero.Controls.HexTextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnForeColor = new cybero.Controls.ColorButton();
            this.btnBackColor = new cybero.Controls.ColorButton();
            this.btnCaretColor = new cybero.Controls.ColorButton();
            ((System.ComponentModel.ISupportInitialize)(this.numSelStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSelEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // chkInsertMode
            // 
            this.chkInsertMode.AutoSize = true;
            this.chkInsertMode.Location = new System.Drawing.Point(225, 99);
            this.chkInsertMode.Name = "chkInsertMode";
            this.chkInsertMode.Size = new System.Drawing.Size(82, 17);
            this.chkInsertMode.TabIndex = 16;
            this.chkInsertMode.Text = "Insert Mode";
            this.toolTip.SetToolTip(this.chkInsertMode, "Enable/disable the HexTextBox\'s insert mode (use INS key).");
            this.chkInsertMode.UseVisualStyleBackColor = true;
            this.chkInsertMode.CheckedChanged += new System.EventHandler(this.chkInsertMode_CheckedChanged);
            // 
            // cmbBorderStyle
            // 
            this.cmbBorderStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBorderStyle.FormattingEnabled = true;
            this.cmbBorderStyle.Location = new System.Drawing.Point(118, 97);
            this.cmbBorderStyle.Name = "cmbBorderStyle";
            this.cmbBorderStyle.Size = new System.Drawing.Size(100, 21);
            this.cmbBorderStyle.TabIndex = 9;
            this.toolTip.SetToolTip(this.cmbBorderStyle, "Change the HexTextBox\'s border style.");
            this.cmbBorderStyle.SelectedIndexChanged += new System.EventHandler(this.cmbBorderStyle_SelectedIndexChanged);
            // 
            // btnTextFont
            // 
            this.btnTextFont.Location = new System.Drawing.Point(12, 95);
            this.btnTextFont.Name = "btnTextFont";
            this.btnTextFont.Size = new System.Drawing.Size(100, 23);
            this.btnTextFont.TabIndex = 1;
            this.btnTextFont.Text = "Font";
            this.toolTip.SetToolTip(this.btnTextFont, "Change the HexTextBox\'s font.");
            this.btnTextFont.UseVisualStyleBackColor = true;
            this.btnTextFont.Click += new System.EventHandler(this.btnTextFont_Click);
            // 
            // chkFullsize
            // 
            this.chkFullsize.AutoSize = true;
            this.chkFullsize.Location = new System.Drawing.Point(225, 122);
            this.chkFullsize.Name = "chkFullsize";
            this.chkFullsize.Size = new System.Drawing.Size(88, 17);
            this.chkFullsize.TabIndex = 17;
            this.chkFullsize.Text = "Fullsize Caret";
            this.toolTip.SetToolTip(this.chkFullsize, "Set the HexTextBox\'s caret to full size.");
            this.chkFullsize.UseVisualStyleBackColor = true;
            this.chkFullsize.CheckedChanged += new System.EventHandler(this.chkFullsize_CheckedChanged);
            // 
            // chkOutlined
            // 
            this.chkOutlined.AutoSize = true;
            this.chkOutlined.Location = new System.Drawing.Point(225, 145);
            this.chkOutlined.Name = "chkOutlined";
            this.chkOutlined.Size = new System.Drawing.Size(87, 17);
            this.chkOutlined.TabIndex = 18;
            this.chkOutlined.Text = "Outline Caret";
            this.toolTip.SetToolTip(this.chkOutlined, "Set the HexTextBox\'s caret to outline.");
            this.chkOutlined.UseVisualStyleBackColor = true;
            this.chkOutlined.CheckedChanged += new System.EventHandler(this.chkOutlined_CheckedChanged);
            // 
            // refTextBox
            // 
            this.refTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.refTextBox.Location = new System.Drawing.Point(12, 12);
            this.refTextBox.Name = "refTextBox";
            this.refTextBox.Size = new System.Drawing.Size(340, 20);
            this.refTextBox.TabIndex = 27;
            this.toolTip.SetToolTip(this.refTextBox, "This is a reference text box.");
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new System.Drawing.Point(225, 168);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(65, 17);
            this.chkEnabled.TabIndex = 19;
            this.chkEnabled.Text = "Enabled";
            this.toolTip.SetToolTip(this.chkEnabled, "Enable/disable the HexTextBox.");
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.AutoSize = true;
            this.chkReadOnly.Location = new System.Drawing.Point(225, 191);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new System.Drawing.Size(76, 17);
            this.chkReadOnly.TabIndex = 20;
            this.chkReadOnly.Text = "Read Only";
            this.toolTip.SetToolTip(this.chkReadOnly, "Enable/disable the HexTextBox\'s read-only mode.");
            this.chkReadOnly.UseVisualStyleBackColor = true;
            this.chkReadOnly.CheckedChanged += new System.EventHandler(this.chkReadOnly_CheckedChanged);
            // 
            // chkHideSelection
            // 
            this.chkHideSelection.AutoSize = true;
            this.chkHideSelection.Location = new System.Drawing.Point(225, 237);
            this.chkHideSelection.Name = "chkHideSelection";
            this.chkHideSelection.Size = new System.Drawing.Size(95, 17);
            this.chkHideSelection.TabIndex = 22;
            this.chkHideSelection.Text = "Hide Selection";
            this.toolTip.SetToolTip(this.chkHideSelection, "Show/hide the HexTextBox\'s selection if the focus is lost.");
            this.chkHideSelection.UseVisualStyleBackColor = true;
            this.chkHideSelection.CheckedChanged += new System.EventHandler(this.chkHideSelection_CheckedChanged);
            // 
            // cmbSpeparator
            // 
            this.cmbSpeparator.FormattingEnabled = true;
            this.cmbSpeparator.Items.AddRange(new object[] {
            "Space",
            "_",
            "-",
            "@",
            "#"});
            this.cmbSpeparator.Location = new System.Drawing.Point(118, 126);
            this.cmbSpeparator.Name = "cmbSpeparator";
            this.cmbSpeparator.Size = new System.Drawing.Size(100, 21);
            this.cmbSpeparator.TabIndex = 10;
            this.toolTip.SetToolTip(this.cmbSpeparator, "Select the HexTextBox\'s separator.");
            this.cmbSpeparator.Leave += new System.EventHandler(this.cmbSpeparator_Leave);
            this.cmbSpeparator.SelectedValueChanged += new System.EventHandler(this.cmbSpeparator_SelectedValueChanged);
            // 
            // chkUpperCase
            // 
            this.chkUpperCase.AutoSize = true;
            this.chkUpperCase.Location = new System.Drawing.Point(225, 214);
            this.chkUpperCase.Name = "chkUpperCase";
            this.chkUpperCase.Size = new System.Drawing.Size(82, 17);
            this.chkUpperCase.TabIndex = 21;
            this.chkUpperCase.Text = "Upper Case";
            this.toolTip.SetToolTip(this.chkUpperCase, "Enable/disable the HexTextBox\'s uppercase mode (use CTRL+U shortcut).");
            this.chkUpperCase.UseVisualStyleBackColor = true;
            this.chkUpperCase.CheckedChanged += new System.EventHandler(this.chkUpperCase_CheckedChanged);
            // 
            // chkAutoFocus
            // 
            this.chkAutoFocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAutoFocus.AutoSize = true;
            this.chkAutoFocus.Checked = true;
            this.chkAutoFocus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoFocus.Location = new System.Drawing.Point(12, 353);
            this.chkAutoFocus.Name = "chkAutoFocus";
            this.chkAutoFocus.Size = new System.Drawing.Size(146, 17);
            this.chkAutoFocus.TabIndex = 0;
            this.chkAutoFocus.TabStop = false;
            this.chkAutoFocus.Text = "Auto-Focus HEX Textbox";
            this.toolTip.SetToolTip(this.chkAutoFocus, "Focus the HexTextBox automatically after selecting an option (not for all options" +
        ").");
            this.chkAutoFocus.UseVisualStyleBackColor = true;
            // 
            // btnTakeover
            // 
            this.btnTakeover.Location = new System.Drawing.Point(12, 211);
            this.btnTakeover.Name = "btnTakeover";
            this.btnTakeover.Size = new System.Drawing.Size(100, 23);
            this.btnTakeover.TabIndex = 5;
            this.btnTakeover.Text = "Takeover";
            this.toolTip.SetToolTip(this.btnTakeover, "Take over text from the reference text box.");
            this.btnTakeover.UseVisualStyleBackColor = true;
            this.btnTakeover.Click += new System.EventHandler(this.btnTakeover_Click);
            // 
            // lblEvents
            // 
            this.lblEvents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEvents.Location = new System.Drawing.Point(164, 354);
            this.lblEvents.Name = "lblEvents";
            this.lblEvents.Size = new System.Drawing.Size(188, 13);
            this.lblEvents.TabIndex = 0;
            this.lblEvents.Text = "???";
            // 
            // numSelStart
            // 
            this.numSelStart.Location = new System.Drawing.Point(118, 156);
            this.numSelStart.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numSelStart.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numSelStart.Name = "numSelStart";
            this.numSelStart.Size = new System.Drawing.Size(47, 20);
            this.numSelStart.TabIndex = 11;
            this.toolTip.SetToolTip(this.numSelStart, "Set the HexTextBox\'s selection start value.");
            // 
            // numSelEnd
            // 
            this.numSelEnd.Location = new System.Drawing.Point(171, 156);
            this.numSelEnd.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numSelEnd.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numSelEnd.Name = "numSelEnd";
            this.numSelEnd.Size = new System.Drawing.Size(47, 20);
            this.numSelEnd.TabIndex = 12;
            this.toolTip.SetToolTip(this.numSelEnd, "Set the HexTextBox\'s selection end value.");
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(118, 182);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(100, 23);
            this.btnSelect.TabIndex = 13;
            this.btnSelect.Text = "Select";
            this.toolTip.SetToolTip(this.btnSelect, "Select the HexTextBox\'s content using selection start and end.");
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // chkContextMenuOptionsEnabled
            // 
            this.chkContextMenuOptionsEnabled.AutoSize = true;
            this.chkContextMenuOptionsEnabled.Location = new System.Drawing.Point(225, 260);
            this.chkContextMenuOptionsEnabled.Name = "chkContextMenuOptionsEnabled";
            this.chkContextMenuOptionsEnabled.Size = new System.Drawing.Size(131, 17);
            this.chkContextMenuOptionsEnabled.TabIndex = 23;
            this.chkContextMenuOptionsEnabled.Text = "Context Menu Options";
            this.toolTip.SetToolTip(this.chkContextMenuOptionsEnabled, "Enable/disable the HexTextBox\'s additional options on the context menu.");
            this.chkContextMenuOptionsEnabled.UseVisualStyleBackColor = true;
            this.chkContextMenuOptionsEnabled.CheckedChanged += new System.EventHandler(this.chkContextMenuOptionsEnabled_CheckedChanged);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(12, 269);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(100, 23);
            this.btnClear.TabIndex = 7;
            this.btnClear.Text = "Clear";
            this.toolTip.SetToolTip(this.btnClear, "Clear the HexTextBox\'s content.");
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnClearUndo
            // 
            this.btnClearUndo.Location = new System.Drawing.Point(12, 298);
            this.btnClearUndo.Name = "btnClearUndo";
            this.btnClearUndo.Size = new System.Drawing.Size(100, 23);
            this.btnClearUndo.TabIndex = 8;
            this.btnClearUndo.Text = "Clear Undo";
            this.toolTip.SetToolTip(this.btnClearUndo, "Clear the HexTextBox\'s undo stack.");
            this.btnClearUndo.UseVisualStyleBackColor = true;
            this.btnClearUndo.Click += new System.EventHandler(this.btnClearUndo_Click);
            // 
            // chkContextMenuEnabled
            // 
            this.chkContextMenuEnabled.AutoSize = true;
            this.chkContextMenuEnabled.Location = new System.Drawing.Point(225, 283);
            this.chkContextMenuEnabled.Name = "chkContextMenuEnabled";
            this.chkContextMenuEnabled.Size = new System.Drawing.Size(92, 17);
            this.chkContextMenuEnabled.TabIndex = 24;
            this.chkContextMenuEnabled.Text = "Context Menu";
            this.toolTip.SetToolTip(this.chkContextMenuEnabled, "Enable/disable the HexTextBox\'s context menu at all.");
            this.chkContextMenuEnabled.UseVisualStyleBackColor = true;
            this.chkContextMenuEnabled.CheckedChanged += new System.EventHandler(this.chkContextMenuEnabled_CheckedChanged);
            // 
            // chkSupportShortcuts
            // 
            this.chkSupportShortcuts.AutoSize = true;
            this.chkSupportShortcuts.Location = new System.Drawing.Point(225, 306);
            this.chkSupportShortcuts.Name = "chkSupportShortcuts";
            this.chkSupportShortcuts.Size = new System.Drawing.Size(111, 17);
            this.chkSupportShortcuts.TabIndex = 25;
            this.chkSupportShortcuts.Text = "Support Shortcuts";
            this.toolTip.SetToolTip(this.chkSupportShortcuts, "Enable/disable the HexTextBox\'s supported shortcuts.");
            this.chkSupportShortcuts.UseVisualStyleBackColor = true;
            this.chkSupportShortcuts.CheckedChanged += new System.EventHandler(this.chkSupportShortcuts_CheckedChanged);
            // 
            // btnSelLength
            // 
            this.btnSelLength.Location = new System.Drawing.Point(172, 211);
            this.btnSelLength.Name = "btnSelLength";
            this.btnSelLength.Size = new System.Drawing.Size(47, 23);
            this.btnSelLength.TabIndex = 15;
            this.btnSelLength.Text = "Length";
            this.toolTip.SetToolTip(this.btnSelLength, "Get the HexTextBox\'s current selection length value.");
            this.btnSelLength.UseVisualStyleBackColor = true;
            this.btnSelLength.Click += new System.EventHandler(this.btnSelLength_Click);
            // 
            // btnSelStart
            // 
            this.btnSelStart.Location = new System.Drawing.Point(118, 211);
            this.btnSelStart.Name = "btnSelStart";
            this.btnSelStart.Size = new System.Drawing.Size(47, 23);
            this.btnSelStart.TabIndex = 14;
            this.btnSelStart.Text = "Start";
            this.toolTip.SetToolTip(this.btnSelStart, "Get the HexTextBox\'s current selection start value.");
            this.btnSelStart.UseVisualStyleBackColor = true;
            this.btnSelStart.Click += new System.EventHandler(this.btnSelStart_Click);
            // 
            // btnSelection
            // 
            this.btnSelection.Location = new System.Drawing.Point(12, 240);
            this.btnSelection.Name = "btnSelection";
            this.btnSelection.Size = new System.Drawing.Size(100, 23);
            this.btnSelection.TabIndex = 6;
            this.btnSelection.Text = "Selection";
            this.toolTip.SetToolTip(this.btnSelection, "Copy the HexTextBox\'s current selection to the reference text box.");
            this.btnSelection.UseVisualStyleBackColor = true;
            this.btnSelection.Click += new System.EventHandler(this.btnSelection_Click);
            // 
            // chkCueBanner
            // 
            this.chkCueBanner.AutoSize = true;
            this.chkCueBanner.Location = new System.Drawing.Point(225, 329);
            this.chkCueBanner.Name = "chkCueBanner";
            this.chkCueBanner.Size = new System.Drawing.Size(82, 17);
            this.chkCueBanner.TabIndex = 26;
            this.chkCueBanner.Text = "Cue Banner";
            this.toolTip.SetToolTip(this.chkCueBanner, "Enable/disable the HexTextBox\'s cue banner.");
            this.chkCueBanner.UseVisualStyleBackColor = true;
            this.chkCueBanner.CheckedChanged += new System.EventHandler(this.chkCueBanner_CheckedChanged);
            // 
            // hexTextBox
            // 
            this.hexTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hexTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.hexTextBox.Caret.Filling = System.Drawing.Color.Black;
            this.hexTextBox.CueBanner = "Input data...";
            this.hexTextBox.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hexTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.hexTextBox.Location = new System.Drawing.Point(12, 38);
            this.hexTextBox.Name = "hexTextBox";
            this.hexTextBox.Size = new System.Drawing.Size(340, 20);
            this.hexTextBox.TabIndex = 0;
            this.toolTip.SetToolTip(this.hexTextBox, "This is the HexTextBox.");
            this.hexTextBox.ClearedUndo += new System.EventHandler<System.EventArgs>(this.hexTextBox_ClearedUndo);
            this.hexTextBox.Copied += new System.EventHandler<System.EventArgs>(this.hexTextBox_Copied);
            this.hexTextBox.BorderStyleChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_BorderStyleChanged);
            this.hexTextBox.EnabledChanged += new System.EventHandler(this.hexTextBox_EnabledChanged);
            this.hexTextBox.ContextMenuOptionsEnabledChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_ContextMenuOptionsEnabledChanged);
            this.hexTextBox.Deleted += new System.EventHandler<System.EventArgs>(this.hexTextBox_Deleted);
            this.hexTextBox.HideSelectionChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_HideSelectionChanged);
            this.hexTextBox.CueBannerChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_CueBannerChanged);
            this.hexTextBox.ReadOnlyChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_ReadOnlyChanged);
            this.hexTextBox.Cleared += new System.EventHandler<System.EventArgs>(this.hexTextBox_Cleared);
            this.hexTextBox.Pasted += new System.EventHandler<System.EventArgs>(this.hexTextBox_Pasted);
            this.hexTextBox.InsertModeChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_InsertModeChanged);
            this.hexTextBox.UpperCaseChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_UpperCaseChanged);
            this.hexTextBox.SupportShortcutsChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_SupportShortcutsChanged);
            this.hexTextBox.Cutted += new System.EventHandler<System.EventArgs>(this.hexTextBox_Cutted);
            this.hexTextBox.Redone += new System.EventHandler<System.EventArgs>(this.hexTextBox_Redone);
            this.hexTextBox.SeparatorChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_SeparatorChanged);
            this.hexTextBox.ContextMenuEnabledChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_ContextMenuEnabledChanged);
            this.hexTextBox.Undone += new System.EventHandler<System.EventArgs>(this.hexTextBox_Undone);
            this.hexTextBox.TextChanged += new System.EventHandler(this.hexTextBox_TextChanged);
            this.hexTextBox.DataChanged += new System.EventHandler<System.EventArgs>(this.hexTextBox_DataChanged);
            // 
            // btnForeColor
            // 
            this.btnForeColor.Border = true;
            this.btnForeColor.Color = System.Drawing.Color.White;
            this.btnForeColor.Location = new System.Drawing.Point(12, 182);
            this.btnForeColor.Name = "btnForeColor";
            this.btnForeColor.Padding = new System.Windows.Forms.Padding(5);
            this.btnForeColor.Size = new System.Drawing.Size(100, 23);
            this.btnForeColor.TabIndex = 4;
            this.btnForeColor.Text = "Foreground";
            this.toolTip.SetToolTip(this.btnForeColor, "Change the HexTextBox\'s foreground color.");
            this.btnForeColor.UseVisualStyleBackColor = true;
            this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
            // 
            // btnBackColor
            // 
            this.btnBackColor.Border = true;
            this.btnBackColor.Color = System.Drawing.Color.White;
            this.btnBackColor.Location = new System.Drawing.Point(12, 153);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Padding = new System.Windows.Forms.Padding(5);
            this.btnBackColor.Size = new System.Drawing.Size(100, 23);
            this.btnBackColor.TabIndex = 3;
            this.btnBackColor.Text = "Background";
            this.toolTip.SetToolTip(this.btnBackColor, "Change the HexTextBox\'s background color.");
            this.btnBackColor.UseVisualStyleBackColor = true;
            this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
            // 
            // btnCaretColor
            // 
            this.btnCaretColor.Border = true;
            this.btnCaretColor.Color = System.Drawing.Color.White;
            this.btnCaretColor.Location = new System.Drawing.Point(12, 124);
            this.btnCaretColor.Name = "btnCaretColor";
            this.btnCaretColor.Padding = new System.Windows.Forms.Padding(5);
            this.btnCaretColor.Size = new System.Drawing.Size(100, 23);
            this.btnCaretColor.TabIndex = 2;
            this.btnCaretColor.Text = "Caret";
            this.toolTip.SetToolTip(this.btnCaretColor, "Change the HexTextBox\'s caret color.");
            this.btnCaretColor.UseVisualStyleBackColor = true;
            this.btnCaretColor.Click += new System.EventHandler(this.btnCaretColor_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(364, 382);
            this.Controls.Add(this.chkCueBanner);
            this.Controls.Add(this.btnSelLength);
            this.Controls.Add(this.btnSelStart);
            this.Controls.Add(this.chkSupportShortcuts);
            this.Controls.Add(this.chkContextMenuEnabled);
            this.Controls.Add(this.btnClearUndo);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.chkContextMenuOptionsEnabled);
            this.Controls.Add(this.btnSelection);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.numSelEnd);
            this.Controls.Add(this.numSelStart);
            this.Controls.Add(this.chkOutlined);
            this.Controls.Add(this.chkFullsize);
            this.Controls.Add(this.chkHideSelection);
            this.Controls.Add(this.lblEvents);
            this.Controls.Add(this.cmbSpeparator);
            this.Controls.Add(this.chkAutoFocus);
            this.Controls.Add(this.chkUpperCase);
            this.Controls.Add(this.chkInsertMode);
            this.Controls.Add(this.chkReadOnly);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.refTextBox);
            this.Controls.Add(this.btnForeColor);
            this.Controls.Add(this.btnBackColor);
            this.Controls.Add(this.btnTakeover);
            this.Controls.Add(this.btnTextFont);
            this.Controls.Add(this.btnCaretColor);
            this.Controls.Add(this.cmbBorderStyle);
            this.Controls.Add(this.hexTextBox);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 420);
            this.Name = "MainForm";
            this.Text = "Hex Text Box - Tester";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.numSelStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSelEnd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
