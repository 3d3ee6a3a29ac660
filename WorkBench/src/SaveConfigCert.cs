/*
 * Collects distributor and customer details for a configuration certificate, prefilled from stored
 * certificate details. For MERLIN, SENTRY and P2P_INPUT devices it also shows a wiring choice and
 * a wiring diagram for each input. The constructor creates two picture boxes, fills the text boxes
 * from the database and then calls SetupUI, which fills each input's range label and wiring combo
 * and sizes the form. A combo change maps the selected index to a WiringTypes value in
 * GetWiringTypeFromCombo and redraws the diagram through LoadWiringImage. Clicking the create
 * panel hands the details and chosen wiring to ConfigCert.ViewPDF, saves the details and closes
 * the form.
 */
#region using

using System;
using System.Windows.Forms;
using System.Drawing;

using Define.UICommon;
using Define.ProductInfo;
using WorkBench.DataClasses;

#endregion

namespace WorkBench
{
    public class SaveConfigCert : Form
    {
        #region Variables

        /// <summary>
        /// Parallel per-input arrays: index i holds the controls for Statix.device.listIMdata[i],
        /// so each array has exactly two slots.
        /// </summary>
        private Label[] arrlblRanges;
        private ComboBox[] arrcmbWiring;
        private CustomPictureBoxUC[] arrCustPB_Wiring;

        /// <summary>
        /// Picture box sizes, chosen per device type in the constructor; other device types keep
        /// the control's default size.
        /// </summary>
        private Size merlinSentrySize = new Size(230, 141);
        private Size p2pSize = new Size(300, 120);

        #endregion

        #region Window Controls

        private Label label3;
        private Label label4;
        private TextBox txtCustName;
        private TextBox txtCustPh;
        private TextBox txtDistPh;
        private TextBox txtDistName;
        private Label label5;
        private Label label6;
        private TextBox txtCustPO;
        private Label label7;
        private TextBox txtDistInv;
        private Label lblDistInvoice;
        private TextBox txtSalesPer;
        private Label label9;
        private TextBox txtCustContactPers;
        private Label label11;
        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        private Panel pnlCreatePDF;
        private Panel pnlCancel;
        private Panel pnlCreateAndCancel;
        private Panel pnlTitle_Input1;
        private Panel pnlTitle_Input2;
        private Label lblInput1_Range;
        private Label lblInput2_Range;
        private ComboBox cmbInput1_Wiring;
        private ComboBox cmbInput2_Wiring;
        
      #endregion

        #region Constructor

        public SaveConfigCert()
        {
            // Must run first: the arrays below copy references to designer-created controls, which
            // are null before this call.
            InitializeComponent();

            arrlblRanges = new Label[] { lblInput1_Range, lblInput2_Range };
            arrcmbWiring = new ComboBox[] { cmbInput1_Wiring, cmbInput2_Wiring };
            // The picture boxes are made in code, not in the designer. With AutomaticRedraw off
            // they repaint only when LoadWiringImage calls Redraw.
            arrCustPB_Wiring = new CustomPictureBoxUC[] { new CustomPictureBoxUC(), new CustomPictureBoxUC() };
            foreach(CustomPictureBoxUC custPB in arrCustPB_Wiring)
            {
                custPB.AutomaticRedraw = false;
                custPB.Parent = this;
                switch (Statix.device.deviceType)
                {
                    case DeviceType.MERLIN: custPB.Size = merlinSentrySize; break;
                    case DeviceType.SENTRY: custPB.Size = merlinSentrySize; break;
                    case DeviceType.P2P_INPUT: custPB.Size = p2pSize; break;
                }    
                custPB.BringToFront();
            }
            // Boxes sit 50 px below the Input 1 title, so y = 207 + 50 = 257 with the designer
            // layout. The second box goes 30 px right of the first, e.g. for MERLIN x = 20 + 230 +
            // 30 = 280.
            int yPos = pnlTitle_Input1.Location.Y + 50;
            arrCustPB_Wiring[0].Location = new Point(20, yPos);
            arrCustPB_Wiring[1].Location = new Point(arrCustPB_Wiring[0].Location.X + arrCustPB_Wiring[0].Width + 30, yPos);

            CertificateDetails certDetails = new CertificateDetails();
            // If the lookup returns false the text boxes keep their empty designer text.
            if (DBMethods.GetCertificateDetails(ref certDetails))
            {
                txtCustName.Text = certDetails.custName;
                txtCustPh.Text = certDetails.custPh;
                txtCustContactPers.Text = certDetails.custContact;
                txtCustPO.Text = certDetails.custPO;
                txtDistName.Text = certDetails.distName;
                txtDistPh.Text = certDetails.distPh;
                txtSalesPer.Text = certDetails.distContact;
                txtDistInv.Text = certDetails.distInv;
            }
            // For M2M builds a non-empty purchase reference on the device replaces any stored
            // distributor invoice.
            if (Statix.oemComp == OEM_Comp.M2M && Statix.device.purchaseRef != "")
            {
                txtDistInv.Text = Statix.device.purchaseRef;
            }

            // Runs after the picture boxes are placed because the form height is derived from the
            // first box's position.
            SetupUI();
        }
        #endregion

