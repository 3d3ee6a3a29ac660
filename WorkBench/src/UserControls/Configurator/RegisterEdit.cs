/*
 * Lists a connected device's registers with their live values and lets the user write new ones.
 * Populate picks a register-definition file from Statix.filePath_Reg by Statix.device.deviceType
 * and parses it into RegInfo entries with the A51 or TXT parser. It then reads each register
 * through TcpRtuWrap and binds the result to a grid. Double-clicking a Value cell opens RegMod,
 * converts the entered text back into one or two 16-bit words and writes them, optionally
 * committing to flash. ToggleComms is raised with false before each batch of register reads or
 * writes and with true afterward, and listRegInfo shares row order with the grid's DataTable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;

using Define.ModbusMaster;
using Define.UICommon;

using WorkBench.ComClasses;

using Define.Utilities;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    public class RegisterEdit : Form
    {
        #region event handlers
        //Begin event handler for opening/closing stream
        public event EventHandler<Define.Utilities.EventArgs<bool>> ToggleComms;
        //End event handlers
        #endregion

        #region private members
        private enum FileType { A51, TXT };
        /// <summary>
        /// Reset to A51 at each populate; it decides whether the table gets a Name column and
        /// whether each row carries a name.
        /// </summary>
        private FileType fileType = FileType.A51;
        /// <summary>
        /// Entry i matches row i of the grid's DataTable, which CellClick relies on to find the
        /// register behind a clicked row.
        /// </summary>
        private List<RegInfo> listRegInfo = new List<RegInfo>();
        /// <summary>
        /// Created in code rather than by the designer; each populate places it on a freshly added
        /// tab.
        /// </summary>
        private DataGridView dgvPopMain = new DataGridView();
        #endregion

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public RegisterEdit()
        {
            InitializeComponent();
            dgvPopMain.CellDoubleClick += new DataGridViewCellEventHandler(dgvPopMain_CellDoubleClick);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Raises ToggleComms only when something is subscribed, passing false before a batch of
        /// register traffic and true after it.
        /// </summary>
        private void ToggleCommunication(bool toggleOn)
        {
            if (ToggleComms != null)
                ToggleComms(this, new Define.Utilities.EventArgs<bool>(toggleOn));
        }

        /// <summary>
        /// The first file from GetFiles whose path contains the substring for the current device
        /// type and the right extension wins. Contains tests the whole returned path, not only the
        /// file name. Only the Sentry_Display branch switches to the TXT parser.
        /// </summary>
        private void btnPopulate_Click(object sender, System.EventArgs e)
        {
            string filename = "";
            fileType = FileType.A51;

            //find the file to open
            try
            {
                foreach (string s in Directory.GetFiles(Statix.filePath_Reg))
                {
                    if (Statix.device.deviceType == Define.ProductInfo.DeviceType.GF40 && s.Contains("GF40") && s.Contains(".a51"))
                    {
                        filename = s;
                        break;
                    }
                    else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.Display_G2 && s.Contains("Sentry_Display") && s.Contains(".txt"))
                    {
                        filename = s;
                        fileType = FileType.TXT;
                        break;
                    }
                    else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.P2P_INPUT && s.Contains("P2P") && s.Contains(".a51"))
                    {
                        filename = s;
                        break;
                    }
                    else if ((Statix.device.deviceType == Define.ProductInfo.DeviceType.Loop || Statix.device.deviceType == Define.ProductInfo.DeviceType.RemoteModem) && s.Contains("LoopPwdA2D") && s.Contains(".a51"))
                    {
                        filename = s;
                        break;
                    }
                    else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.FourWireRemote && s.Contains("4wireA2D") && s.Contains(".a51"))
                    {
                        filename = s;
                        break;
                    }
                    else if ((Statix.device.deviceType == Define.ProductInfo.DeviceType.Split || Statix.device.deviceType == Define.ProductInfo.DeviceType.HighCurrentCouplers) && s.Contains("HMA2D") && s.Contains(".a51"))
                    {
                        filename = s;
                        break;
                    }
                }

                // No match returns before the cursor, progress bar and ToggleComms are touched, so
                // nothing needs restoring.
                if (filename == "")
                {
                    MyMessageBox.Show("No register list found for the " + Statix.device.modelName);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;

                string[] allLines = File.ReadAllLines(filename);
                // A fresh list drops entries from an earlier populate; the grid's row indexes must
                // line up with it.
                listRegInfo = new List<RegInfo>();
                if (fileType == FileType.A51)
                    ProcessFile_A51(allLines, ref listRegInfo);
                else
                    ProcessFile_Txt(allLines, ref listRegInfo);
                
                // Communication is switched off while PopulateDataTable reads every register; the
                // lines after the catch turn it back on whether populating succeeded or threw.
                ToggleCommunication(false);
                pbarPopulate.Visible = true;
                pbarPopulate.Value = 6;

                DataTable dt = null;
                if (PopulateDataTable(listRegInfo, ref dt))
                {
                    // Clearing removes the designer's empty tabPage1 too, leaving one page that
                    // hosts dgvPopMain.
                    tabCtrlPopulate.TabPages.Clear();
                    tabCtrlPopulate.TabPages.Add("Input Registers");
                    tabCtrlPopulate.TabPages[0].Controls.Add(dgvPopMain);
                    dgvPopMain.Dock = DockStyle.Fill;
                    dgvPopMain.DataSource = dt;
                    
                }
                else
                    MyMessageBox.Show("Error reading registers", MyMessageBox.Icons.CROSS);
            }
            catch (Exception)
            {
                MyMessageBox.Show("Error process reg file for the " + Statix.device.modelName);
            }

            this.Cursor = Cursors.Default;
            pbarPopulate.Value = 0;
            pbarPopulate.Visible = false;
            ToggleCommunication(true);
        }

        /// <summary>
        /// Keeps trimmed lines that start with db and expects each to read db name, type ; address
        /// = description. Example: db SPEED, 02; 41 = Fan speed gives name SPEED, type from 02,
        /// address 40 and description Fan speed. Lines without a comma, semicolon or equals sign, a
        /// name of 0, or a description of not used are skipped.
        /// </summary>
        private bool ProcessFile_A51(string[] allLines, ref List<RegInfo> listRegInfo)
        {
            List<string> lines = new List<string>();
            foreach (string line in allLines)
            {
                string lineTrim = line.Trim();
                if (lineTrim.Length > 1)
                {
                    string init = lineTrim.Substring(0, 2);
                    if (init == "db")
                        lines.Add(lineTrim);
                }
            }

            for (int i = 0; i < lines.Count; i++)
            {
                RegInfo regInfo = new RegInfo();

                // Drops the two-character db prefix before splitting on the comma.
                string s1 = lines[i].Substring(2, lines[i].Length - 2).Trim();
                int comma = s1.IndexOf(",");

                if (comma == -1)
                    continue;
                regInfo.name = s1.Substring(0, comma);
                if (regInfo.name == "0")
                    continue;
                s1 = s1.Substring(comma + 1, s1.Length - comma - 1).Trim();

                int space = s1.IndexOf(";");
                if (space == -1)
                    continue;
                string[] splits = s1.Split(';');
                if (splits.Length < 2)
                    continue;
                regInfo.regType = GetRegTypeFromA51(splits[0].Trim());

                s1 = splits[1].Trim();
                splits = s1.Split('=');
                if (splits.Length < 2)
                    continue;
                // The stored address is the file's number minus one. Convert.ToInt32 throws on
                // non-numeric text and nothing here catches it, so the exception reaches
                // btnPopulate_Click and ends the whole populate.
                regInfo.regAddress = Convert.ToInt32(splits[0].Trim()) - 1;
                regInfo.description = splits[1].Trim();

                if (regInfo.description == "not used")
                    continue;

                listRegInfo.Add(regInfo);
            }
            return true;
        }

        /// <summary>
        /// Each line is split at its first three spaces into address, type name, access and
        /// description, and only lines whose access is R.W. are kept. Example: 12 U16 R.W. Baud
        /// rate gives b1 = 2, b2 = 6, b3 = 11, address 11, type text U16 and description Baud rate.
        /// </summary>
        private bool ProcessFile_Txt(string[] allLines, ref List<RegInfo> listRegInfo)
        {
            foreach (string line in allLines)
            {
                try
                {
                    RegInfo regInfo = new RegInfo();
                    // A line with fewer than three spaces gets an index of -1, which makes a
                    // Substring below throw, and the catch skips that line.
                    int b1 = line.IndexOf(' ');
                    int b2 = line.IndexOf(' ', b1 + 1);
                    int b3 = line.IndexOf(' ', b2 + 1);

                    string s1 = line.Substring(0, b1);
                    string s2 = line.Substring(b1 + 1, b2 - b1 - 1);
                    string s3 = line.Substring(b2 + 1, b3 - b2 - 1);
                    string desc = line.Substring(b3 + 1, line.Length - b3 - 1);

                    if (s3 != "R.W.")
                        continue;

                    regInfo.regAddress = Convert.ToInt32(s1) - 1;
                    regInfo.regType = s2.ParseEnum<RegType>();
                    regInfo.description = desc;
                    listRegInfo.Add(regInfo);
                }
                catch (Exception)
                {
                    //do nothing if does not follow the standard format required
                }
            }
            return true;
        }

        private bool ProcessFile_H(string[] allLines, ref List<RegInfo> listRegInfo)
        {
            foreach (string line in allLines)
            {
                try
                {
                    RegInfo regInfo = new RegInfo();
                    string find1 = "#define";
                    if (line.Substring(0, find1.Length) != find1)
                        continue;
                    string[] split = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    regInfo.name = split[1].Trim();
                    regInfo.regAddress = Convert.ToInt32(split[2].Trim());
                    regInfo.regType = RegType.U16;
                    listRegInfo.Add(regInfo);
                }
                catch
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Only the second character of the code is read, so 02 and x2 both map to U16. A code
        /// shorter than two characters throws inside the try, and that case, 6, or any unlisted
        /// character all give RegType.NULL.
        /// </summary>
        private RegType GetRegTypeFromA51(string a51Encoding)
        {
            try
            {
                switch (a51Encoding.Substring(1, 1))
                {
                    case "0":
                        return RegType.U8;
                    case "1":
                        return RegType.S8;
                    case "2":
                        return RegType.U16;
                    case "3":
                        return RegType.S16;
                    case "4":
                        return RegType.U32;
                    case "5":
                        return RegType.S32;
                    case "6":
                        return RegType.NULL;
                    case "7":
                        return RegType.F32;
                }
            }
            catch
            {
            }
            return RegType.NULL;
        }

        /// <summary>
        /// RegType.NULL and any unlisted type fall through to an empty string, which leaves the
        /// Data Type cell blank.
        /// </summary>
        private string GetRegTypeDisplayName(RegType regType)
        {
            switch (regType)
            {
                case RegType.U8:
                    return "8-bit Unsigned";
                case RegType.S8:
                    return "8-bit Signed";
                case RegType.U16:
                    return "16-bit Unsigned";
                case RegType.S16:
                    return "16-bit Signed";
                case RegType.U32:
                    return "32-bit Unsigned";
                case RegType.S32:
                    return "32-bit Signed";
                case RegType.F32:
                    return "32-bit Float";
            }
            return "";
        }

        /// <summary>
        /// Column order here must match the order values are added to objList below, with Name
        /// present only for A51 files. Registers are read one request at a time, one word per
        /// register or two for 32-bit types. The first failed read returns false; the caller then
        /// shows an error and does not bind dt.
        /// </summary>
        private bool PopulateDataTable(List<RegInfo> listRegInfo, ref DataTable dt)
        {
            dt = new DataTable();
            dt.Columns.Add("Register", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            if (fileType == FileType.A51)
                dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Desc", typeof(string));
            dt.Columns.Add("Data Type", typeof(string));

            for (int i = 0; i < listRegInfo.Count; i++)
            {
                RegInfo regInfo = listRegInfo[i];

                int len = 1;
                if (regInfo.regType == RegType.F32 || regInfo.regType == RegType.U32 || regInfo.regType == RegType.S32)
                    len = 2;

                ushort[] data = null;
                if (!TcpRtuWrap.ReadRegisterBlock(ref data, regInfo.regAddress, len))
                    return false;

                string strVal = "";

                // A RegType.NULL entry matches no case, so its Value cell stays empty.
                switch (regInfo.regType)
                {
                    case RegType.U8:
                        strVal = data[0].ToString();
                        break;
                    case RegType.S8:
                        // The byte cast keeps only the low 8 bits of the word, so 0x01FF becomes
                        // 0xFF before the signed conversion.
                        strVal = MyConvert.U8_to_S8((byte)data[0]).ToString();
                        break;
                    case RegType.U16:
                        strVal = data[0].ToString();
                        break;
                    case RegType.S16:
                        strVal = MyConvert.U16_to_S16(data[0]).ToString();
                        break;
                    case RegType.U32:
                        strVal = MyConvert.TwoU16s_to_U32(data).ToString();
                        break;
                    case RegType.S32:
                        strVal = MyConvert.TwoU16s_to_S32(data).ToString();
                        break;
                    case RegType.F32:
                        strVal = MyConvert.TwoU16s_to_Float(data).ToString();
                        break;
                }

                // Stored in the list as well, so the entry later passed to RegMod carries the
                // value just read.
                listRegInfo[i].value = strVal;

                List<object> objList = new List<object>();
                objList.Add(regInfo.regAddress.ToString());
                objList.Add(strVal);
                if (fileType == FileType.A51)
                    objList.Add(regInfo.name);
                objList.Add(regInfo.description);
                objList.Add(GetRegTypeDisplayName(regInfo.regType));
                dt.Rows.Add(objList.ToArray());
            }
            return true;
        }

        private void dgvPopMain_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            CellClick(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Maps the grid row to its bound table row, whose index matches the order
        /// PopulateDataTable added rows to listRegInfo.
        /// </summary>
        private void CellClick(int rowIndex, int colIndex)
        {
            // A double-click on the column header reports row -1 and is ignored.
            if (rowIndex < 0)
                return;

            // Value is column 1 in both layouts, since Register is always first; other columns are
            // read-only here.
            if (colIndex != 1)
            {
                MyMessageBox.Show("You can only alter the \"Value\" column", MyMessageBox.Icons.CROSS);
                return;
            }

            // Going through the bound DataRow keeps the mapping right when the grid is sorted,
            // because the table's own row order does not change.
            DataRow dataRow = ((DataRowView)dgvPopMain.Rows[rowIndex].DataBoundItem).Row;
            int listIndex = dataRow.Table.Rows.IndexOf(dataRow);
            RegInfo regInfo = listRegInfo[listIndex];

            RegMod regMod = new RegMod(regInfo);
            DialogResult dr = regMod.ShowDialog();
            // OK writes the value, Yes writes it and then commits to flash, and any other result
            // leaves the device untouched.
            if (dr != DialogResult.OK && dr != DialogResult.Yes)
                return;

            this.Cursor = Cursors.WaitCursor;
            ToggleCommunication(false);

            string strVal = regMod.regInfo.value;

            ushort[] data = null;
            // Turns the entered text back into one or two 16-bit words, mirroring the decoding in
            // PopulateDataTable; data.Length then gives the register count. A RegType.NULL entry
            // leaves data null and shows the error below.
            switch (regInfo.regType)
            {
                case RegType.U8:
                    // Convert.ToUInt16 accepts 0 to 65535; text outside that range or not a number
                    // throws.
                    data = new ushort[] { Convert.ToUInt16(strVal) };
                    break;
                case RegType.S8:
                    data = new ushort[] { MyConvert.S8_to_U8(Convert.ToSByte(strVal)) };
                    break;
                case RegType.U16:
                    data = new ushort[] { Convert.ToUInt16(strVal) };
                    break;
                case RegType.S16:
                    data = new ushort[] { MyConvert.S16_to_U16(Convert.ToInt16(strVal)) };
                    break;
                case RegType.U32:
                    data = MyConvert.U32_to_TwoU16s(Convert.ToUInt32(strVal));
                    break;
                case RegType.S32:
                    data = MyConvert.S32_to_TwoU16s(Convert.ToInt32(strVal));
                    break;
                case RegType.F32:
                    data = MyConvert.Float_to_TwoU16s(Convert.ToSingle(strVal));
                    break;
            }

            if (data == null)
            {
                MyMessageBox.Show("Error writing value", MyMessageBox.Icons.CROSS);
            }
            else if (!TcpRtuWrap.WriteRegisterBlock(regInfo.regAddress, data.Length, data))
            {
                MyMessageBox.Show("Error writing value", MyMessageBox.Icons.CROSS);
            }
            else
            {
                // Flash is written only after the register write succeeded.
                if (dr == DialogResult.Yes)
                    Config_ReadWrites.WriteFlashAndFinalize();

                //change text in display
                dgvPopMain.Rows[rowIndex].Cells[1].Value = strVal;
                Helper.InvalidateAndRefreshControl(dgvPopMain);
                dgvPopMain.RefreshEdit();
                // The list entry gets the written text, matching the grid cell set above, without
                // re-reading the device.
                listRegInfo[listIndex].value = strVal;
            }

            this.Cursor = Cursors.Default;
            ToggleCommunication(true);
        }
        #endregion

        #region designer generated
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this hooks btnPopulate to btnPopulate_Click; tabPage1 is a placeholder
        /// that the first populate clears.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabCtrlPopulate = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pbarPopulate = new System.Windows.Forms.ProgressBar();
            this.btnPopulate = new System.Windows.Forms.Button();
            this.tabCtrlPopulate.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlPopulate
            // 
            this.tabCtrlPopulate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrlPopulate.Controls.Add(this.tabPage1);
            this.tabCtrlPopulate.Location = new System.Drawing.Point(3, 32);
            this.tabCtrlPopulate.Name = "tabCtrlPopulate";
            this.tabCtrlPopulate.SelectedIndex = 0;
            this.tabCtrlPopulate.Size = new System.Drawing.Size(604, 391);
            this.tabCtrlPopulate.TabIndex = 16;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(596, 365);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pbarPopulate
            // 
            this.pbarPopulate.Location = new System.Drawing.Point(84, 5);
            this.pbarPopulate.Name = "pbarPopulate";
            this.pbarPopulate.Size = new System.Drawing.Size(205, 23);
            this.pbarPopulate.TabIndex = 15;
            this.pbarPopulate.Visible = false;
            // 
            // btnPopulate
            // 
            this.btnPopulate.Location = new System.Drawing.Point(3, 3);
            this.btnPopulate.Name = "btnPopulate";
            this.btnPopulate.Size = new System.Drawing.Size(75, 23);
            this.btnPopulate.TabIndex = 14;
            this.btnPopulate.Text = "Populate";
            this.btnPopulate.UseVisualStyleBackColor = true;
            this.btnPopulate.Click += new System.EventHandler(this.btnPopulate_Click);
            // 
            // RegisterEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(611, 427);
            this.Controls.Add(this.tabCtrlPopulate);
            this.Controls.Add(this.pbarPopulate);
            this.Controls.Add(this.btnPopulate);
            this.Name = "RegisterEdit";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Register Edit";
            this.tabCtrlPopulate.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        private TabControl tabCtrlPopulate;
        private TabPage tabPage1;
        private ProgressBar pbarPopulate;
        private Button btnPopulate;
        #endregion
    }
}
