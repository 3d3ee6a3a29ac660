/*
 * Shows and edits a device's logging settings. LoadData rereads the logging setup from a connected
 * device that supports logging, then fills the controls from Statix.deviceAlt if its logging
 * settings were already edited, or else from the device. Each edit goes straight into
 * Statix.deviceAlt with an altered flag and is reported through ValueChanged, while isLoading
 * blocks these handlers during filling. logSources and clbLogChannels are rebuilt together so that
 * an item index maps to its source. UpdateTimeLabel and UpdateLogPosition refresh read-only labels
 * from Statix.device whenever they are called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Logging tab: whether the device logs and how often, daylight saving of its clock, the
    /// device's time, how far its log has been written and which sources it logs. Edits go into
    /// Statix.deviceAlt, which Apply writes; new logged sources go through the data log download
    /// wizard.
    /// </summary>
    public class LoggingUC : BaseTabClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.CheckBox chkLoggingEnabled;
        private System.Windows.Forms.Label lblLogInterval;
        private System.Windows.Forms.NumericUpDown numLogInterval;
        private System.Windows.Forms.Label lblLogIntervalSec;
        private System.Windows.Forms.CheckBox chkDaylightSavings;
        private System.Windows.Forms.Label lblDeviceTime_Title;
        private System.Windows.Forms.Label lblDeviceTime;
        private System.Windows.Forms.Label lblLogPosition_Title;
        private System.Windows.Forms.Label lblLogPosition;
        private System.Windows.Forms.Label lblLogChannels;
        private System.Windows.Forms.CheckedListBox clbLogChannels;

        /// <summary>
        /// The loggable sources, in the order of clbLogChannels' items.
        /// </summary>
        private List<DataLogTypeInfo> logSources = new List<DataLogTypeInfo>();

        /// <summary>
        /// These ids are the Tag values of the clickable section controls, which Section_Click
        /// passes to ScrollToDivAndSelect.
        /// </summary>
        private const string id_enabled = "logging-enabled";
        private const string id_interval = "logging-interval";
        private const string id_daylightSavings = "daylight-savings";
        private const string id_channels = "logging-channels";

        private System.ComponentModel.IContainer components = null;

        public LoggingUC()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Rereads the logging setup of a connected device, then shows the pending settings when
        /// they were edited, else the device's.
        /// </summary>
        public bool LoadData(Device device)
        {
            // In sim mode, or when the device has no data logging, the device is not read and its
            // stored values are shown.
            if (!Statix.isSimMode && device.hasDataLogging)
            {
                // The reads write into the device's own fields. A failed read returns false before
                // any control changes, and the interval read is skipped if the setup read fails.
                if (!device.ReadLoggingSetup(ref device.loggingEnabled)) return false;
                if (!device.ReadLoggingInterval(ref device.logInterval)) return false;
            }

            // Set before any control is assigned, because the assignments raise the change
            // handlers, which would otherwise mark deviceAlt as altered.
            isLoading = true;
            Device shown = Statix.deviceAlt.loggingSettingsAltered ? Statix.deviceAlt : device;
            chkLoggingEnabled.Checked = shown.loggingEnabled;
            // logInterval is held in tenths of a second, so a stored 25 shows as 2.5.
            numLogInterval.Value = shown.logInterval / 10m;
            // Daylight saving is always taken from deviceAlt, whichever source the other settings
            // come from.
            chkDaylightSavings.Checked = Statix.deviceAlt.daylightSavingsEnabled;
            // The daylight-saving checkbox stays enabled even when the device has no data logging.
            chkLoggingEnabled.Enabled = numLogInterval.Enabled = clbLogChannels.Enabled = device.hasDataLogging;

            // Both lists are cleared and filled in the same order (inputs, then digital inputs,
            // then totalisers) to keep the indexes aligned.
            logSources.Clear();
            clbLogChannels.Items.Clear();
            foreach (IMDataClass im in device.listIMdata) AddLogSource(DataLogType.INPUT, im.channelAsInt, "Input " + im.channel);
            foreach (DIDataClass di in device.listDIdata) AddLogSource(DataLogType.DI, di.channelAsInt, "Digital Input " + di.channel);
            foreach (TotDataClass tot in device.listTotData) AddLogSource(DataLogType.TOT, tot.channelAsInt, "Totaliser " + tot.channel);

            UpdateTimeLabel();
            // Stays blank until UpdateLogPosition is called.
            lblLogPosition.Text = "";

            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        private void AddLogSource(DataLogType type, int channelNumber, string text)
        {
            logSources.Add(new DataLogTypeInfo(type, channelNumber));
            // An item starts checked when deviceAlt.listLogging already holds an entry with the
            // same type and channel.
            clbLogChannels.Items.Add(text, Statix.deviceAlt.listLogging.Exists(log => log.dataLogType == type && log.channelNumber == channelNumber));
        }

        /// <summary>
        /// The device's clock, from the offset to the PC clock measured when it was last read.
        /// </summary>
        public void UpdateTimeLabel()
        {
            // Adds the stored offset to the PC clock, so a timeDiff of minus 30 seconds shows the
            // PC time less 30 seconds, formatted with "G" in the current culture.
            lblDeviceTime.Text = Statix.device.hasRTC ? (DateTime.Now + Statix.device.timeDiff).ToString("G") : "No clock";
            Define.Utilities.Helper.InvalidateAndRefreshControl(lblDeviceTime);
        }

        /// <summary>
        /// The log's write position, as polled by MainUC, out of the device's capacity.
        /// </summary>
        public void UpdateLogPosition(int logPosition)
        {
            // For example, a position of 1200 and a capacity of 4000 shows "1200 of 4000 samples".
            // The clock label is refreshed on each call as well.
            lblLogPosition.Text = logPosition + " of " + Statix.device.maxSamples + " samples";
            Define.Utilities.Helper.InvalidateAndRefreshControl(lblLogPosition);
            UpdateTimeLabel();
        }

        #endregion Methods

        #region UI Events

        private void LoggingSetup_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            // Both values are written whichever control changed, so deviceAlt always holds the
            // pair as displayed. For example, 2.5 seconds is stored as 25.
            Statix.deviceAlt.loggingEnabled = chkLoggingEnabled.Checked;
            Statix.deviceAlt.logInterval = (uint)(numLogInterval.Value * 10);
            Statix.deviceAlt.loggingSettingsAltered = true;

            ValueChanged();
        }

        private void chkDaylightSavings_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            Statix.deviceAlt.daylightSavingsEnabled = chkDaylightSavings.Checked;

            ValueChanged();
        }

        /// <summary>
        /// A checked source is logged after those already logged; an unchecked one leaves the list.
        /// </summary>
        private void clbLogChannels_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isLoading) return;

            // ItemCheck fires before the item's state changes, so e.NewValue gives the new state
            // and e.Index finds the source through logSources.
            DataLogTypeInfo source = logSources[e.Index];
            // Removing first prevents duplicates and moves a re-checked source to the end. For
            // example, with A and B logged, unchecking A and checking it again gives B, A.
            Statix.deviceAlt.listLogging.RemoveAll(log => log.dataLogType == source.dataLogType && log.channelNumber == source.channelNumber);
            if (e.NewValue == CheckState.Checked) Statix.deviceAlt.listLogging.Add(source);
            Statix.deviceAlt.loggingChannelsAltered = true;

            ValueChanged();
        }

        private void Section_Click(object sender, EventArgs e)
        {
            // Each control wired here carries a string id in Tag, and a click on a checkbox both
            // toggles it and scrolls to its section.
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
        /// CheckOnClick makes a single click toggle an item in clbLogChannels, and the enabled box
        /// and the interval share one change handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.chkLoggingEnabled = new System.Windows.Forms.CheckBox();
            this.lblLogInterval = new System.Windows.Forms.Label();
            this.numLogInterval = new System.Windows.Forms.NumericUpDown();
            this.lblLogIntervalSec = new System.Windows.Forms.Label();
            this.chkDaylightSavings = new System.Windows.Forms.CheckBox();
            this.lblDeviceTime_Title = new System.Windows.Forms.Label();
            this.lblDeviceTime = new System.Windows.Forms.Label();
            this.lblLogPosition_Title = new System.Windows.Forms.Label();
            this.lblLogPosition = new System.Windows.Forms.Label();
            this.lblLogChannels = new System.Windows.Forms.Label();
            this.clbLogChannels = new System.Windows.Forms.CheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.numLogInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(34, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(80, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Logging";
            // 
            // chkLoggingEnabled
            // 
            this.chkLoggingEnabled.AutoSize = true;
            this.chkLoggingEnabled.Location = new System.Drawing.Point(37, 62);
            this.chkLoggingEnabled.Name = "chkLoggingEnabled";
            this.chkLoggingEnabled.Size = new System.Drawing.Size(104, 17);
            this.chkLoggingEnabled.TabIndex = 1;
            this.chkLoggingEnabled.Tag = id_enabled;
            this.chkLoggingEnabled.Text = "Logging Enabled";
            this.chkLoggingEnabled.CheckedChanged += new System.EventHandler(this.LoggingSetup_ValueChanged);
            this.chkLoggingEnabled.Click += new System.EventHandler(this.Section_Click);
            // 
            // lblLogInterval
            // 
            this.lblLogInterval.AutoSize = true;
            this.lblLogInterval.Location = new System.Drawing.Point(34, 93);
            this.lblLogInterval.Name = "lblLogInterval";
            this.lblLogInterval.Size = new System.Drawing.Size(78, 13);
            this.lblLogInterval.TabIndex = 2;
            this.lblLogInterval.Tag = id_interval;
            this.lblLogInterval.Text = "Logging Interval";
            this.lblLogInterval.Click += new System.EventHandler(this.Section_Click);
            // 
            // numLogInterval
            // 
            this.numLogInterval.DecimalPlaces = 1;
            this.numLogInterval.Location = new System.Drawing.Point(190, 90);
            this.numLogInterval.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            65536});
            this.numLogInterval.Name = "numLogInterval";
            this.numLogInterval.Size = new System.Drawing.Size(100, 20);
            this.numLogInterval.TabIndex = 3;
            this.numLogInterval.ValueChanged += new System.EventHandler(this.LoggingSetup_ValueChanged);
            // 
            // lblLogIntervalSec
            // 
            this.lblLogIntervalSec.AutoSize = true;
            this.lblLogIntervalSec.Location = new System.Drawing.Point(296, 93);
            this.lblLogIntervalSec.Name = "lblLogIntervalSec";
            this.lblLogIntervalSec.Size = new System.Drawing.Size(24, 13);
            this.lblLogIntervalSec.TabIndex = 4;
            this.lblLogIntervalSec.Text = "sec";
            // 
            // chkDaylightSavings
            // 
            this.chkDaylightSavings.AutoSize = true;
            this.chkDaylightSavings.Location = new System.Drawing.Point(37, 122);
            this.chkDaylightSavings.Name = "chkDaylightSavings";
            this.chkDaylightSavings.Size = new System.Drawing.Size(139, 17);
            this.chkDaylightSavings.TabIndex = 5;
            this.chkDaylightSavings.Tag = id_daylightSavings;
            this.chkDaylightSavings.Text = "Daylight Savings Enabled";
            this.chkDaylightSavings.CheckedChanged += new System.EventHandler(this.chkDaylightSavings_CheckedChanged);
            this.chkDaylightSavings.Click += new System.EventHandler(this.Section_Click);
            // 
            // lblDeviceTime_Title
            // 
            this.lblDeviceTime_Title.AutoSize = true;
            this.lblDeviceTime_Title.Location = new System.Drawing.Point(34, 153);
            this.lblDeviceTime_Title.Name = "lblDeviceTime_Title";
            this.lblDeviceTime_Title.Size = new System.Drawing.Size(67, 13);
            this.lblDeviceTime_Title.TabIndex = 6;
            this.lblDeviceTime_Title.Text = "Device Time";
            // 
            // lblDeviceTime
            // 
            this.lblDeviceTime.AutoSize = true;
            this.lblDeviceTime.Location = new System.Drawing.Point(190, 153);
            this.lblDeviceTime.Name = "lblDeviceTime";
            this.lblDeviceTime.Size = new System.Drawing.Size(0, 13);
            this.lblDeviceTime.TabIndex = 7;
            // 
            // lblLogPosition_Title
            // 
            this.lblLogPosition_Title.AutoSize = true;
            this.lblLogPosition_Title.Location = new System.Drawing.Point(34, 183);
            this.lblLogPosition_Title.Name = "lblLogPosition_Title";
            this.lblLogPosition_Title.Size = new System.Drawing.Size(65, 13);
            this.lblLogPosition_Title.TabIndex = 8;
            this.lblLogPosition_Title.Text = "Log Position";
            // 
            // lblLogPosition
            // 
            this.lblLogPosition.AutoSize = true;
            this.lblLogPosition.Location = new System.Drawing.Point(190, 183);
            this.lblLogPosition.Name = "lblLogPosition";
            this.lblLogPosition.Size = new System.Drawing.Size(0, 13);
            this.lblLogPosition.TabIndex = 9;
            // 
            // lblLogChannels
            // 
            this.lblLogChannels.AutoSize = true;
            this.lblLogChannels.Location = new System.Drawing.Point(34, 213);
            this.lblLogChannels.Name = "lblLogChannels";
            this.lblLogChannels.Size = new System.Drawing.Size(88, 13);
            this.lblLogChannels.TabIndex = 10;
            this.lblLogChannels.Tag = id_channels;
            this.lblLogChannels.Text = "Logged Channels";
            this.lblLogChannels.Click += new System.EventHandler(this.Section_Click);
            // 
            // clbLogChannels
            // 
            this.clbLogChannels.CheckOnClick = true;
            this.clbLogChannels.Location = new System.Drawing.Point(190, 213);
            this.clbLogChannels.Name = "clbLogChannels";
            this.clbLogChannels.Size = new System.Drawing.Size(192, 184);
            this.clbLogChannels.TabIndex = 11;
            this.clbLogChannels.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbLogChannels_ItemCheck);
            // 
            // LoggingUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.chkLoggingEnabled);
            this.Controls.Add(this.lblLogInterval);
            this.Controls.Add(this.numLogInterval);
            this.Controls.Add(this.lblLogIntervalSec);
            this.Controls.Add(this.chkDaylightSavings);
            this.Controls.Add(this.lblDeviceTime_Title);
            this.Controls.Add(this.lblDeviceTime);
            this.Controls.Add(this.lblLogPosition_Title);
            this.Controls.Add(this.lblLogPosition);
            this.Controls.Add(this.lblLogChannels);
            this.Controls.Add(this.clbLogChannels);
            this.Name = "LoggingUC";
            this.Size = new System.Drawing.Size(476, 420);
            ((System.ComponentModel.ISupportInitialize)(this.numLogInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