        /// <summary>
        /// The form height is set to the bottom of the last shown content plus a 20 px gap plus the
        /// button strip. For MERLIN: 257 + 141 + 20 + 58 = 476. Without inputs: 168 + 17 + 20 + 58
        /// = 263, using the designer sizes.
        /// </summary>
        private void SetupUI()
        {
            int height = 0;

            if (Statix.device.deviceType == DeviceType.MERLIN || Statix.device.deviceType == DeviceType.SENTRY || Statix.device.deviceType == DeviceType.P2P_INPUT)
            {
                // The control arrays have two slots, so a device with more than two inputs would
                // index past them and throw IndexOutOfRangeException.
                for (int i = 0; i < Statix.device.listIMdata.Count; i++)
                {
                    WiringTypes wiringType = WiringTypes.NULL;
                    SensorType sensorType = Statix.device.listIMdata[i].sensorType;
                    SensorRange sensorRange = Statix.device.listIMdata[i].sensorRange;

                    arrlblRanges[i].Text = DataClassHelper.GetSensorRangeValText_IM(sensorRange);
                    // Only current and voltage ranges and pulse sensors offer a wiring choice.
                    // Other inputs keep WiringTypes.NULL and a hidden combo, but their diagram is
                    // still loaded.
                    if (sensorRange == SensorRange.mA_0to20 || sensorRange == SensorRange.mA_4to20
                        || sensorRange == SensorRange.V_0to10 || sensorRange == SensorRange.V_neg10to10_DC
                        || sensorType == SensorType.PULSE)
                    {
                        arrcmbWiring[i].Visible = true;
                        FillComboBoxFromModeAndRange(sensorType, sensorRange, ref arrcmbWiring[i]);
                        if (arrcmbWiring[i].Items.Count > 0)
                        {
                            // After Clear the index is -1, so setting it to 0 raises
                            // SelectedIndexChanged, whose handler already loads the image once
                            // before the LoadWiringImage call below.
                            arrcmbWiring[i].SelectedIndex = 0;
                        }
                        wiringType = GetWiringTypeFromCombo(i);
                    }
                    else
                    {
                        arrcmbWiring[i].Visible = false;
                    }

                    LoadWiringImage(i, wiringType);
                }
                // With one input, the second input's title, combo and range label are hidden.
                if (Statix.device.listIMdata.Count < 2)
                {
                    pnlTitle_Input2.Visible = arrcmbWiring[1].Visible = arrlblRanges[1].Visible = false;
                }
                height = arrCustPB_Wiring[0].Location.Y + arrCustPB_Wiring[0].Height + 20 + pnlCreateAndCancel.Height;
            }
            else
            {
                pnlTitle_Input1.Visible = pnlTitle_Input2.Visible = arrcmbWiring[0].Visible = arrcmbWiring[1].Visible = arrlblRanges[0].Visible = arrlblRanges[1].Visible = false;
                height = lblDistInvoice.Location.Y + lblDistInvoice.Height + 20 + pnlCreateAndCancel.Height;
            }

            this.ClientSize = new Size(ClientSize.Width, height);
            // Pinning both limits to the current size makes the form non-resizable.
            this.MaximumSize = this.MinimumSize = this.Size;
        }

       
        /// <summary>
        /// Item order is meaningful: GetWiringTypeFromCombo maps by index, so any reordering or
        /// insertion here must be mirrored there.
        /// </summary>
        private void FillComboBoxFromModeAndRange(SensorType sensorType, SensorRange sensorRange, ref ComboBox cmb)
        {
            cmb.Items.Clear();
            if (sensorType == SensorType.PULSE)
            {
                cmb.Items.AddRange(new object[] { "NPN", "PNP" });
            }
            else
            {
                if (sensorRange == SensorRange.mA_0to20 || sensorRange == SensorRange.mA_4to20)
                {
                    cmb.Items.AddRange(new object[] { "0/4-20mA", "2 Wire Transmitter Loop Powered", "3 Wire Transmitter", "4 Wire Transmitter" });
                }
                else if (sensorRange == SensorRange.V_0to10)
                {
                    cmb.Items.AddRange(new object[] { "0-10V DC", "3 Wire Transmitter", "4 Wire Transmitter" });
                }
                else if (sensorRange == SensorRange.V_neg10to10_DC)
                {
                    cmb.Items.AddRange(new object[] { "+/-10V DC", "3 Wire Transmitter", "4 Wire Transmitter" });
                }
            }
        }

