/*
 * Edits one setpoint of the device in a tab. LoadChannel reads the setpoint from Statix.device if
 * needed and rebuilds the control-function list for that setpoint number. It turns the stored
 * integer on/off values into decimals using the source channel's decimal places, and fills the
 * controls with isLoading set so the change handlers do nothing. After that, each control change
 * runs Gen_ValueChanged, which copies the whole form into the Statix.deviceAlt copy (created on
 * the first edit by GetAltSPData) and scales the values back to integers. The selected mode
 * decides which function combo and which HTML help sections are visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;
using WorkBench.UI.Configurator;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Setpoints tab: one setpoint's name, mode (off, alarm or control), function and on/off
    /// values, shown in the units of its source channel. Edits go straight into the setpoint's
    /// copy in Statix.deviceAlt, which Apply writes.
    /// </summary>
    public class SetpointsUC : BaseChannelClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSource_Title;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.ComboBox cmbMode;
        private System.Windows.Forms.Label lblFunction;
        /// <summary>
        /// The alarm and control function combos sit at the same location; SetupPanels shows at
        /// most one of them.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbAlarmFunction;
        private System.Windows.Forms.ComboBox cmbControlFunction;
        private System.Windows.Forms.Label lblOnValue;
        private System.Windows.Forms.NumericUpDown numOnValue;
        private System.Windows.Forms.Label lblOffValue;
        private System.Windows.Forms.NumericUpDown numOffValue;

        /// <summary>
        /// Section ids: the labels carry the first four in Tag for Section_Click, and CustomiseHTML
        /// toggles the alarm and control ones; On Value and Off Value share id_onOff.
        /// </summary>
        private const string id_name = "sp-name";
        private const string id_mode = "sp-mode";
        private const string id_function = "sp-function";
        private const string id_onOff = "sp-on-off";
        private const string id_alarm = "sp-alarm";
        private const string id_control = "sp-control";

        /// <summary>
        /// Map combo entries to enum values; SelectedItemIsNull is checked before each read of
        /// selectedItem.
        /// </summary>
        private ComboBoxMapper<SPmode> mapMode;
        private ComboBoxMapper<SPalarmFunction> mapAlarmFunction;
        private ComboBoxMapper<SPcontrolFunction> mapControlFunction;

        private System.ComponentModel.IContainer components = null;

        public SetpointsUC()
        {
            InitializeComponent();

            mapMode = new ComboBoxMapper<SPmode>(cmbMode);
            mapMode.AddItem("Off", SPmode.OFF);
            mapMode.AddItem("Alarm", SPmode.ALARM);
            mapMode.AddItem("Control", SPmode.CONTROL);
            mapMode.AddItemsToCombobox();

            mapAlarmFunction = new ComboBoxMapper<SPalarmFunction>(cmbAlarmFunction);
            mapAlarmFunction.AddItem("Above", SPalarmFunction.ABOVE);
            mapAlarmFunction.AddItem("Above with Hysteresis", SPalarmFunction.ABOVE_HYST);
            mapAlarmFunction.AddItem("Below", SPalarmFunction.BELOW);
            mapAlarmFunction.AddItem("Below with Hysteresis", SPalarmFunction.BELOW_HYST);
            mapAlarmFunction.AddItem("Between (inclusive)", SPalarmFunction.BETWEEN);
            mapAlarmFunction.AddItem("Outside", SPalarmFunction.OUTSIDE);
            mapAlarmFunction.AddItemsToCombobox();

            // Left empty here: LoadChannel fills it for each setpoint number.
            mapControlFunction = new ComboBoxMapper<SPcontrolFunction>(cmbControlFunction);
        }

        #region Methods

        /// <summary>
        /// Reads the setpoint from the device if it has not been read, then shows the pending
        /// (Statix.deviceAlt) copy when there is one, else the device's values.
        /// </summary>
        public bool LoadChannel(string channel)
        {
            int index = Statix.device.GetSPdataIndexUsingSPnum(channel);
            // Returns false for an unknown setpoint or a failed first read before isLoading or
            // selChannel change, so the form keeps its previous channel.
            if (index == -1) return false;
            SPDataClass spData = Statix.device.listSPdata[index];
            if (!spData.hasBeenRead && !spData.ReadSetpoint_Zen16()) return false;

            // isLoading makes Gen_ValueChanged and the HTML update in cmbMode_SelectedIndexChanged
            // return early while the controls are filled, so loading does not create a
            // Statix.deviceAlt copy.
            isLoading = true;
            selChannel = channel;
            spData = DataClassHelper.GetMostRecentSPdata(channel, Statix.device, Statix.deviceAlt);

            // Pump alternation and heat/cool pair a setpoint with the next one, so only
            // setpoints 1 and 3 offer them.
            mapControlFunction.ClearItems();
            mapControlFunction.AddItem("On/Off - Energised Above", SPcontrolFunction.ON_OFF_ABOVE);
            mapControlFunction.AddItem("On/Off - Energised Below", SPcontrolFunction.ON_OFF_BELOW);
            if (spData.channelAsInt == 1 || spData.channelAsInt == 3)
            {
                mapControlFunction.AddItem("Pump Alt Fill", SPcontrolFunction.PUMP_ALT_FILL);
                mapControlFunction.AddItem("Pump Alt Drain", SPcontrolFunction.PUMP_ALT_DRAIN);
                mapControlFunction.AddItem("Pump Alt Backup Fill", SPcontrolFunction.PUMP_ALT_BACKUP_FILL);
                mapControlFunction.AddItem("Pump Alt Backup Drain", SPcontrolFunction.PUMP_ALT_BACKUP_DRAIN);
                mapControlFunction.AddItem("Heat/Cool", SPcontrolFunction.HEAT_COOL);
            }
            mapControlFunction.AddItemsToCombobox();

            // The values are held in counts of the source channel's resolution.
            string chan = "";
            // If chanType is still NULL after GetChannelFromDataSourceReg, the source label shows
            // None.
            WorkBench.Helpers.CHANNEL_TYPE chanType = WorkBench.Helpers.CHANNEL_TYPE.NULL;
            WorkBench.Helpers.ConfigHelper.GetChannelFromDataSourceReg(spData.dataSource, ref chan, ref chanType);
            // dp, the source channel's decimal places, sets both the display precision and the
            // scale factor below.
            int dp = Statix.device.GetDPFromChannel(new ChannelProperties(chanType, chan));
            lblSource.Text = chanType == WorkBench.Helpers.CHANNEL_TYPE.NULL ? "None" : WorkBench.Helpers.ConfigHelper.GetChannelTypeText(chanType) + " " + chan;

            lblTitle.Text = "Setpoint " + channel;
            spData.name.SetupTextBoxValueAndMaxLength(txtName);
            mapMode.Select_NullIfNotFound(spData.spMode);
            mapAlarmFunction.Select_NullIfNotFound(spData.spAlarmFunc);
            mapControlFunction.Select_NullIfNotFound(spData.spControlFunc);

            // Scale by 10^dp: with dp = 2 a stored onValue of 1234 shows as 12.34, and
            // Gen_ValueChanged multiplies by 100 to store 1234 again.
            decimal exp = (decimal)Math.Pow(10, dp);
            Define.Utilities.Helper.SetupNumControlForDP(numOnValue, dp, int.MinValue, int.MaxValue);
            Define.Utilities.Helper.SetupNumControlForDP(numOffValue, dp, int.MinValue, int.MaxValue);
            numOnValue.Value = spData.onValue / exp;
            numOffValue.Value = spData.offValue / exp;

            // Called explicitly because cmbMode raises no SelectedIndexChanged when the loaded
            // mode equals the one already selected, which would leave the previous channel's
            // panels.
            SetupPanels();

            // The freshly loaded form counts as unedited.
            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        /// <summary>
        /// The setpoint's copy in Statix.deviceAlt, added from the device on the first edit.
        /// </summary>
        private SPDataClass GetAltSPData()
        {
            // Relies on selChannel from the last LoadChannel.
            int index = Statix.deviceAlt.GetSPdataIndexUsingSPnum(selChannel);
            if (index == -1)
            {
                // The device's entry is cloned into Statix.deviceAlt and appended, so its index is
                // the last one.
                SPDataClass spData = Statix.device.listSPdata[Statix.device.GetSPdataIndexUsingSPnum(selChannel)];
                Statix.deviceAlt.listSPdata.Add(new SPDataClass(spData, Statix.deviceAlt));
                index = Statix.deviceAlt.listSPdata.Count - 1;
            }
            return Statix.deviceAlt.listSPdata[index];
        }

        /// <summary>
        /// Shows the function list of the selected mode; an Off setpoint has no function or values.
        /// </summary>
        private void SetupPanels()
        {
            // A null mode hides both function combos but leaves the values enabled, because only
            // Off disables them.
            cmbAlarmFunction.Visible = IsSelectedMode(SPmode.ALARM);
            cmbControlFunction.Visible = IsSelectedMode(SPmode.CONTROL);
            lblFunction.Visible = numOnValue.Enabled = numOffValue.Enabled = !IsSelectedMode(SPmode.OFF);
        }

        private bool IsSelectedMode(SPmode mode)
        {
            return !mapMode.SelectedItemIsNull && mapMode.selectedItem == mode;
        }

        /// <summary>
        /// Shows the alarm or control help section matching the selected mode, hides the other, and
        /// clears the selected section.
        /// </summary>
        public void CustomiseHTML()
        {
            ToggleDivVis(id_alarm, IsSelectedMode(SPmode.ALARM));
            ToggleDivVis(id_control, IsSelectedMode(SPmode.CONTROL));

            selDiv = "";
        }

        #endregion Methods

        #region UI Events

        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Panels follow the mode even while loading; only the HTML update and the write to
            // Statix.deviceAlt are skipped then.
            SetupPanels();
            if (isLoading) return;

            CustomiseHTML();
            Gen_ValueChanged(sender, e);
        }

        private void Gen_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            // Each call rewrites all fields from the form, not just the control that changed; a
            // null combo selection leaves the stored value as it was, and the hidden function
            // combo's selection is written too.
            SPDataClass spData = GetAltSPData();
            spData.name.value = txtName.Text;
            if (!mapMode.SelectedItemIsNull) spData.spMode = mapMode.selectedItem;
            if (!mapAlarmFunction.SelectedItemIsNull) spData.spAlarmFunc = mapAlarmFunction.selectedItem;
            if (!mapControlFunction.SelectedItemIsNull) spData.spControlFunc = mapControlFunction.selectedItem;

            // Both values use numOnValue's decimal places, since LoadChannel sets both controls up
            // with the same dp; the int cast drops extra digits, so 12.345 with 2 places stores
            // 1234.
            decimal exp = (decimal)Math.Pow(10, numOnValue.DecimalPlaces);
            spData.onValue = (int)(numOnValue.Value * exp);
            spData.offValue = (int)(numOffValue.Value * exp);

            ValueChanged();
        }

        private void Section_Click(object sender, EventArgs e)
        {
            // Tag holds the section id set in InitializeComponent.
            ScrollToDivAndSelect((string)((Control)sender).Tag);
        }

        #endregion UI Events

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the form; text, function combo and numeric changes go to Gen_ValueChanged, mode
        /// changes to cmbMode_SelectedIndexChanged, and the Name, Mode, Function, On Value and Off
        /// Value labels to Section_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSource_Title = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.lblFunction = new System.Windows.Forms.Label();
            this.cmbAlarmFunction = new System.Windows.Forms.ComboBox();
            this.cmbControlFunction = new System.Windows.Forms.ComboBox();
            this.lblOnValue = new System.Windows.Forms.Label();
            this.numOnValue = new System.Windows.Forms.NumericUpDown();
            this.lblOffValue = new System.Windows.Forms.Label();
            this.numOffValue = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numOnValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(34, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(90, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Setpoint";
            // 
            // lblSource_Title
            // 
            this.lblSource_Title.AutoSize = true;
            this.lblSource_Title.Location = new System.Drawing.Point(34, 63);
            this.lblSource_Title.Name = "lblSource_Title";
            this.lblSource_Title.Size = new System.Drawing.Size(41, 13);
            this.lblSource_Title.TabIndex = 1;
            this.lblSource_Title.Text = "Source";
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(190, 63);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(0, 13);
            this.lblSource.TabIndex = 2;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(34, 93);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 3;
            this.lblName.Tag = id_name;
            this.lblName.Text = "Name";
            this.lblName.Click += new System.EventHandler(this.Section_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(190, 90);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 20);
            this.txtName.TabIndex = 4;
            this.txtName.TextChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Location = new System.Drawing.Point(34, 123);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(34, 13);
            this.lblMode.TabIndex = 5;
            this.lblMode.Tag = id_mode;
            this.lblMode.Text = "Mode";
            this.lblMode.Click += new System.EventHandler(this.Section_Click);
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Location = new System.Drawing.Point(190, 120);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(192, 21);
            this.cmbMode.TabIndex = 6;
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // lblFunction
            // 
            this.lblFunction.AutoSize = true;
            this.lblFunction.Location = new System.Drawing.Point(34, 153);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(48, 13);
            this.lblFunction.TabIndex = 7;
            this.lblFunction.Tag = id_function;
            this.lblFunction.Text = "Function";
            this.lblFunction.Click += new System.EventHandler(this.Section_Click);
            // 
            // cmbAlarmFunction
            // 
            this.cmbAlarmFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAlarmFunction.FormattingEnabled = true;
            this.cmbAlarmFunction.Location = new System.Drawing.Point(190, 150);
            this.cmbAlarmFunction.Name = "cmbAlarmFunction";
            this.cmbAlarmFunction.Size = new System.Drawing.Size(192, 21);
            this.cmbAlarmFunction.TabIndex = 8;
            this.cmbAlarmFunction.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // cmbControlFunction
            // 
            this.cmbControlFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbControlFunction.FormattingEnabled = true;
            this.cmbControlFunction.Location = new System.Drawing.Point(190, 150);
            this.cmbControlFunction.Name = "cmbControlFunction";
            this.cmbControlFunction.Size = new System.Drawing.Size(192, 21);
            this.cmbControlFunction.TabIndex = 9;
            this.cmbControlFunction.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblOnValue
            // 
            this.lblOnValue.AutoSize = true;
            this.lblOnValue.Location = new System.Drawing.Point(34, 183);
            this.lblOnValue.Name = "lblOnValue";
            this.lblOnValue.Size = new System.Drawing.Size(51, 13);
            this.lblOnValue.TabIndex = 10;
            this.lblOnValue.Tag = id_onOff;
            this.lblOnValue.Text = "On Value";
            this.lblOnValue.Click += new System.EventHandler(this.Section_Click);
            // 
            // numOnValue
            // 
            this.numOnValue.Location = new System.Drawing.Point(190, 180);
            this.numOnValue.Name = "numOnValue";
            this.numOnValue.Size = new System.Drawing.Size(100, 20);
            this.numOnValue.TabIndex = 11;
            this.numOnValue.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblOffValue
            // 
            this.lblOffValue.AutoSize = true;
            this.lblOffValue.Location = new System.Drawing.Point(34, 213);
            this.lblOffValue.Name = "lblOffValue";
            this.lblOffValue.Size = new System.Drawing.Size(51, 13);
            this.lblOffValue.TabIndex = 12;
            this.lblOffValue.Tag = id_onOff;
            this.lblOffValue.Text = "Off Value";
            this.lblOffValue.Click += new System.EventHandler(this.Section_Click);
            // 
            // numOffValue
            // 
            this.numOffValue.Location = new System.Drawing.Point(190, 210);
            this.numOffValue.Name = "numOffValue";
            this.numOffValue.Size = new System.Drawing.Size(100, 20);
            this.numOffValue.TabIndex = 13;
            this.numOffValue.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // SetpointsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSource_Title);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.cmbMode);
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.cmbAlarmFunction);
            this.Controls.Add(this.cmbControlFunction);
            this.Controls.Add(this.lblOnValue);
            this.Controls.Add(this.numOnValue);
            this.Controls.Add(this.lblOffValue);
            this.Controls.Add(this.numOffValue);
            this.Name = "SetpointsUC";
            this.Size = new System.Drawing.Size(476, 250);
            ((System.ComponentModel.ISupportInitialize)(this.numOnValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
