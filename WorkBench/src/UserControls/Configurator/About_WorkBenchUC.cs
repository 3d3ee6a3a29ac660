using System.Reflection;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// The About dialog's content: the program's name, version, install time and web address,
    /// and the device connected, if any.
    /// </summary>
    public class About_WorkBenchUC : BaseTabClassUC
    {
        private Label lblName;
        private Label lblVersion;
        private Label lblInstalled;
        private Label lblDevice;
        private LinkLabel lnkURL;

        private System.ComponentModel.IContainer components = null;

        public About_WorkBenchUC()
        {
            InitializeComponent();

            lblName.Text = Statix.softwareName;
            lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string installTime = Define.Utilities.Helper.GetInstallTimeFromAppConfig();
            // When the install time is empty the label stays blank, so it never shows "Installed "
            // with nothing after it.
            lblInstalled.Text = installTime == "" ? "" : "Installed " + installTime;
            lnkURL.Text = Statix.companyURL;

            // In simulation mode the text is "Simulating" plus the model name with no serial;
            // otherwise it is "Connected to", the model, then ", serial" and the serial. When
            // there is no connection the label stays empty.
            if (Statix.appStateIsConnOrPausedConn)
            {
                lblDevice.Text = (Statix.isSimMode ? "Simulating " : "Connected to ") + Statix.device.modelName +
                    (Statix.isSimMode ? "" : ", serial " + Statix.device.serial);
            }
        }

        private void lnkURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Any exception from starting the process is caught and dropped, so a failed click
            // does nothing visible.
            try
            {
                System.Diagnostics.Process.Start("http://" + Statix.companyURL);
            }
            catch (System.Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblInstalled = new System.Windows.Forms.Label();
            this.lblDevice = new System.Windows.Forms.Label();
            this.lnkURL = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(20, 20);
            this.lblName.Name = "lblName";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(20, 52);
            this.lblVersion.Name = "lblVersion";
            // 
            // lblInstalled
            // 
            this.lblInstalled.AutoSize = true;
            this.lblInstalled.Location = new System.Drawing.Point(20, 72);
            this.lblInstalled.Name = "lblInstalled";
            // 
            // lnkURL
            // 
            this.lnkURL.AutoSize = true;
            this.lnkURL.Location = new System.Drawing.Point(20, 92);
            this.lnkURL.Name = "lnkURL";
            this.lnkURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkURL_LinkClicked);
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.Location = new System.Drawing.Point(20, 120);
            this.lblDevice.Name = "lblDevice";
            // 
            // About_WorkBenchUC
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblInstalled);
            this.Controls.Add(this.lnkURL);
            this.Controls.Add(this.lblDevice);
            this.Name = "About_WorkBenchUC";
            this.Size = new System.Drawing.Size(360, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
