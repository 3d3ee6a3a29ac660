/*
 * Edits a 32-point linearisation table held in linData as 32 inputs followed by 32 outputs. A
 * constructor fills linData from an existing list or from a straight line across the range's
 * default zero and span values, and FillGrid shows it. ReadGrid parses the grid back into a fresh
 * array when the table is saved or OK is pressed. Loading a saved table replaces linData and
 * redraws the grid. OK copies the parsed values into linData only when every cell parses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Define.UICommon;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// The linearisation table editor: 32 points, each an input and an output value in raw
    /// counts. linData holds the 32 inputs, then the 32 outputs, the order of the saved tables in
    /// the database (DBMethods lin-table functions). OK closes with DialogResult.OK once every cell
    /// is a whole number in the register range.
    /// </summary>
    public class LinTable : Form
    {
        private const int numPoints = 32;
        /// <summary>
        /// Point i's input is at index i and its output at numPoints + i, the layout FillGrid and
        /// ReadGrid both use.
        /// </summary>
        public short[] linData = new short[2 * numPoints];

        /// <summary>
        /// Edits a table the channel already has.
        /// </summary>
        public LinTable(List<short> listLinTable)
        {
            InitializeComponent();
            // Copies as many values as both lengths allow: a shorter list leaves the remaining
            // entries zero, and extra entries are ignored.
            for (int i = 0; i < linData.Length && i < listLinTable.Count; i++)
                linData[i] = listLinTable[i];
            FillGrid();
        }

        /// <summary>
        /// A channel without a table starts with a straight line over its range: input and output
        /// points evenly spaced from the range's zero to its span.
        /// </summary>
        public LinTable(IMDataClass imData)
        {
            InitializeComponent();
            int zeroIn = 0, spanIn = 0, zeroOut = 0, spanOut = 0;
            ScalingOffsetUC.GetDefaultValues_Span(Statix.device.deviceType, imData.sensorType, imData.sensorRange, ref zeroIn, ref spanIn, ref zeroOut, ref spanOut);
            for (int i = 0; i < numPoints; i++)
            {
                // The long cast keeps the product from overflowing int, and integer division
                // truncates. For example, zeroIn 0 and spanIn 31000 give 1000 * i, so point 31
                // lands exactly on the span.
                linData[i] = ClampToShort(zeroIn + (long)(spanIn - zeroIn) * i / (numPoints - 1));
                linData[numPoints + i] = ClampToShort(zeroOut + (long)(spanOut - zeroOut) * i / (numPoints - 1));
            }
            FillGrid();
        }

        #region Methods

        private static short ClampToShort(long value)
        {
            // The comparison is done in long and only then narrowed, so 40000 becomes 32767
            // instead of wrapping.
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, value));
        }

        private void FillGrid()
        {
            // Clearing first lets this run again after a load without appending a second set of
            // rows.
            dgvLin.Rows.Clear();
            for (int i = 0; i < numPoints; i++)
                dgvLin.Rows.Add((i + 1).ToString(), linData[i].ToString(), linData[numPoints + i].ToString());
        }

        /// <summary>
        /// Reads the grid into values; false, naming the cell, when one is not a whole number from
        /// -32768 to 32767.
        /// </summary>
        private bool ReadGrid(short[] values)
        {
            for (int i = 0; i < numPoints; i++)
            {
                for (int col = 1; col <= 2; col++)
                {
                    short value;
                    // A cell whose Value is null converts to an empty string, so an empty cell
                    // fails TryParse instead of throwing.
                    if (!short.TryParse(Convert.ToString(dgvLin.Rows[i].Cells[col].Value).Trim(), out value))
                    {
                        MyMessageBox.Show("Point " + (i + 1) + ": the " + (col == 1 ? "input" : "output") + " value must be a whole number from -32768 to 32767.", MyMessageBox.Icons.EXCLAMATION);
                        return false;
                    }
                    // Column 1 fills the input half and column 2 the output half. On failure the
                    // array is left part-filled, and both callers discard it.
                    values[(col - 1) * numPoints + i] = value;
                }
            }
            return true;
        }

        private void LoadSavedNames()
        {
            cmbSaved.Items.Clear();
            string[] names = null;
            bool ok = DBMethods.GetLinTableNamesFromDB(ref names);
            if (ok)
                cmbSaved.Items.AddRange(names);
            // The Length check runs only when the read succeeded, so names is not touched after a
            // failed read.
            btnLoad.Enabled = ok && names.Length > 0;
            btnSave.Enabled = ok;
        }

        #endregion Methods

        #region UI Events

        private void LinTable_Load(object sender, EventArgs e)
        {
            LoadSavedNames();
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (cmbSaved.SelectedItem == null)
                return;

            short[] values = null;
            if (!DBMethods.GetLinTableFromDB(cmbSaved.SelectedItem.ToString(), ref values))
            {
                MyMessageBox.Show("The table \"" + cmbSaved.SelectedItem + "\" could not be read.", MyMessageBox.Icons.CROSS);
                return;
            }
            // The grid is redrawn from the loaded array.
            linData = values;
            FillGrid();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string name = txtSaveName.Text.Trim();
            // A name of only spaces trims to empty and is refused.
            if (name == "")
            {
                MyMessageBox.Show("Please enter a name for the table.", MyMessageBox.Icons.EXCLAMATION);
                return;
            }

            short[] values = new short[2 * numPoints];
            if (!ReadGrid(values))
                return;

            if (!DBMethods.WriteLinTableToDB(name, values))
            {
                MyMessageBox.Show("The table could not be saved.", MyMessageBox.Icons.CROSS);
                return;
            }
            // The list is reread so the new name is present before it is selected.
            LoadSavedNames();
            cmbSaved.SelectedItem = name;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so its typed text is in Value when ReadGrid
            // reads it.
            dgvLin.EndEdit();
            short[] values = new short[2 * numPoints];
            if (!ReadGrid(values))
                return;

            // linData changes only after every cell has parsed. Cancel closes through the button's
            // DialogResult without reaching this line.
            linData = values;
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion UI Events

        #region Windows Form Designer generated code

        private DataGridView dgvLin;
        private DataGridViewTextBoxColumn colPoint;
        private DataGridViewTextBoxColumn colInput;
        private DataGridViewTextBoxColumn colOutput;
        private GroupBox grpSaved;
        private ComboBox cmbSaved;
        private Button btnLoad;
        private TextBox txtSaveName;
        private Button btnSave;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.dgvLin = new System.Windows.Forms.DataGridView();
            this.colPoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOutput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpSaved = new System.Windows.Forms.GroupBox();
            this.cmbSaved = new System.Windows.Forms.ComboBox();
            this.btnLoad = new System.Windows.Forms.Button();
            this.txtSaveName = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLin)).BeginInit();
            this.grpSaved.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvLin
            // 
            this.dgvLin.AllowUserToAddRows = false;
            this.dgvLin.AllowUserToDeleteRows = false;
            this.dgvLin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLin.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPoint,
            this.colInput,
            this.colOutput});
            this.dgvLin.Location = new System.Drawing.Point(12, 12);
            this.dgvLin.Name = "dgvLin";
            this.dgvLin.RowHeadersVisible = false;
            this.dgvLin.Size = new System.Drawing.Size(300, 400);
            this.dgvLin.TabIndex = 0;
            // 
            // colPoint
            // 
            this.colPoint.HeaderText = "Point";
            this.colPoint.Name = "colPoint";
            this.colPoint.ReadOnly = true;
            this.colPoint.Width = 60;
            // 
            // colInput
            // 
            this.colInput.HeaderText = "Input";
            this.colInput.Name = "colInput";
            this.colInput.Width = 110;
            // 
            // colOutput
            // 
            this.colOutput.HeaderText = "Output";
            this.colOutput.Name = "colOutput";
            this.colOutput.Width = 110;
            // 
            // grpSaved
            // 
            this.grpSaved.Controls.Add(this.cmbSaved);
            this.grpSaved.Controls.Add(this.btnLoad);
            this.grpSaved.Controls.Add(this.txtSaveName);
            this.grpSaved.Controls.Add(this.btnSave);
            this.grpSaved.Location = new System.Drawing.Point(324, 12);
            this.grpSaved.Name = "grpSaved";
            this.grpSaved.Size = new System.Drawing.Size(200, 110);
            this.grpSaved.TabIndex = 1;
            this.grpSaved.TabStop = false;
            this.grpSaved.Text = "Saved tables";
            // 
            // cmbSaved
            // 
            this.cmbSaved.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSaved.Location = new System.Drawing.Point(10, 20);
            this.cmbSaved.Name = "cmbSaved";
            this.cmbSaved.Size = new System.Drawing.Size(120, 21);
            this.cmbSaved.TabIndex = 0;
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(136, 19);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(55, 23);
            this.btnLoad.TabIndex = 1;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // txtSaveName
            // 
            this.txtSaveName.Location = new System.Drawing.Point(10, 60);
            this.txtSaveName.MaxLength = 50;
            this.txtSaveName.Name = "txtSaveName";
            this.txtSaveName.Size = new System.Drawing.Size(120, 20);
            this.txtSaveName.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(136, 58);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(55, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(368, 389);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(449, 389);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // LinTable
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(536, 424);
            this.Controls.Add(this.dgvLin);
            this.Controls.Add(this.grpSaved);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinTable";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Linearisation Table";
            this.Load += new System.EventHandler(this.LinTable_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLin)).EndInit();
            this.grpSaved.ResumeLayout(false);
            this.grpSaved.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
