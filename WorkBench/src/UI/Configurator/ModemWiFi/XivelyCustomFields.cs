/*
 * Builds a fixed-width dialog whose rows are stacked from the top by AddRow, which moves the
 * shared y offset down by 26 for each row. PlaceButtons then puts OK and Cancel 10 pixels below
 * the last row and sets the client height to fit them. The five-argument constructor lays out the
 * name, site, unit ID and coordinates from the DeviceProperty values. The seven-argument one runs
 * that constructor first, then appends the ModemApnAndTechPh panel at the current y and places the
 * buttons again below it. SaveInfo checks the coordinates before it writes anything, but it checks
 * the provider only after the other fields are written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WorkBench.DataClasses;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    /// <summary>
    /// The dialog Xively opens before it adds the device to the account: the custom fields the
    /// device is registered with (name, site, unit ID, location and, for a modem, the provider and
    /// technician's number). SaveInfo writes them into Statix.deviceAlt.
    /// </summary>
    public class XivelyCustomFields : Form
    {
        TextBox txtDevName = new TextBox();
        TextBox txtSiteName = new TextBox();
        NumericUpDown numDevID = new NumericUpDown();
        TextBox txtLatitude = new TextBox();
        TextBox txtLongitude = new TextBox();
        /// <summary>
        /// Only created for a modem; null otherwise.
        /// </summary>
        ModemApnAndTechPh apnAndTechPh = null;
        Button btnOK = new Button();
        Button btnCancel = new Button();
        /// <summary>
        /// Next free vertical position for a row; AddRow and the modem constructor move it down,
        /// and PlaceButtons reads it.
        /// </summary>
        int y = 15;

        public XivelyCustomFields(string devName, DeviceProperty<string> siteName, DeviceProperty<short> devID,
            DeviceProperty<string> latitude, DeviceProperty<string> longitude)
        {
            this.Text = "Xively Device Details";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = this.MinimizeBox = false;
            // The width of 380 is kept, but PlaceButtons replaces the height once the rows are in.
            this.ClientSize = new Size(380, 200);

            // The name is written to 15 registers with a terminating NUL.
            txtDevName.MaxLength = 29;
            txtDevName.Text = devName;
            AddRow("Device Name", txtDevName);
            siteName.SetupTextBoxValueAndMaxLength(txtSiteName);
            AddRow("Site Name", txtSiteName);
            devID.SetupNumericWithValueAndDefaultLimits(numDevID);
            AddRow("Unit ID", numDevID);
            latitude.SetupTextBoxValueAndMaxLength(txtLatitude);
            AddRow("Latitude", txtLatitude);
            longitude.SetupTextBoxValueAndMaxLength(txtLongitude);
            AddRow("Longitude", txtLongitude);

            btnOK.Text = "OK";
            // With DialogResult set, a click on either button closes the modally shown dialog with
            // that result, and AcceptButton and CancelButton tie the buttons to Enter and Esc.
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Parent = btnCancel.Parent = this;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            // For a form without a modem this is the final layout; the modem constructor calls
            // PlaceButtons again after adding its panel.
            PlaceButtons();
        }

        public XivelyCustomFields(string devName, DeviceProperty<string> siteName, DeviceProperty<short> devID,
            DeviceProperty<string> latitude, DeviceProperty<string> longitude, DeviceProperty<string> maintPhNum, string domain)
            : this(devName, siteName, devID, latitude, longitude)
        {
            // The base constructor has already run here, so y sits below the Longitude row: 15 + 5
            // × 26 = 145.
            apnAndTechPh = new ModemApnAndTechPh();
            apnAndTechPh.Location = new Point(0, y);
            apnAndTechPh.Parent = this;
            apnAndTechPh.LoadInfo(domain, maintPhNum);
            y += apnAndTechPh.Height;
            // Called again so that the buttons move below the panel and the form grows by the
            // panel's height.
            PlaceButtons();
        }

        /// <summary>
        /// Copies the fields into Statix.deviceAlt. Returns false with err set when a coordinate
        /// is not a number or, for a modem, no provider is chosen.
        /// </summary>
        public bool SaveInfo(ref string err)
        {
            // Runs before any field is written, so a bad coordinate leaves deviceAlt as it was.
            if (!PluginBase.ValidateCoordinate(txtLatitude.Text) || !PluginBase.ValidateCoordinate(txtLongitude.Text))
            {
                err = "Latitude and longitude must be decimal numbers, e.g., 36.1234567";
                return false;
            }

            Device alt = Statix.deviceAlt;
            alt.devName = txtDevName.Text;
            alt.pluginBase.siteName.value = txtSiteName.Text;
            alt.pluginBase.devID.SaveValueFromNumBox(numDevID);
            alt.latitude.value = txtLatitude.Text;
            alt.longitude.value = txtLongitude.Text;

            // Only the modem constructor creates the panel, so the provider check is skipped for
            // other devices.
            if (apnAndTechPh != null)
            {
                ModemData modemDataAlt = alt.modemData;
                // By this point the name, site, unit ID and coordinates have already been
                // assigned, so returning false here leaves those changes in place.
                if (!apnAndTechPh.SaveInfo(ref modemDataAlt))
                {
                    err = "Select the country and mobile service provider";
                    return false;
                }
            }
            return true;
        }

        void AddRow(string label, Control control)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Text = label;
            // The label sits 3 pixels below the control's top edge so its text lines up with the
            // text in the box.
            lbl.Location = new Point(17, y + 3);
            lbl.Parent = this;
            control.Location = new Point(145, y);
            // Every control gets the same 161 × 20 size, whatever its type.
            control.Size = new Size(161, 20);
            control.Parent = this;
            y += 26;
        }

        void PlaceButtons()
        {
            // With the default 75-pixel button width and the 380 width, Cancel goes to x 281 and
            // OK to x 200, both at y + 10.
            btnCancel.Location = new Point(this.ClientSize.Width - btnCancel.Width - 24, y + 10);
            btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, y + 10);
            // The height ends 12 pixels below OK; for five rows that gives 155 + 23 + 12 = 190.
            this.ClientSize = new Size(this.ClientSize.Width, btnOK.Bottom + 12);
        }
    }
}