        /// <summary>
        /// Maps the combo's selected index back to a WiringTypes value using the same sensor type
        /// and range tests as FillComboBoxFromModeAndRange. Examples: a 4-20 mA input at index 1
        /// gives _2wire; a pulse input gives NPN only at index 0 and PNP for any other index,
        /// including -1. An index with no branch returns NULL.
        /// </summary>
        private WiringTypes GetWiringTypeFromCombo(int chInd)
        {
            WiringTypes wiringType = WiringTypes.NULL;
            ComboBox cmbInput = arrcmbWiring[chInd];

            SensorType sensorType = Statix.device.listIMdata[chInd].sensorType;
            SensorRange sensorRange = Statix.device.listIMdata[chInd].sensorRange;
            if (sensorType == SensorType.PULSE)
            {
                if (cmbInput.SelectedIndex == 0) { wiringType = WiringTypes.NPN; }
                else { wiringType = WiringTypes.PNP; }
            }
            else if (sensorRange == SensorRange.mA_0to20 || sensorRange == SensorRange.mA_4to20)
            {
                if (cmbInput.SelectedIndex == 0) { wiringType = WiringTypes._4mA; }
                else if (cmbInput.SelectedIndex == 1) { wiringType = WiringTypes._2wire; }
                else if (cmbInput.SelectedIndex == 2) { wiringType = WiringTypes._3wire; }
                else if (cmbInput.SelectedIndex == 3) { wiringType = WiringTypes._4wire; }
            }
            else if (sensorRange == SensorRange.V_0to10)
            {
                if (cmbInput.SelectedIndex == 0) { wiringType = WiringTypes._0to10V; }
                else if (cmbInput.SelectedIndex == 1) { wiringType = WiringTypes._3wire; }
                else if (cmbInput.SelectedIndex == 2) { wiringType = WiringTypes._4wire; }
            }
            else if (sensorRange == SensorRange.V_neg10to10_DC)
            {
                if (cmbInput.SelectedIndex == 0) { wiringType = WiringTypes._neg10to10V; }
                else if (cmbInput.SelectedIndex == 1) { wiringType = WiringTypes._3wire; }
                else if (cmbInput.SelectedIndex == 2) { wiringType = WiringTypes._4wire; }
            }

            return wiringType;
        }
   
