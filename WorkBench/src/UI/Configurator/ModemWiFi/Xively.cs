/*
 * Provides the Xively cloud page of the configurator: the user sets how often the device sends
 * updates to the server, logs into a Xively account, and registers the connected device there.
 * After login, GetDevices looks up or creates the device template, searches the account for a
 * device with this unit's name, and, if found, writes the account and device identifiers into the
 * device's plugin registers before listing uploaded samples. Adding a device goes through
 * ValidateCustomFields, which either raises WriteCustomFields or continues straight to
 * PostValidate_AddDevice. SetupUI is re-run after every step that changes login or device state,
 * so the visible panels follow xively.loggedIn and deviceFound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Define.Xively;
using Define.Utilities;
using Define.UICommon;

using WorkBench.DataClasses;
using WorkBench.UI.ColorTheme;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    public partial class Xively : BaseTabClassUC
    {
        /// <summary>
        /// Account client; its loggedIn flag decides in SetupUI whether the login panel or the
        /// device panels are shown.
        /// </summary>
        private XivelyAPI xively = new XivelyAPI();
        /// <summary>
        /// Child status control placed in the vertical layout; when its height changes, the page is
        /// laid out again.
        /// </summary>
        private MqttStatus mqttStatusUC = new MqttStatus();

        /// <summary>
        /// Credentials captured on a login click; accountId and email are later written to
        /// registers, and email and pass are reused when fetching samples.
        /// </summary>
        private string accountId = "";
        private string email = "";
        private string pass = "";
        /// <summary>
        /// deviceFound, endDevice and templateId are all reset and refilled by GetDevices; Logout
        /// clears templateId and deviceFound.
        /// </summary>
        private bool deviceFound = false;
        private EndDevice endDevice = new EndDevice();
        private string templateId = "";

        #region Template and custom field names

        /// <summary>
        /// Template names looked up in the account by exact match; modem units use a separate
        /// template with three extra custom fields.
        /// </summary>
        private const string templateName_Gen = "WB-GEN-V1";
        private const string templateName_Modem = "WB-MODEM-V1";

        /// <summary>
        /// These field names are used both when the template is created in GetDevices and when a
        /// device is created in PostValidate_AddDevice, so a name changed in one place must stay
        /// equal in the other.
        /// </summary>
        private const string customField_AnalogChannels = "Analog Input Channels";
        private const string customField_DeviceName = "Device Name";
        private const string customField_SiteName = "Site Name";
        private const string customField_SerialNumber = "Serial Number";
        private const string customField_UnitID = "Unit ID";
        private const string customField_BaseMacro = "Base Macro";
        private const string customField_CustomMacro = "Custom Macro";
        private const string customField_ProductCode = "Product Code";
        private const string customField_Port1 = "Port 1 Type";
        private const string customField_ModemPh = "Modem Phone Number";
        private const string customField_TechPh = "Technician's Mobile Number";
        private const string customField_MobileServiceProv = "Mobile Service Provider APN";

        /// <summary>
        /// Cloud-side device name, built as short product code plus serial, e.g. code "ABC" and
        /// serial "123" give "ABC-123"; GetDevices matches devices by this exact string, so
        /// changing the format stops existing devices from being found.
        /// </summary>
        private string deviceName
        {
            get
            {
                return Statix.productInfo.GetShortProductCode(Statix.device.deviceType) + "-" +
                    Statix.device.serial;
            }
        }

        /// <summary>
        /// True only when the connected device's base macro is MODEM; it picks the template and the
        /// extra modem fields.
        /// </summary>
        private bool isModem
        {
            get
            {
                return Statix.device.baseMacro == BaseMacro.MODEM;
            }
        }

        /// <summary>
        /// Chooses which template is searched for and created.
        /// </summary>
        private string templateName
        {
            get
            {
                if (isModem)
                    return templateName_Modem;
                else
                    return templateName_Gen;
            }
        }

        /// <summary>
        /// Raised by ValidateCustomFields when the unit name or plugin values differ between the
        /// device and its altered copy; with no subscriber, validation returns false and no device
        /// is added.
        /// </summary>
        public event EventHandler WriteCustomFields;

        #endregion
        /// <summary>
        /// Builds the controls, replaces the combo box items with labelled minute values, selects
        /// "Never" and performs the first layout.
        /// </summary>
        public Xively()
        {
            InitializeComponent();

            // Attaching the status control here puts it in this control's Controls, so SetupUI can
            // position and show it like the designer panels.
            mqttStatusUC.Parent = this;
            mqttStatusUC.HeightChanged += new EventHandler(mqttStatusUC_HeightChanged);

            // The mapper pairs each combo entry with a minute count so LoadUI and SaveUI can
            // convert between index and register value.
            mapUpdateInterval = new ComboBoxMapper<System.Int16>(cmbUpdateInterval);

            pnlLogging_Underline.BackColor = pnlUnderbar_Title.BackColor =
                ConfigColors.clrUnderlines;

            txtAccountId.Text = accountId;
            txtEmail.Text = email;
            txtPass.Text = pass;

            // Items are cleared first so that the designer's text-only entries are replaced by
            // mapped entries; the values are minutes, e.g. "2 hours" is 120 and the last entry is
            // 1440, one full day.
            mapUpdateInterval.ClearItems();
            mapUpdateInterval.AddItem("Never", (System.Int16)0);
            mapUpdateInterval.AddItem("1 minute", (System.Int16)1);
            mapUpdateInterval.AddItem("2 minutes", (System.Int16)2);
            mapUpdateInterval.AddItem("5 minutes", (System.Int16)5);
            mapUpdateInterval.AddItem("10 minutes", (System.Int16)10);
            mapUpdateInterval.AddItem("15 minutes", (System.Int16)15);
            mapUpdateInterval.AddItem("20 minutes", (System.Int16)20);
            mapUpdateInterval.AddItem("30 minutes", (System.Int16)30);
            mapUpdateInterval.AddItem("1 hour", (System.Int16)60);
            mapUpdateInterval.AddItem("2 hours", (System.Int16)120);
            mapUpdateInterval.AddItem("3 hours", (System.Int16)180);
            mapUpdateInterval.AddItem("4 hours", (System.Int16)240);
            mapUpdateInterval.AddItem("6 hours", (System.Int16)360);
            mapUpdateInterval.AddItem("8 hours", (System.Int16)480);
            mapUpdateInterval.AddItem("12 hours", (System.Int16)720);
            mapUpdateInterval.AddItem("Once a day at ...", (System.Int16)1440);
            // Index 0 ("Never", value 0) is the default until LoadUI reads the device.
            cmbUpdateInterval.SelectedIndex = 0;

            SetupUI();
        }
        //***************************************************************************************************
        private void mqttStatusUC_HeightChanged(object sender, EventArgs e)
        {
            // The status control's new height changes the layout, so the panels are re-placed.
            SetupUI();
        }
        //****************************************************************
        public void LoadUI()
        {
            // isLoading is set while controls are filled so that change handlers calling
            // ValueChanged can tell loading from user edits.
            isLoading = true;
            PluginBase pb = Statix.device.pluginBase;
            if (pb == null)
                return;

            // Converts the stored minute value back to its combo index through the mapper.
            cmbUpdateInterval.SelectedIndex = mapUpdateInterval.GetItemIndexOf(pb.serverUpdateInt.value);

            // serverUpdateTime is minutes after midnight; e.g. 90 gives 01:30 today, and the value
            // must stay below 1440 to fall within the MaxDate set below.
            TimeSpan ts = new TimeSpan(0, pb.serverUpdateTime.value, 0);
            DateTime dt = DateTime.Now;
            DateTime dt0 = new DateTime(dt.Year, dt.Month, dt.Day);
            // MinDate is first reset to the picker's lowest allowed date so that setting MaxDate
            // cannot fall below a MinDate left over from an earlier load; then both bounds are
            // pinned to today, so only the time of day can change.
            dtpUpdateTime.MinDate = DateTimePicker.MinimumDateTime;
            dtpUpdateTime.MaxDate = dt0 + new TimeSpan(23, 59, 59);
            dtpUpdateTime.MinDate = dt0;
            dtpUpdateTime.Value = dt0 + ts;

            // Only the email is shown from the device; account ID and password fields keep what
            // the user typed.
            txtEmail.Text = pb.maintEmail.value;

            // In simulation mode the status display is refreshed here.
            if (Statix.isSimMode)
                mqttStatusUC.SetMqttStatus();

            SetupUI();
            isLoading = false;
            // Loading counts as a fresh state, so no unsaved change is reported afterwards.
            currentUIaltered = false;
        }
        //****************************************************************
        public bool SaveUI(ref string err)
        {
            // Writes go to the altered copy of the device, not the loaded original; returns false
            // with err untouched if that copy has no plugin base.
            PluginBase pbAlt = Statix.deviceAlt.pluginBase;
            if (pbAlt == null)
                return false;

            // Interval in minutes from the mapper, e.g. "30 minutes" stores 30.
            pbAlt.serverUpdateInt.value = mapUpdateInterval.selectedItem;
            // Only hour and minute of the picker are kept, converted to minutes after midnight,
            // e.g. 13:25 becomes 805; the date part is discarded.
            TimeSpan ts = new TimeSpan(dtpUpdateTime.Value.Hour,
                dtpUpdateTime.Value.Minute, 0);
            pbAlt.serverUpdateTime.value = (Int16)ts.TotalMinutes;

            // Flags the plugin block as changed so the new values are written when the device is
            // saved.
            Statix.deviceAlt.pluginAltered = true;
            currentUIaltered = false;

            return true;
        }
        //****************************************************************
        private void SetupUI()
        {
            // The time picker is only meaningful for the last entry, "Once a day at ...".
            dtpUpdateTime.Visible =
                (cmbUpdateInterval.SelectedIndex == cmbUpdateInterval.Items.Count - 1);

            // Every panel this method manages; any panel not placed in cnrLayout below is hidden.
            List<Control> panels = new List<Control>(new Control[]{
                pnlContainer_XivelyTitle,
                pnlContainer_Login, pnlContainer_UpdateInterval,
                mqttStatusUC, pnlContainer_AddDevice, pnlContainer_DeviceAdded,
                pnlContainer_TimeSeries   
            });

            // Panels placed in this list order; the first three are always shown, then either
            // login or the device state panel depending on login and whether the device exists.
            List<Control> cnrLayout = new List<Control>();
            cnrLayout.Add(pnlContainer_UpdateInterval);
            cnrLayout.Add(mqttStatusUC);
            cnrLayout.Add(pnlContainer_XivelyTitle);

            // Before login only the login panel is added; after login either the success panel or
            // the add-device panel appears, never both.
            if (!xively.loggedIn)
                cnrLayout.Add(pnlContainer_Login);
            else
            {
                if (deviceFound)
                    cnrLayout.Add(pnlContainer_DeviceAdded);
                else
                    cnrLayout.Add(pnlContainer_AddDevice);
            }

            // Layout starts at the top-left; width is passed by reference to the helper for each
            // panel in turn.
            int y = 0;
            int x = 0;
            int width = 50;

            foreach (Control c in cnrLayout)
                UIHelper.AddPanelToUI_Vertical(c, x, y, ref width);

            // Shows each managed panel only if it was placed this time; pnlContainer_TimeSeries is
            // never added to cnrLayout, so this loop always hides it.
            foreach (Control cPanel in panels)
            {
                bool visible = false;
                foreach (Control cVisible in cnrLayout)
                {
                    if (cPanel == cVisible)
                    {
                        visible = true;
                        break;
                    }
                }
                cPanel.Visible = visible;
            }
        }
        //******************************************************************
        public void CustomizeHTML()
        {
        }
        //******************************************************************
        public void SetMqttStatus()
        {
            // Lets the owner refresh the MQTT status display from outside.
            mqttStatusUC.SetMqttStatus();
        }
        //***********************************************************************
        private void pnlLogin_Click(object sender, EventArgs e)
        {
            // Login and the following device lookup run on the UI thread, so the wait cursor is
            // shown until they finish.
            this.Cursor = Cursors.WaitCursor;

            // Credentials are saved to fields before the login call, so they are kept even when
            // login fails.
            accountId = txtAccountId.Text;
            email = txtEmail.Text;
            pass = txtPass.Text;

            // On failure the cursor is restored before the message box and the layout is left
            // unchanged.
            if (!xively.Login(accountId, email, pass))
            {
                this.Cursor = Cursors.Default;
                MyMessageBox.Show("Error logging into Xively account",
                    MyMessageBox.Icons.CROSS);
                return;
            }

            // false means an existing device is looked up; registers are only written if they
            // disagree with the account data.
            GetDevices(false);
            SetupUI();

            this.Cursor = Cursors.Default;
        }
        //***********************************************************************
        private void pnlAddDevice_Click(object sender, EventArgs e)
        {
            // The whole add flow runs inside ValidateCustomFields; nothing else happens here.
            if (!ValidateCustomFields())
                return;
        }
        //*************************************************************************
        bool ValidateCustomFields()
        {
            // Opens the custom field dialog seeded from the current device, passing the modem
            // phone number and domain only for modem units.
            PluginBase pb = Statix.device.pluginBase;
            XivelyCustomFields dlg;
            if (Statix.device.baseMacro == BaseMacro.MODEM)
            {
                ModemData modemData = Statix.device.modemData;
                dlg = new XivelyCustomFields(Statix.device.devName, pb.siteName, pb.devID,
                    Statix.device.latitude, Statix.device.longitude,
                    modemData.maintPhNum, modemData.domain.value);
            }
            else
                dlg = new XivelyCustomFields(Statix.device.devName, pb.siteName, pb.devID,
                    Statix.device.latitude, Statix.device.longitude);

            // Cancelling the dialog ends the add flow without changes.
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            string err = "";
            if (!dlg.SaveInfo(ref err))
            {
                // An empty error from SaveInfo is replaced with a generic message so the user
                // always sees some text.
                if (err == "")
                    err = "Error saving values";
                MyMessageBox.Show(err, MyMessageBox.Icons.CROSS);
                return false;
            }

            //See if anything has changed
            PluginBase pbAlt = Statix.deviceAlt.pluginBase;

            //Compare Unit Name
            bool devNameAltered = Statix.device.devName != Statix.deviceAlt.devName;

            //Compare the site ID 
            Statix.deviceAlt.pluginAltered = (pb.siteName.value != pbAlt.siteName.value) ||
                //Else the unit ID
                (pb.devID.value != pbAlt.devID.value) ||

                //Else compare the latitudes
                (Statix.device.latitude.value != Statix.deviceAlt.latitude.value) ||

                //Else compare the longitudes
                (Statix.device.longitude.value != Statix.deviceAlt.longitude.value);

            //Compare the phone number
            if (!Statix.deviceAlt.pluginAltered)
                if (Statix.device.baseMacro == BaseMacro.MODEM)
                {
                    // Modem fields are compared only when none of the general fields differed,
                    // since any earlier difference already sets pluginAltered.
                    ModemData modemData = Statix.device.modemData;

                    ModemData mdAlt = Statix.deviceAlt.modemData;
                    Statix.deviceAlt.pluginAltered =
                        (modemData.maintPhNum.value != mdAlt.maintPhNum.value) ||
                        //Else the mobile service provider
                        (modemData.apn.value != mdAlt.apn.value);
                }

            // If anything differs, the subscriber must handle writing the fields; otherwise the
            // device is added directly.
            if (devNameAltered || Statix.deviceAlt.pluginAltered)
            {
                if (WriteCustomFields != null)
                    WriteCustomFields(this, EventArgs.Empty);
                else
                    return false;
            }
            else
                PostValidate_AddDevice();

            return true;
        }
        //*************************************************************************
        public void PostValidate_AddDevice()
        {
            // Requires templateId, which GetDevices fills after login; without it nothing is sent.
            PluginBase pb = Statix.device.pluginBase;

            if (templateId == "")
            {
                MyMessageBox.Show("Error adding device. TemplateId could not be found",
                    MyMessageBox.Icons.CROSS);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            #region Custom fields
            // The field order and set follow the template built in GetDevices; the three modem
            // fields are only added for modem units, matching the modem template.
            List<CustomField> customFields = new List<CustomField>();
            customFields.Add(new CustomField(customField_DeviceName, Statix.device.devName));
            customFields.Add(new CustomField(customField_ProductCode, Statix.device.productCode));
            customFields.Add(new CustomField(customField_SerialNumber, Statix.device.serial));
            customFields.Add(new CustomField(customField_SiteName, pb.siteName.value));
            customFields.Add(new CustomField(customField_UnitID, pb.devID.value));
            customFields.Add(new CustomField(customField_BaseMacro, Statix.device.baseMacroRawString));
            customFields.Add(new CustomField(customField_CustomMacro, Statix.device.customMacroRawString));
            // The analog channel count is sent as a number, matching the "int" type given to this
            // field in the template.
            customFields.Add(new CustomField(customField_AnalogChannels, Statix.device.listIMdata.Count));
            customFields.Add(new CustomField(customField_Port1, Statix.device.GetPortUsingNum(1).type.ToString()));
            if (Statix.device.baseMacro == BaseMacro.MODEM)
            {
                ModemData modemData = Statix.device.modemData;
                customFields.Add(new CustomField(customField_ModemPh, modemData.modemPhNum.value));
                customFields.Add(new CustomField(customField_TechPh, modemData.maintPhNum.value));
                customFields.Add(new CustomField(customField_MobileServiceProv, modemData.apn.value));
            }
#endregion
            // Failure resets the cursor and shows an error; the device lists and layout stay as
            // they were.
            if (!xively.CreateDevice(templateId, deviceName, Statix.device.firmware, customFields))
            {
                this.Cursor = Cursors.Default;
                MyMessageBox.Show("Error adding device. Communications error",
                    MyMessageBox.Icons.CROSS);
                return;
            }

            // Blocks the UI thread for five seconds before the device list is fetched again.
            System.Threading.Thread.Sleep(5000);
            // true forces a fresh API secret and rewrites every identifier register, even if
            // values seem unchanged.
            GetDevices(true);
            SetupUI();

            this.Cursor = Cursors.Default;
        }
        //************************************************************
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Only the sample list is reloaded; device and template state are left as they are.
            this.Cursor = Cursors.WaitCursor;
            GetSamples();
            this.Cursor = Cursors.Default;
        }
        //************************************************************
        public void Logout()
        {
            // Clears the client session and this page's device state; the panels are not re-laid
            // out here.
            xively.Logout();

            templateId = "";
            deviceFound = false;
        }
        //**********************************************************
        private void GetDevices(bool deviceJustAdded)
        {
            // State is reset first so that a failed lookup leaves no device or template from a
            // previous account.
            templateId = "";
            deviceFound = false;
            endDevice = new EndDevice();

            DeviceTemplate[] templates = xively.GetDeviceTemplates();
            EndDevice[] devices = xively.GetDevices();

            // No break, so if several templates share the name, the last one's id is kept.
            foreach (DeviceTemplate template in templates)
            {
                if (template.name == templateName)
                    templateId = template.id;
            }

            // When no template exists, one is created with the custom fields and four channel
            // templates; the two true flags mark "alarms" and "inputs" differently from "status"
            // and "control".
            if (templateId == "")
            {
                xively.CreateDeviceTemplate(templateName, ref templateId);
                xively.CreateDeviceTemplateCustomField(templateId, customField_DeviceName, "string", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_ProductCode, "string", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_SerialNumber, "string", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_SiteName, "string", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_UnitID, "int", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_BaseMacro, "string", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_CustomMacro, "string", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_AnalogChannels, "int", "", false, "");
                xively.CreateDeviceTemplateCustomField(templateId, customField_Port1, "string", "", false, "");

                if (isModem)
                {
                    xively.CreateDeviceTemplateCustomField(templateId, customField_ModemPh, "string", "", false, "");
                    xively.CreateDeviceTemplateCustomField(templateId, customField_TechPh, "string", "", false, "");
                    xively.CreateDeviceTemplateCustomField(templateId, customField_MobileServiceProv, "string", "", false, "");
                }

                xively.CreateChannelTemplate(templateId, "status", false);
                xively.CreateChannelTemplate(templateId, "control", false);
                xively.CreateChannelTemplate(templateId, "alarms", true);
                xively.CreateChannelTemplate(templateId, "inputs", true);
            }

            // Only the first device whose name equals deviceName is used; its creation time is
            // shown on the success panel.
            foreach (EndDevice device in devices)
            {
                if (device.name == deviceName)
                {
                    deviceFound = true;
                    endDevice = device;
                    lblCreated.Text = "Created: " + device.dtCreated;
                    break;
                }
            }

            // Registers are rewritten only when a device was found and the altered copy disagrees
            // with the cloud data: a different device id, account id or email, a missing token, or
            // a device that was just added.
            PluginBase pb = Statix.deviceAlt.pluginBase;
            if (deviceFound &&
                (deviceJustAdded ||
                pb.deviceId.value != endDevice.id ||
                pb.appId.value != accountId ||
                pb.appToken.value == null || pb.appToken.value == "" ||
             pb.maintEmail.value != email))
            {
                // Communication is paused around the register writes and resumed on both the
                // success and failure paths.
                PauseComms();

                if (!UpdateRegisters(deviceJustAdded))
                {
                    MyMessageBox.Show("Error adding device. Communications error.",
                        MyMessageBox.Icons.CROSS);
                    // On a write failure the device is treated as not found, so SetupUI shows the
                    // add-device panel again.
                    deviceFound = false;

                    ResumeComms();
                    return;
                }

                ResumeComms();
            }

            // Runs on every path except the failed-write return, so the sample list matches the
            // current device state.
            GetSamples();
        }
        //************************************************************************-
        private bool UpdateRegisters(bool deviceJustAdded)
        {
            // Each register is written on the altered copy first; only after a successful write is
            // the value assigned to the original so both sides match.
            PluginBase pb = Statix.device.pluginBase;
            PluginBase pbAlt = Statix.deviceAlt.pluginBase;

            // A new secret is generated only for a fresh device or a missing token; an empty
            // device id or a failed request aborts with false.
            if (deviceJustAdded ||
                pbAlt.appToken.value == null || pbAlt.appToken.value == "")
            {
                string apiKey = "";
                if (endDevice.id == "" || !xively.GenerateSecret(endDevice.id, ref apiKey))
                    return false;

                //Update register
                if (!pbAlt.appToken.WriteValue(apiKey))
                    return false;

                //Update original
                pb.appToken = pbAlt.appToken;
            }

            // Each step returns false at the first failed write, and writes that already succeeded
            // stay in place.
            if (deviceJustAdded || pbAlt.deviceId.value != endDevice.id)
            {
                if (!pbAlt.deviceId.WriteValue(endDevice.id))
                    return false;
                pb.deviceId = pbAlt.deviceId;
            }

            if (deviceJustAdded || pbAlt.appId.value != accountId)
            {
                if (!pbAlt.appId.WriteValue(accountId))
                    return false;
                pb.appId = pbAlt.appId;
            }

            if (deviceJustAdded || pbAlt.maintEmail.value != email)
            {
                if (!pbAlt.maintEmail.WriteValue(email))
                    return false;

                pb.maintEmail = pbAlt.maintEmail;
            }

            // The MQTT status register is always reset to 0 at the end of a successful update.
            if (!pbAlt.mqttStatus.WriteValue((Int16)0))
                return false;

            pb.mqttStatus = pbAlt.mqttStatus;

            return true;
        }
        //***********************************************************************-
        private void GetSamples()
        {
            // Cleared first so a lookup without a device leaves an empty list and the label
            // unchanged.
            listBoxTimeSeries.Items.Clear();

            if (deviceFound)
            {
                // Uses the credentials from the last login; a null result shows "No samples
                // found", while an empty list shows "Samples: 0".
                List<TimeSeries> tses = xively.GetTimeSeries(endDevice.id, email, pass);
                if (tses == null)
                {
                    lblSampleCount.Text = "No samples found";
                    return;
                }

                lblSampleCount.Text = "Samples: " + tses.Count;
                foreach (TimeSeries ts in tses)
                {
                    // Each sample adds four list lines ending with a blank separator, so three
                    // samples give twelve entries.
                    listBoxTimeSeries.Items.AddRange(new object[]{
                        "Channel: " + ts.channel,
                        "Time: " + ts.time.ToShortDateString() + "  " + ts.time.ToLongTimeString(),
                        "Value: " + ts.value.ToString(),
                        ""
                    });
                }
            }

        }

        private void cmbUpdateInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reports the edit to the base class, then shows the time picker only when the daily
            // option is selected.
            ValueChanged();

            dtpUpdateTime.Visible = (cmbUpdateInterval.SelectedIndex == cmbUpdateInterval.Items.Count - 1);
        }

        private void dtpUpdateTime_ValueChanged(object sender, EventArgs e)
        {
            // Both value changes and key presses in the picker are reported as edits.
            ValueChanged();
        }

        private void dtpUpdateTime_KeyDown(object sender, KeyEventArgs e)
        {
            ValueChanged();
        }
    }
}
