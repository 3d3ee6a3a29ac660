/*
 * Shows one register's address, name, type and description as labels and lets the user type a new
 * value. The constructor builds the regInfo field from the RegInfo passed in. Both write buttons
 * go through CloseWithValue, which trims the text and checks it with IsValidValue, and only then
 * stores it in that field and sets the result. Cancel closes through the button's DialogResult and
 * the form's CancelButton, so the field's value stays as it was built.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using Define.UICommon;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Edits the value of one register of RegisterEdit's list. regInfo is a copy carrying the new
    /// value. The dialog closes with OK (write) or Yes (write and save to flash) once the value
    /// fits the register's type, or with Cancel.
    /// </summary>
    public class RegMod : Form
    {
        public RegInfo regInfo;

        public RegMod(RegInfo regInfo)
        {
            InitializeComponent();
            // The parameter shadows the field, so the label and text-box assignments below read
            // the object passed in, not the field.
            this.regInfo = new RegInfo(regInfo);

            lblAddressVal.Text = regInfo.regAddress.ToString();
            lblNameVal.Text = regInfo.name;
            lblTypeVal.Text = regInfo.regType.ToString();
            lblDescriptionVal.Text = regInfo.description;
            txtValue.Text = regInfo.value;
        }

        #region Methods

        /// <summary>
        /// True when the text is a value of the register's type, in the form RegisterEdit encodes.
        /// </summary>
        private bool IsValidValue(string text)
        {
            // The out variables only receive the parsed number; only the success flag is used.
            byte u8; sbyte s8; ushort u16; short s16; uint u32; int s32; float f32;
            switch (regInfo.regType)
            {
                // Out-of-range text fails: "256" is rejected for U8, and "-1" is rejected for
                // every unsigned type.
                case RegType.U8: return byte.TryParse(text, out u8);
                case RegType.S8: return sbyte.TryParse(text, out s8);
                case RegType.U16: return ushort.TryParse(text, out u16);
                case RegType.S16: return short.TryParse(text, out s16);
                case RegType.U32: return uint.TryParse(text, out u32);
                case RegType.S32: return int.TryParse(text, out s32);
                // Floats are read in the current culture, so the decimal separator is the user's
                // own.
                case RegType.F32: return float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out f32);
            }
            // A type not listed here never validates, so a register of that type can't be written
            // from this dialog.
            return false;
        }

        private void CloseWithValue(DialogResult result)
        {
            string text = txtValue.Text.Trim();
            if (!IsValidValue(text))
            {
                // Returning keeps the dialog open with the text as typed, so the user can correct
                // it.
                MyMessageBox.Show("\"" + text + "\" is not a valid " + regInfo.regType + " value.", MyMessageBox.Icons.EXCLAMATION);
                return;
            }

            regInfo.value = text;
            DialogResult = result;
            Close();
        }

        #endregion Methods

        #region UI Events

        private void btnWrite_Click(object sender, EventArgs e)
        {
            CloseWithValue(DialogResult.OK);
        }

        private void btnWriteFlash_Click(object sender, EventArgs e)
        {
            CloseWithValue(DialogResult.Yes);
        }

        #endregion UI Events

        #region Windows Form Designer generated code

        private Label lblAddress;
        private Label lblAddressVal;
        private Label lblName;
        private Label lblNameVal;
        private Label lblType;
        private Label lblTypeVal;
        private Label lblDescription;
        private Label lblDescriptionVal;
        private Label lblValue;
        private TextBox txtValue;
        private Button btnWrite;
        private Button btnWriteFlash;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblAddressVal = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblNameVal = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.lblTypeVal = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblDescriptionVal = new System.Windows.Forms.Label();
            this.lblValue = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnWriteFlash = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(12, 12);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(80, 16);
            this.lblAddress.TabIndex = 0;
            this.lblAddress.Text = "Register:";
            // 
            // lblAddressVal
            // 
            this.lblAddressVal.Location = new System.Drawing.Point(98, 12);
            this.lblAddressVal.Name = "lblAddressVal";
            this.lblAddressVal.Size = new System.Drawing.Size(250, 16);
            this.lblAddressVal.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 34);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(80, 16);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Name:";
            // 
            // lblNameVal
            // 
            this.lblNameVal.Location = new System.Drawing.Point(98, 34);
            this.lblNameVal.Name = "lblNameVal";
            this.lblNameVal.Size = new System.Drawing.Size(250, 16);
            this.lblNameVal.TabIndex = 3;
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(12, 56);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(80, 16);
            this.lblType.TabIndex = 4;
            this.lblType.Text = "Type:";
            // 
            // lblTypeVal
            // 
            this.lblTypeVal.Location = new System.Drawing.Point(98, 56);
            this.lblTypeVal.Name = "lblTypeVal";
            this.lblTypeVal.Size = new System.Drawing.Size(250, 16);
            this.lblTypeVal.TabIndex = 5;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 78);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(80, 16);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Description:";
            // 
            // lblDescriptionVal
            // 
            this.lblDescriptionVal.Location = new System.Drawing.Point(98, 78);
            this.lblDescriptionVal.Name = "lblDescriptionVal";
            this.lblDescriptionVal.Size = new System.Drawing.Size(250, 44);
            this.lblDescriptionVal.TabIndex = 7;
            // 
            // lblValue
            // 
            this.lblValue.Location = new System.Drawing.Point(12, 131);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(80, 16);
            this.lblValue.TabIndex = 8;
            this.lblValue.Text = "Value:";
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(98, 128);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(150, 20);
            this.txtValue.TabIndex = 9;
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(12, 162);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 23);
            this.btnWrite.TabIndex = 10;
            this.btnWrite.Text = "Write";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnWriteFlash
            // 
            this.btnWriteFlash.Location = new System.Drawing.Point(93, 162);
            this.btnWriteFlash.Name = "btnWriteFlash";
            this.btnWriteFlash.Size = new System.Drawing.Size(174, 23);
            this.btnWriteFlash.TabIndex = 11;
            this.btnWriteFlash.Text = "Write && Save to Flash";
            this.btnWriteFlash.UseVisualStyleBackColor = true;
            this.btnWriteFlash.Click += new System.EventHandler(this.btnWriteFlash_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 162);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RegMod
            // 
            this.AcceptButton = this.btnWrite;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 197);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.lblAddressVal);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblNameVal);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblTypeVal);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblDescriptionVal);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnWriteFlash);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegMod";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modify Register";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