        /// <summary>
        /// Picks the picture box by device.channelAsInt - 1 rather than by inputInd, so channel 1
        /// draws into box 0. Every image is stretched to the box size.
        /// </summary>
        private void LoadWiringImage(int inputInd, WiringTypes wiringType)
        {
            WorkBench.DataClasses.IMDataClass device = Statix.device.listIMdata[inputInd];
           
            if (Statix.device.isMerlinSentry)
            {
                // The Merlin/Sentry diagram name comes from the sensor type, range and wiring. An
                // empty name leaves the box as it is.
                string wiringRef = HTML.HTMLHelper.GetWiringImageFromSensorInfo(device.sensorType, device.sensorRange, wiringType);
                if (wiringRef != "")
                {
                    CustomPictureBoxUC cust_pb = arrCustPB_Wiring[device.channelAsInt - 1];
                    // These three pulse diagrams have wiring-specific files, e.g. "input_RPM" with
                    // NPN loads "mer-input_RPM_NPN.png".
                    if (wiringRef == "input_RPM" || wiringRef == "input_FreqGen" || wiringRef == "input_FlowRate")
                    {
                        if (wiringType == WiringTypes.NPN)
                        {
                            wiringRef += "_NPN";
                        }
                        else if (wiringType == WiringTypes.PNP)
                        {
                            wiringRef += "_PNP";
                        } else if (wiringType == WiringTypes.NPN_EXC)
                        {
                            wiringRef += "_NPNwithEXC";
                        }
                    }
                    // Image.FromFile throws if the file is absent from the help wiring folder, and
                    // the exception is not caught here.
                    Image img = Image.FromFile(Statix.filePath_HelpWiring + "mer-" + wiringRef + ".png");
                    // Clearing first keeps a newly chosen diagram from stacking on the previous
                    // one.
                    cust_pb.ClearImages();
                    cust_pb.AddImage(new Bitmap(img), 0, 0, cust_pb.Width, cust_pb.Height, 0);
                    cust_pb.Redraw();
                }
            }
            else
            {
                CustomPictureBoxUC cust_pb = arrCustPB_Wiring[device.channelAsInt - 1];
                cust_pb.ClearImages();

                // The P2P view layers a per-channel background image first and then the wiring
                // diagram over it at the same size.
                string bgImageName = "p2p-input" + device.channel + "_bg.png";
                if (bgImageName != "")
                {
                    cust_pb.AddImage(new Bitmap(Image.FromFile(Statix.filePath_HelpWiring + bgImageName)), 0, 0, cust_pb.Width, cust_pb.Height, 0);
                }
                string wiringRef = "";
                // Transmitter devices and plain P2P devices use different name helpers. Both names
                // get only ".png" appended, with no prefix.
                if (Statix.device.isTransmitter)
                {
                    wiringRef = HTML.HTMLHelper.GetHTML_Wiring_Img_Transmitters(device, wiringType);
                }
                else
                {
                    wiringRef = HTML.HTMLHelper.GetHTML_Wiring_Img_P2P(device, wiringType);
                }

                Image img = Image.FromFile(Statix.filePath_HelpWiring + wiringRef + ".png");
                cust_pb.AddImage(new Bitmap(img), 0, 0, cust_pb.Width, cust_pb.Height, 0);
                cust_pb.Redraw();
            }
        }

        /// <summary>
        /// Builds a relay description: OFF gives "Disabled"; ALARM gives "on, off, function", e.g.
        /// "5, 3, Above"; CONTROL gives only the function text. Any other mode, or an unmatched
        /// function, contributes an empty string.
        /// </summary>
        private string GetRelayValAndTypeString(SPDataClass spData)
        {
            string retStr = "";
            switch (spData.spMode)
            {
                case SPmode.OFF:
                    retStr = "Disabled";
                    break;
                case SPmode.ALARM:
                    retStr += spData.onValue + ", " + spData.offValue + ", ";
                    switch (spData.spAlarmFunc)
                    {
                        case SPalarmFunction.ABOVE:
                            retStr += "Above";
                            break;
                        case SPalarmFunction.BELOW:
                            retStr += "Below";
                            break;
                        case SPalarmFunction.ABOVE_HYST:
                            retStr += "Above with Hysteresis";
                            break;
                        case SPalarmFunction.BELOW_HYST:
                            retStr += "Below with Hysteresis";
                            break;
                        case SPalarmFunction.BETWEEN:
                            retStr += "Between";
                            break;
                        case SPalarmFunction.OUTSIDE:
                            retStr += "Outside";
                            break;
                    }
                    break;
                case SPmode.CONTROL:
                    switch (spData.spControlFunc)
                    {
                        case SPcontrolFunction.ON_OFF_ABOVE:
                            retStr += "On/Off Above";
                            break;
                        case SPcontrolFunction.ON_OFF_BELOW:
                            retStr += "On/Off Below";
                            break;
                        case SPcontrolFunction.PUMP_ALT_DRAIN:
                            retStr += "Pump Alternation - Drain";
                            break;
                        case SPcontrolFunction.PUMP_ALT_FILL:
                            retStr += "Pump Alternation - Fill";
                            break;
                        case SPcontrolFunction.PUMP_ALT_BACKUP_DRAIN:
                            retStr += "Pump Alternation - Backup Drain";
                            break;
                        case SPcontrolFunction.PUMP_ALT_BACKUP_FILL:
                            retStr += "Pump Alternation - Backup Fill";
                            break;
                        case SPcontrolFunction.HEAT_COOL:
                            retStr += "Heat/Cool";
                            break;
                    }
                    break;
            }
            return retStr;
        }
        #region EventHandlers

