/*
 * Downloads a device's data log into a database table and then clears the log, through three pages
 * that share this control's area: start, downloading and success. The pages are stacked at the
 * same spot, and only their visibility changes as the user moves on. Download reads device names
 * and units into shared Statix fields, makes sure the settings rows and the per-device data table
 * exist, and then starts dataLogHelper. Its Complete event either closes the host form with Cancel
 * or stores the log, clears the device and shows the success page. Discard skips the download and
 * goes straight to clearing.
 */
namespace WorkBench.UserControls.Configurator.DataLogDownload
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using Define.UICommon;
    using WorkBench.DataLogReader;
    using Define.Utilities;
    using WorkBench.ComClasses;
    using WorkBench.DataClasses;

    public class DataLogDownload_ContainerUC : UserControl
    {
        private IContainer components;
        private int dataSourceID;
        /// <summary>
        /// Logging channel setup that is written back to the device when the log is cleared.
        /// </summary>
        private List<DataLogTypeInfo> listLogging;

        private DataLogDownload_StartUC startUC = new DataLogDownload_StartUC();
        private DataLogDownloadingUC downloadingUC = new DataLogDownloadingUC();
        private DataLogDownload_SuccessUC successUC = new DataLogDownload_SuccessUC();

        private WorkBench.DataLogReader.DataLogHelper dataLogHelper = new WorkBench.DataLogReader.DataLogHelper();
        /// <summary>
        /// Serial given by the caller; this one, not the Statix.devSerial read during download,
        /// decides whose logged data is reset.
        /// </summary>
        private string serialNumber = "";
        
        public DataLogDownload_ContainerUC(string serialNumber, List<DataLogTypeInfo> listLogging)
        {
            InitializeComponent();

            this.serialNumber = serialNumber;
            this.listLogging = listLogging;

            // All three pages sit at this control's origin, so visibility alone decides which one
            // shows, and the start page comes first.
            startUC.Parent = downloadingUC.Parent = successUC.Parent = this;
            startUC.Location = downloadingUC.Location = successUC.Location = new Point(0, 0);
            startUC.Visible = true;
            downloadingUC.Visible = successUC.Visible = false;

            startUC.CancelClicked += new EventHandler(startUC_CancelClicked);
            startUC.DiscardClicked += new EventHandler(startUC_DiscardClicked);
            startUC.DownloadClicked += new EventHandler(startUC_DownloadClicked);
            downloadingUC.CancelClicked += new EventHandler(downloadingUC_CancelClicked);
            successUC.FinishClicked += new EventHandler(successUC_FinishClicked);

            dataLogHelper.Complete += new EventHandler<Define.Utilities.EventArgs<ReadCompleteData>>(DataLogReader_Complete);
            dataLogHelper.ProgressChanged += new EventHandler<Define.Utilities.EventArgs<ReadProgress>>(DataLogReader_ProgressChanged);
        }

        private void startUC_DownloadClicked(object sender, EventArgs e)
        {
            downloadingUC.Visible = true;
            startUC.Visible = false;
            
            Device.ReadSerialNumber(ref Statix.devSerial);
            Device.ReadDeviceName(ref Statix.devName);

            // Sixteen channel slots and fourteen totalizer slots, indexed by channel number minus
            // one; slots with no matching item stay null.
            string[] devChannelNames = new string[16];
            string[] devTotNames = new string[14];
            string[] devChannelEngUnits = new string[16];
            string[] devTotEngUnits = new string[14];
            

            // Names and units are read from the device only while the device object's flags say
            // they haven't been read yet; otherwise the cached lists are used.
            if (!Statix.device.allNamesHaveBeenRead)
            {
                Statix.device.ReadAllNames(ref Statix.deviceAlt);
            };
            if (!Statix.device.allEngUnitsHaveBeenRead)
            {
                Statix.device.ReadAllEngUnits(ref Statix.deviceAlt);
            }

            foreach (IMDataClass im in Statix.device.listIMdata)
            {
                devChannelNames[im.channelAsInt - 1] = im.name.value;
                devChannelEngUnits[im.channelAsInt - 1] = im.engUnits.value;
            }
            foreach (DIDataClass di in Statix.device.listDIdata)
            {
                devTotNames[di.channelAsInt - 1] = di.name.value;
                devTotEngUnits[di.channelAsInt - 1] = di.engUnits.value;
            }
            foreach (TotDataClass tot in Statix.device.listTotData)
            {
                // Totalizers follow the digital inputs in the same arrays, so totalizer channel 1
                // goes to index 4, right after digital input 4 at index 3.
                devTotNames[tot.channelAsInt - 1 + 4] = tot.name.value;
                devTotEngUnits[tot.channelAsInt - 1 + 4] = tot.engUnits.value;
            }

            if (!DBMethods.CheckIfDeviceExistsInDataViewerSettingsTable(Statix.devSerial))
            {
                DBMethods.InsertNewRowIntoDataViewerSettingsTable(true, Statix.devSerial, Statix.devName);
            }
            // dataSourceID is filled by ref and names the per-device table; for example, id 7
            // gives dataTablePrefix followed by "7".
            DBMethods.GetDataSourceIDForOnlineDevice(Statix.devSerial, ref dataSourceID);

            Statix.tbSourceData_Full = DBMethods.dataTablePrefix + dataSourceID;
            if (!DBMethods.DoesTableExist(Statix.tbSourceData_Full))
            {
                DBMethods.CreateNewDeviceDataTable(Statix.tbSourceData_Full);
            }

            // Updates the online settings row when one exists for this serial and inserts it
            // otherwise, so the serial ends up with a single row.
            if (DBMethods.CheckIfDeviceExistsInOnlineTable(Statix.devSerial))
            {
                DBMethods.UpdateDevNameChannelNamesAndUnits(Statix.devSerial, devChannelNames, devChannelEngUnits,
                    devTotNames, devTotEngUnits);
            }
            else
            {
                DBMethods.InsertNewDeviceIntoOnlineSettingsTable(Statix.devSerial, devChannelNames, devChannelEngUnits,
                   devTotNames, devTotEngUnits);
            }

            // Started only after the data table exists, since the Complete handler inserts into
            // it. A start that fails raises no Complete, so the start page comes back.
            if (!dataLogHelper.Start(PollType.FULL))
            {
                MyMessageBox.Show("Error reading from the device.", MyMessageBox.Icons.CROSS);
                startUC.Visible = true;
                downloadingUC.Visible = false;
            }
        }

        void DataLogReader_Complete(object sender, Define.Utilities.EventArgs<ReadCompleteData> e)
        {
            ReadCompleteData data = e.value;

            if (data.readFailed)
            {
                MyMessageBox.Show("Error reading from the device.", MyMessageBox.Icons.CROSS);
            }
            // A cancelled or failed read closes the dialog with Cancel and leaves the device log
            // as it was.
            if (data.readCancelled || data.readFailed)
            {
                // Expects this control to be hosted two levels below a FormContainer; any other
                // host makes the cast throw.
                FormContainer c = (FormContainer)this.Parent.Parent;
                c.DialogResult = DialogResult.Cancel;
                c.Close();
            }
            else
            {
                DBMethods.InsertDataLogCollectionIntoTable(Statix.tbSourceData_Full, data.dataLogCollection);
                // A download that has been stored in the table goes on to the same clearing step
                // as Discard and then to the success page.
                startUC_DiscardClicked(this, EventArgs.Empty);
            }
            
        }

        void DataLogReader_ProgressChanged(object sender, Define.Utilities.EventArgs<ReadProgress> e)
        {
            ReadProgress data = e.value;

            // The percentage goes straight into the progress bar, so it must lie within the bar's
            // Minimum and Maximum, or WinForms throws.
            downloadingUC.pbar.Value = data.percentage;
            downloadingUC.lblTimeRemaining.Text = data.timeRemaining;
        }

        void startUC_DiscardClicked(object sender, EventArgs e)
        {
            // The device is cleared before the success page is shown, so that page only appears
            // once the clearing calls have returned.
            WriteNewLoggingChannelsAndClearData();

            successUC.Visible = true;
            startUC.Visible = false;
            downloadingUC.Visible = false;
        }

        void startUC_CancelClicked(object sender, EventArgs e)
        {
            FormContainer c = (FormContainer)this.Parent.Parent;
            c.DialogResult = DialogResult.Cancel;
            c.Close();
        }

        void downloadingUC_CancelClicked(object sender, EventArgs e)
        {
            // Only asks the reader to stop; this handler closes nothing, and closing is left to
            // the Complete handler's readCancelled branch.
            dataLogHelper.CancelRead();
        }

        void successUC_FinishClicked(object sender, EventArgs e)
        {
            FormContainer c = (FormContainer)this.Parent.Parent;
            // Finish is the only path in this control that ends the dialog with OK; every other
            // exit sets Cancel.
            c.DialogResult = DialogResult.OK;
            c.Close();
        }

        private void WriteNewLoggingChannelsAndClearData()
        {
            // Writes the new logging channel setup first and then resets the logged data for the
            // serial given to the constructor.
            WorkBench.ComClasses.Config_ReadWrites.WriteLoggingChannels(listLogging);
            dataLogHelper.ResetLoggedData(serialNumber);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DataLogDownload_ContainerUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DataLogDownload_Container";
            this.Size = new System.Drawing.Size(532, 326);
            this.ResumeLayout(false);

        }

    }
}
