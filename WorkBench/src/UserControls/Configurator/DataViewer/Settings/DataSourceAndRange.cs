/*
 * Settings page that chooses the data viewer's source: the connected device or a source in the
 * database. The constructor lists every source with its sample count and selects the requested
 * one, or the first if there is no match. It fills the From and To pickers from the range stored
 * for the selected source, and changing the selection reloads them. OK records the choice in
 * sourceType. For a database source it also saves the range and keeps the chosen DataSource in
 * offlineDataSource. For the device it sets returnToConnectionScreen when in sim mode or not
 * connected. Both buttons close the host form through FindForm, so the page must sit on a Form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator.DataViewer.Settings
{
    /// <summary>
    /// Picks the viewer's data source: the connected device, or a source stored in the database
    /// with the time range to show. Choosing the device while none is connected asks for the
    /// connection screen instead.
    /// </summary>
    public class DataSourceAndRange : UserControl
    {
        public event EventHandler ConnectNowClicked;

        /// <summary>
        /// The host reads this after OK. True means the device option was chosen while in sim mode
        /// or without a connection.
        /// </summary>
        public bool returnToConnectionScreen = false;
        public DVSourceType sourceType;
        public DataSource offlineDataSource;

        private RadioButton rbOnline = new RadioButton { Text = "Connected device", AutoSize = true, Location = new Point(12, 12) };
        private RadioButton rbOffline = new RadioButton { Text = "Database", AutoSize = true, Location = new Point(12, 40) };
        private ListBox lstSources = new ListBox { Bounds = new Rectangle(30, 64, 398, 120) };
        private DateTimePicker dtpFrom = new DateTimePicker();
        private DateTimePicker dtpTo = new DateTimePicker();
        /// <summary>
        /// Kept in the same order as lstSources.Items, so a list index is also an index into this
        /// list.
        /// </summary>
        private List<DataSource> dataSources;

        public DataSourceAndRange(DVSourceType sourceType, int selectDataSourceID)
        {
            this.sourceType = sourceType;
            this.Size = new Size(440, 290);
            this.BackColor = Color.White;

            dataSources = DBMethods.GetAllDataSourcesWithSampleCount();
            foreach (DataSource source in dataSources)
            {
                lstSources.Items.Add(source.dataSourceName + " (" + string.Format("{0:n0}", source.sampleCount) + " samples)");
                if (source.dataSourceID == selectDataSourceID)
                    lstSources.SelectedIndex = lstSources.Items.Count - 1;
            }
            // If no ID matched, the first item is selected. An empty list leaves nothing selected,
            // and the database option's OK then does nothing.
            if (lstSources.SelectedIndex < 0 && lstSources.Items.Count > 0)
                lstSources.SelectedIndex = 0;
            // Hooked after the starting selection is made, so that selection does not trigger a
            // reload. LoadRange is called once directly further down.
            lstSources.SelectedIndexChanged += delegate { LoadRange(); };

            // Unticked range ends mean no limit; they are stored as 1 January 1900.
            int y = 194;
            foreach (DateTimePicker dtp in new DateTimePicker[] { dtpFrom, dtpTo })
            {
                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = "yyyy-MM-dd HH:mm:ss";
                dtp.ShowCheckBox = true;
                dtp.Bounds = new Rectangle(80, y, 200, 20);
                y += 28;
            }
            // Runs after the pickers are set up, because it sets their Checked and Value.
            LoadRange();

            rbOnline.Checked = sourceType == DVSourceType.ONLINE;
            rbOffline.Checked = !rbOnline.Checked;

            LinkLabel lnkConnect = new LinkLabel { Text = "Connect now", AutoSize = true, Location = new Point(160, 14) };
            lnkConnect.LinkClicked += delegate { if (ConnectNowClicked != null) ConnectNowClicked(this, EventArgs.Empty); };
            Button btnOK = new Button { Text = "OK", Bounds = new Rectangle(270, 252, 75, 26) };
            Button btnCancel = new Button { Text = "Cancel", Bounds = new Rectangle(353, 252, 75, 26) };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += delegate { CloseForm(DialogResult.Cancel); };

            this.Controls.AddRange(new Control[] { rbOnline, lnkConnect, rbOffline, lstSources,
                new Label { Text = "From", Location = new Point(30, 197), AutoSize = true }, dtpFrom,
                new Label { Text = "To", Location = new Point(30, 225), AutoSize = true }, dtpTo, btnOK, btnCancel });
        }

        private void LoadRange()
        {
            // 1 January 1900 marks no limit. Both ends keep it when nothing is selected or the
            // database leaves them unchanged.
            DateTime dtFrom = new DateTime(1900, 1, 1), dtTo = dtFrom;
            if (lstSources.SelectedIndex >= 0)
                DBMethods.GetToAndFrom_DBranges(dataSources[lstSources.SelectedIndex].dataSourceID, ref dtFrom, ref dtTo);
            dtpFrom.Checked = dtFrom.Year > 1900;
            dtpTo.Checked = dtTo.Year > 1900;
            // A ticked box shows a stored limit. An unticked one shows today (From) or now (To) as
            // a starting value, and that value is not saved unless the box is ticked.
            dtpFrom.Value = dtpFrom.Checked ? dtFrom : DateTime.Today;
            dtpTo.Value = dtpTo.Checked ? dtTo : DateTime.Now;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbOnline.Checked)
            {
                sourceType = DVSourceType.ONLINE;
                // Sim mode counts as not connected, so the host is asked to go to the connection
                // screen.
                returnToConnectionScreen = Statix.isSimMode || Statix.appState != APPSTATE.CONNECTED;
            }
            else
            {
                if (lstSources.SelectedIndex < 0)
                    return;
                sourceType = DVSourceType.OFFLINE;
                offlineDataSource = dataSources[lstSources.SelectedIndex];
                DateTime noLimit = new DateTime(1900, 1, 1);
                // An unticked picker is saved as the 1900 marker, which is the same value
                // LoadRange reads back as no limit.
                DBMethods.SaveToAndFrom_DBranges(offlineDataSource.dataSourceID, dtpFrom.Checked ? dtpFrom.Value : noLimit, dtpTo.Checked ? dtpTo.Value : noLimit);
            }
            CloseForm(DialogResult.OK);
        }

        private void CloseForm(DialogResult result)
        {
            Form form = this.FindForm();
            form.DialogResult = result;
            form.Close();
        }
    }
}