        /// <summary>
        /// The certificate details are rebuilt from the current text box contents, so edits made in
        /// the form are what get printed and saved.
        /// </summary>
        private void pnlCreatePDF_Click(object sender, EventArgs e)
        {
            CertificateDetails certDetails = new CertificateDetails(txtCustName.Text, txtCustPh.Text, txtCustContactPers.Text, txtCustPO.Text,
                    txtDistName.Text, txtDistPh.Text, txtSalesPer.Text, txtDistInv.Text);
           
            WiringTypes[] arrIMWiring = new WiringTypes[Statix.device.listIMdata.Count];
            // Zen devices pass a null wiring array. Otherwise only inputs with a visible combo get
            // a value, and hidden inputs keep the enum's default value.
            if (Statix.device.isZen)
            {
                arrIMWiring = null;
            }
            else
            {
                for (int i = 0; i < Statix.device.listIMdata.Count; i++)
                {
                    if (arrcmbWiring[i].Visible){
                        arrIMWiring[i] = GetWiringTypeFromCombo(i); 
                    }
                }
            }

            ConfigCert configCert = new ConfigCert();
            // A failed PDF only shows a message: the details are still saved and the form closes
            // either way.
            if (!configCert.ViewPDF(certDetails, arrIMWiring))
            {
                MyMessageBox.Show("Error creating certificate");
            }
            DBMethods.SaveCertificateDetails(certDetails);
            this.Close();
        }

        private void pnlCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fixed to input index 0. It also fires when SetupUI sets the initial selection.
        /// </summary>
        private void cmbInput1_Wiring_SelectedIndexChanged(object sender, EventArgs e)
        {
            WiringTypes wiringType = GetWiringTypeFromCombo(0);
            LoadWiringImage(0, wiringType);
        }

