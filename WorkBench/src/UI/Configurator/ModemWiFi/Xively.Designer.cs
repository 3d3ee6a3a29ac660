using WorkBench.DataClasses;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    partial class Xively
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Xively));
            this.pnlContainer_UpdateInterval = new System.Windows.Forms.Panel();
            this.dtpUpdateTime = new System.Windows.Forms.DateTimePicker();
            this.cmbUpdateInterval = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlLogging_Underline = new System.Windows.Forms.Panel();
            this.pnlContainer_Login = new System.Windows.Forms.Panel();
            this.pnlLogin = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.txtAccountId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.pnlContainer_AddDevice = new System.Windows.Forms.Panel();
            this.pnlAddDevice = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlContainer_TimeSeries = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblSampleCount = new System.Windows.Forms.Label();
            this.listBoxTimeSeries = new System.Windows.Forms.ListBox();
            this.pnlContainer_XivelyTitle = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlUnderbar_Title = new System.Windows.Forms.Panel();
            this.pnlContainer_DeviceAdded = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblCreated = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlContainer_UpdateInterval.SuspendLayout();
            this.pnlContainer_Login.SuspendLayout();
            this.pnlContainer_AddDevice.SuspendLayout();
            this.pnlContainer_TimeSeries.SuspendLayout();
            this.pnlContainer_XivelyTitle.SuspendLayout();
            this.pnlContainer_DeviceAdded.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer_UpdateInterval
            // 
            this.pnlContainer_UpdateInterval.Controls.Add(this.dtpUpdateTime);
            this.pnlContainer_UpdateInterval.Controls.Add(this.cmbUpdateInterval);
            this.pnlContainer_UpdateInterval.Controls.Add(this.label1);
            this.pnlContainer_UpdateInterval.Controls.Add(this.label6);
            this.pnlContainer_UpdateInterval.Controls.Add(this.pnlLogging_Underline);
            this.pnlContainer_UpdateInterval.Location = new System.Drawing.Point(0, 220);
            this.pnlContainer_UpdateInterval.Name = "pnlContainer_UpdateInterval";
            this.pnlContainer_UpdateInterval.Size = new System.Drawing.Size(476, 64);
            this.pnlContainer_UpdateInterval.TabIndex = 54;
            // 
            // dtpUpdateTime
            // 
            this.dtpUpdateTime.CustomFormat = "hh:mm tt";
            this.dtpUpdateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpUpdateTime.Location = new System.Drawing.Point(277, 40);
            this.dtpUpdateTime.Name = "dtpUpdateTime";
            this.dtpUpdateTime.ShowUpDown = true;
            this.dtpUpdateTime.Size = new System.Drawing.Size(81, 20);
            this.dtpUpdateTime.TabIndex = 47;
            this.dtpUpdateTime.Value = new System.DateTime(2016, 11, 16, 13, 25, 0, 0);
            this.dtpUpdateTime.Visible = false;
            this.dtpUpdateTime.ValueChanged += new System.EventHandler(this.dtpUpdateTime_ValueChanged);
            this.dtpUpdateTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpUpdateTime_KeyDown);
            // 
            // cmbUpdateInterval
            // 
            this.cmbUpdateInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUpdateInterval.FormattingEnabled = true;
            this.cmbUpdateInterval.Items.AddRange(new object[] {
            "Never",
            "1 minute",
            "2 minutes",
            "5 minutes",
            "10 minutes",
            "15 minutes",
            "20 minutes",
            "30 minutes",
            "1 hour",
            "2 hours",
            "3 hours",
            "4 hours",
            "6 hours",
            "8 hours",
            "12 hours",
            "Once a day at ..."});
            this.cmbUpdateInterval.Location = new System.Drawing.Point(122, 39);
            this.cmbUpdateInterval.Name = "cmbUpdateInterval";
            this.cmbUpdateInterval.Size = new System.Drawing.Size(147, 21);
            this.cmbUpdateInterval.TabIndex = 46;
            this.cmbUpdateInterval.SelectedIndexChanged += new System.EventHandler(this.cmbUpdateInterval_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 45;
            this.label1.Text = "Update Interval";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Location = new System.Drawing.Point(17, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 17);
            this.label6.TabIndex = 44;
            this.label6.Text = "Update Settings";
            // 
            // pnlLogging_Underline
            // 
            this.pnlLogging_Underline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLogging_Underline.BackColor = System.Drawing.Color.Gray;
            this.pnlLogging_Underline.Location = new System.Drawing.Point(20, 26);
            this.pnlLogging_Underline.Name = "pnlLogging_Underline";
            this.pnlLogging_Underline.Size = new System.Drawing.Size(436, 1);
            this.pnlLogging_Underline.TabIndex = 43;
            // 
            // pnlContainer_Login
            // 
            this.pnlContainer_Login.Controls.Add(this.pnlLogin);
            this.pnlContainer_Login.Controls.Add(this.label2);
            this.pnlContainer_Login.Controls.Add(this.txtPass);
            this.pnlContainer_Login.Controls.Add(this.txtAccountId);
            this.pnlContainer_Login.Controls.Add(this.label4);
            this.pnlContainer_Login.Controls.Add(this.label3);
            this.pnlContainer_Login.Controls.Add(this.txtEmail);
            this.pnlContainer_Login.Location = new System.Drawing.Point(0, 100);
            this.pnlContainer_Login.Name = "pnlContainer_Login";
            this.pnlContainer_Login.Size = new System.Drawing.Size(476, 114);
            this.pnlContainer_Login.TabIndex = 16;
            // 
            // pnlLogin
            // 
            this.pnlLogin.BackColor = System.Drawing.Color.Transparent;
            this.pnlLogin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogin.BackgroundImage")));
            this.pnlLogin.Location = new System.Drawing.Point(277, 80);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new System.Drawing.Size(81, 28);
            this.pnlLogin.TabIndex = 16;
            this.pnlLogin.Click += new System.EventHandler(this.pnlLogin_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Account ID";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(122, 54);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(236, 20);
            this.txtPass.TabIndex = 15;
            // 
            // txtAccountId
            // 
            this.txtAccountId.Location = new System.Drawing.Point(122, 2);
            this.txtAccountId.Name = "txtAccountId";
            this.txtAccountId.Size = new System.Drawing.Size(236, 20);
            this.txtAccountId.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Password";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Email";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(122, 28);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(236, 20);
            this.txtEmail.TabIndex = 13;
            // 
            // pnlContainer_AddDevice
            // 
            this.pnlContainer_AddDevice.Controls.Add(this.pnlAddDevice);
            this.pnlContainer_AddDevice.Controls.Add(this.label5);
            this.pnlContainer_AddDevice.Location = new System.Drawing.Point(0, 294);
            this.pnlContainer_AddDevice.Name = "pnlContainer_AddDevice";
            this.pnlContainer_AddDevice.Size = new System.Drawing.Size(476, 59);
            this.pnlContainer_AddDevice.TabIndex = 55;
            // 
            // pnlAddDevice
            // 
            this.pnlAddDevice.BackColor = System.Drawing.Color.Transparent;
            this.pnlAddDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlAddDevice.BackgroundImage")));
            this.pnlAddDevice.Location = new System.Drawing.Point(20, 27);
            this.pnlAddDevice.Name = "pnlAddDevice";
            this.pnlAddDevice.Size = new System.Drawing.Size(61, 28);
            this.pnlAddDevice.TabIndex = 17;
            this.pnlAddDevice.Click += new System.EventHandler(this.pnlAddDevice_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(17, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(285, 15);
            this.label5.TabIndex = 0;
            this.label5.Text = "Device has not been added into your Xively account";
            // 
            // pnlContainer_TimeSeries
            // 
            this.pnlContainer_TimeSeries.Controls.Add(this.btnRefresh);
            this.pnlContainer_TimeSeries.Controls.Add(this.lblSampleCount);
            this.pnlContainer_TimeSeries.Controls.Add(this.listBoxTimeSeries);
            this.pnlContainer_TimeSeries.Location = new System.Drawing.Point(0, 428);
            this.pnlContainer_TimeSeries.Name = "pnlContainer_TimeSeries";
            this.pnlContainer_TimeSeries.Size = new System.Drawing.Size(476, 201);
            this.pnlContainer_TimeSeries.TabIndex = 56;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(381, 2);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblSampleCount
            // 
            this.lblSampleCount.AutoSize = true;
            this.lblSampleCount.Location = new System.Drawing.Point(17, 4);
            this.lblSampleCount.Name = "lblSampleCount";
            this.lblSampleCount.Size = new System.Drawing.Size(94, 13);
            this.lblSampleCount.TabIndex = 1;
            this.lblSampleCount.Text = "Uploaded samples";
            // 
            // listBoxTimeSeries
            // 
            this.listBoxTimeSeries.FormattingEnabled = true;
            this.listBoxTimeSeries.Location = new System.Drawing.Point(20, 30);
            this.listBoxTimeSeries.Name = "listBoxTimeSeries";
            this.listBoxTimeSeries.Size = new System.Drawing.Size(436, 160);
            this.listBoxTimeSeries.TabIndex = 0;
            // 
            // pnlContainer_XivelyTitle
            // 
            this.pnlContainer_XivelyTitle.Controls.Add(this.panel1);
            this.pnlContainer_XivelyTitle.Controls.Add(this.pnlUnderbar_Title);
            this.pnlContainer_XivelyTitle.Location = new System.Drawing.Point(0, 33);
            this.pnlContainer_XivelyTitle.Name = "pnlContainer_XivelyTitle";
            this.pnlContainer_XivelyTitle.Size = new System.Drawing.Size(476, 62);
            this.pnlContainer_XivelyTitle.TabIndex = 57;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Location = new System.Drawing.Point(20, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(98, 39);
            this.panel1.TabIndex = 11;
            // 
            // pnlUnderbar_Title
            // 
            this.pnlUnderbar_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUnderbar_Title.BackColor = System.Drawing.Color.Gray;
            this.pnlUnderbar_Title.Location = new System.Drawing.Point(23, 50);
            this.pnlUnderbar_Title.Name = "pnlUnderbar_Title";
            this.pnlUnderbar_Title.Size = new System.Drawing.Size(436, 1);
            this.pnlUnderbar_Title.TabIndex = 10;
            // 
            // pnlContainer_DeviceAdded
            // 
            this.pnlContainer_DeviceAdded.Controls.Add(this.panel2);
            this.pnlContainer_DeviceAdded.Controls.Add(this.lblCreated);
            this.pnlContainer_DeviceAdded.Controls.Add(this.label7);
            this.pnlContainer_DeviceAdded.Location = new System.Drawing.Point(0, 369);
            this.pnlContainer_DeviceAdded.Name = "pnlContainer_DeviceAdded";
            this.pnlContainer_DeviceAdded.Size = new System.Drawing.Size(476, 53);
            this.pnlContainer_DeviceAdded.TabIndex = 58;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Location = new System.Drawing.Point(20, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(15, 15);
            this.panel2.TabIndex = 18;
            // 
            // lblCreated
            // 
            this.lblCreated.AutoSize = true;
            this.lblCreated.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreated.Location = new System.Drawing.Point(39, 24);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new System.Drawing.Size(56, 15);
            this.lblCreated.TabIndex = 1;
            this.lblCreated.Text = "Created: ";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(39, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(197, 15);
            this.label7.TabIndex = 0;
            this.label7.Text = "Device successfully added to Xively";
            // 
            // Xively
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlContainer_DeviceAdded);
            this.Controls.Add(this.pnlContainer_XivelyTitle);
            this.Controls.Add(this.pnlContainer_TimeSeries);
            this.Controls.Add(this.pnlContainer_AddDevice);
            this.Controls.Add(this.pnlContainer_UpdateInterval);
            this.Controls.Add(this.pnlContainer_Login);
            this.Name = "Xively";
            this.Size = new System.Drawing.Size(476, 781);
            this.pnlContainer_UpdateInterval.ResumeLayout(false);
            this.pnlContainer_UpdateInterval.PerformLayout();
            this.pnlContainer_Login.ResumeLayout(false);
            this.pnlContainer_Login.PerformLayout();
            this.pnlContainer_AddDevice.ResumeLayout(false);
            this.pnlContainer_AddDevice.PerformLayout();
            this.pnlContainer_TimeSeries.ResumeLayout(false);
            this.pnlContainer_TimeSeries.PerformLayout();
            this.pnlContainer_XivelyTitle.ResumeLayout(false);
            this.pnlContainer_DeviceAdded.ResumeLayout(false);
            this.pnlContainer_DeviceAdded.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ComboBoxMapper<System.Int16> mapUpdateInterval;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAccountId;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlContainer_Login;
        private System.Windows.Forms.Panel pnlContainer_UpdateInterval;
        private System.Windows.Forms.Panel pnlContainer_AddDevice;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlContainer_TimeSeries;
        private System.Windows.Forms.Label lblSampleCount;
        private System.Windows.Forms.ListBox listBoxTimeSeries;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.Panel pnlLogging_Underline;
        private System.Windows.Forms.Panel pnlContainer_XivelyTitle;
        public System.Windows.Forms.Panel pnlUnderbar_Title;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Panel pnlLogin;
        private System.Windows.Forms.Panel pnlAddDevice;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbUpdateInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpUpdateTime;
        private System.Windows.Forms.Panel pnlContainer_DeviceAdded;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblCreated;
        private System.Windows.Forms.Panel panel2;
    }
}