        /// <summary>
        /// Fixed to input index 1, matching cmbInput2_Wiring's slot in arrcmbWiring.
        /// </summary>
        private void cmbInput2_Wiring_SelectedIndexChanged(object sender, EventArgs e)
        {
            WiringTypes wiringType = GetWiringTypeFromCombo(1);
            LoadWiringImage(1, wiringType);
        }
        #endregion
        #region Code to Setup Window Controls

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only on explicit disposal; base.Dispose
            // then releases the form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer layout. The ClientSize of 669x459 set here is replaced by SetupUI, and the
        /// wiring picture boxes are added later in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveConfigCert));
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.txtCustPh = new System.Windows.Forms.TextBox();
            this.txtDistPh = new System.Windows.Forms.TextBox();
            this.txtDistName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCustPO = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtDistInv = new System.Windows.Forms.TextBox();
            this.lblDistInvoice = new System.Windows.Forms.Label();
            this.txtSalesPer = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtCustContactPers = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlCreatePDF = new System.Windows.Forms.Panel();
            this.pnlCancel = new System.Windows.Forms.Panel();
            this.pnlCreateAndCancel = new System.Windows.Forms.Panel();
            this.pnlTitle_Input1 = new System.Windows.Forms.Panel();
            this.pnlTitle_Input2 = new System.Windows.Forms.Panel();
            this.lblInput1_Range = new System.Windows.Forms.Label();
            this.lblInput2_Range = new System.Windows.Forms.Label();
            this.cmbInput1_Wiring = new System.Windows.Forms.ComboBox();
            this.cmbInput2_Wiring = new System.Windows.Forms.ComboBox();
            this.pnlCreateAndCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(346, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "Name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(346, 116);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 17);
            this.label4.TabIndex = 4;
            this.label4.Text = "Ph";
            // 
            // txtCustName
            // 
            this.txtCustName.Location = new System.Drawing.Point(457, 87);
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.Size = new System.Drawing.Size(192, 20);
            this.txtCustName.TabIndex = 4;
            // 
            // txtCustPh
            // 
            this.txtCustPh.Location = new System.Drawing.Point(457, 115);
            this.txtCustPh.Name = "txtCustPh";
            this.txtCustPh.Size = new System.Drawing.Size(192, 20);
            this.txtCustPh.TabIndex = 5;
            // 
            // txtDistPh
            // 
            this.txtDistPh.Location = new System.Drawing.Point(141, 115);
            this.txtDistPh.Name = "txtDistPh";
            this.txtDistPh.Size = new System.Drawing.Size(179, 20);
            this.txtDistPh.TabIndex = 1;
            // 
            // txtDistName
            // 
            this.txtDistName.Location = new System.Drawing.Point(141, 87);
            this.txtDistName.Name = "txtDistName";
            this.txtDistName.Size = new System.Drawing.Size(179, 20);
            this.txtDistName.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(17, 116);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 17);
            this.label5.TabIndex = 8;
            this.label5.Text = "Ph";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(17, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 17);
            this.label6.TabIndex = 7;
            this.label6.Text = "Name";
            // 
            // txtCustPO
            // 
            this.txtCustPO.Location = new System.Drawing.Point(457, 167);
            this.txtCustPO.Name = "txtCustPO";
            this.txtCustPO.Size = new System.Drawing.Size(192, 20);
            this.txtCustPO.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(346, 168);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 17);
            this.label7.TabIndex = 11;
            this.label7.Text = "Customer PO";
            // 
            // txtDistInv
            // 
            this.txtDistInv.Location = new System.Drawing.Point(141, 167);
            this.txtDistInv.Name = "txtDistInv";
            this.txtDistInv.Size = new System.Drawing.Size(179, 20);
            this.txtDistInv.TabIndex = 3;
            // 
            // lblDistInvoice
            // 
            this.lblDistInvoice.AutoSize = true;
            this.lblDistInvoice.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDistInvoice.Location = new System.Drawing.Point(17, 168);
            this.lblDistInvoice.Name = "lblDistInvoice";
            this.lblDistInvoice.Size = new System.Drawing.Size(121, 17);
            this.lblDistInvoice.TabIndex = 13;
            this.lblDistInvoice.Text = "Distributor Invoice";
            // 
            // txtSalesPer
            // 
            this.txtSalesPer.Location = new System.Drawing.Point(141, 141);
            this.txtSalesPer.Name = "txtSalesPer";
            this.txtSalesPer.Size = new System.Drawing.Size(179, 20);
            this.txtSalesPer.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(17, 142);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 17);
            this.label9.TabIndex = 15;
            this.label9.Text = "Sales Person";
            // 
            // txtCustContactPers
            // 
            this.txtCustContactPers.Location = new System.Drawing.Point(457, 142);
            this.txtCustContactPers.Name = "txtCustContactPers";
            this.txtCustContactPers.Size = new System.Drawing.Size(192, 20);
            this.txtCustContactPers.TabIndex = 6;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(346, 143);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(105, 17);
            this.label11.TabIndex = 17;
            this.label11.Text = "Contact Person";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel1.Location = new System.Drawing.Point(20, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(350, 21);
            this.panel1.TabIndex = 19;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.Location = new System.Drawing.Point(20, 46);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(629, 1);
            this.panel2.TabIndex = 20;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel3.Location = new System.Drawing.Point(20, 65);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(74, 16);
            this.panel3.TabIndex = 21;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel4.Location = new System.Drawing.Point(349, 65);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(67, 16);
            this.panel4.TabIndex = 22;
            // 
            // pnlCreatePDF
            // 
            this.pnlCreatePDF.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.pnlCreatePDF.BackColor = System.Drawing.Color.Transparent;
            this.pnlCreatePDF.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlCreatePDF.BackgroundImage")));
            this.pnlCreatePDF.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlCreatePDF.Location = new System.Drawing.Point(524, 12);
            this.pnlCreatePDF.Name = "pnlCreatePDF";
            this.pnlCreatePDF.Size = new System.Drawing.Size(135, 36);
            this.pnlCreatePDF.TabIndex = 9;
            this.pnlCreatePDF.Click += new System.EventHandler(this.pnlCreatePDF_Click);
            // 
            // pnlCancel
            // 
            this.pnlCancel.BackColor = System.Drawing.Color.Transparent;
            this.pnlCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlCancel.BackgroundImage")));
            this.pnlCancel.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlCancel.Location = new System.Drawing.Point(10, 12);
            this.pnlCancel.Name = "pnlCancel";
            this.pnlCancel.Size = new System.Drawing.Size(89, 36);
            this.pnlCancel.TabIndex = 8;
            this.pnlCancel.Click += new System.EventHandler(this.pnlCancel_Click);
            // 
            // pnlCreateAndCancel
            // 
            this.pnlCreateAndCancel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.pnlCreateAndCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlCreateAndCancel.BackgroundImage")));
            this.pnlCreateAndCancel.Controls.Add(this.pnlCancel);
            this.pnlCreateAndCancel.Controls.Add(this.pnlCreatePDF);
            this.pnlCreateAndCancel.Location = new System.Drawing.Point(0, 401);
            this.pnlCreateAndCancel.Name = "pnlCreateAndCancel";
            this.pnlCreateAndCancel.Size = new System.Drawing.Size(669, 58);
            this.pnlCreateAndCancel.TabIndex = 28;
            // 
            // pnlTitle_Input1
            // 
            this.pnlTitle_Input1.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitle_Input1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitle_Input1.BackgroundImage")));
            this.pnlTitle_Input1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlTitle_Input1.Location = new System.Drawing.Point(20, 207);
            this.pnlTitle_Input1.Name = "pnlTitle_Input1";
            this.pnlTitle_Input1.Size = new System.Drawing.Size(100, 16);
            this.pnlTitle_Input1.TabIndex = 29;
            // 
            // pnlTitle_Input2
            // 
            this.pnlTitle_Input2.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitle_Input2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitle_Input2.BackgroundImage")));
            this.pnlTitle_Input2.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlTitle_Input2.Location = new System.Drawing.Point(349, 207);
            this.pnlTitle_Input2.Name = "pnlTitle_Input2";
            this.pnlTitle_Input2.Size = new System.Drawing.Size(100, 16);
            this.pnlTitle_Input2.TabIndex = 30;
            // 
            // lblInput1_Range
            // 
            this.lblInput1_Range.AutoSize = true;
            this.lblInput1_Range.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInput1_Range.Location = new System.Drawing.Point(15, 231);
            this.lblInput1_Range.Name = "lblInput1_Range";
            this.lblInput1_Range.Size = new System.Drawing.Size(78, 15);
            this.lblInput1_Range.TabIndex = 31;
            this.lblInput1_Range.Text = "Temperature";
            // 
            // lblInput2_Range
            // 
            this.lblInput2_Range.AutoSize = true;
            this.lblInput2_Range.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInput2_Range.Location = new System.Drawing.Point(346, 231);
            this.lblInput2_Range.Name = "lblInput2_Range";
            this.lblInput2_Range.Size = new System.Drawing.Size(78, 15);
            this.lblInput2_Range.TabIndex = 32;
            this.lblInput2_Range.Text = "Temperature";
            // 
            // cmbInput1_Wiring
            // 
            this.cmbInput1_Wiring.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput1_Wiring.FormattingEnabled = true;
            this.cmbInput1_Wiring.Location = new System.Drawing.Point(141, 230);
            this.cmbInput1_Wiring.Name = "cmbInput1_Wiring";
            this.cmbInput1_Wiring.Size = new System.Drawing.Size(179, 21);
            this.cmbInput1_Wiring.TabIndex = 35;
            this.cmbInput1_Wiring.SelectedIndexChanged += new System.EventHandler(this.cmbInput1_Wiring_SelectedIndexChanged);
            // 
            // cmbInput2_Wiring
            // 
            this.cmbInput2_Wiring.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput2_Wiring.FormattingEnabled = true;
            this.cmbInput2_Wiring.Location = new System.Drawing.Point(457, 230);
            this.cmbInput2_Wiring.Name = "cmbInput2_Wiring";
            this.cmbInput2_Wiring.Size = new System.Drawing.Size(192, 21);
            this.cmbInput2_Wiring.TabIndex = 36;
            this.cmbInput2_Wiring.SelectedIndexChanged += new System.EventHandler(this.cmbInput2_Wiring_SelectedIndexChanged);
            // 
            // SaveConfigCert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(669, 459);
            this.Controls.Add(this.cmbInput2_Wiring);
            this.Controls.Add(this.cmbInput1_Wiring);
            this.Controls.Add(this.lblInput2_Range);
            this.Controls.Add(this.lblInput1_Range);
            this.Controls.Add(this.pnlTitle_Input2);
            this.Controls.Add(this.pnlTitle_Input1);
            this.Controls.Add(this.pnlCreateAndCancel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtCustContactPers);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtSalesPer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtDistName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtDistPh);
            this.Controls.Add(this.txtDistInv);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtCustName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblDistInvoice);
            this.Controls.Add(this.txtCustPO);
            this.Controls.Add(this.txtCustPh);
            this.Name = "SaveConfigCert";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlCreateAndCancel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
