/*
 * Lets the user pick a mobile service provider by country and enter a technician's phone number,
 * then copies the chosen provider's settings into modem data. At construction, each subfolder of
 * Statix.filePath_MobileServProv that holds a usable .bas file becomes a country, and each usable
 * .bas file inside it becomes a ModemServiceProvider. The country combo box index is kept in step
 * with the outer list index, and the provider combo box index with the inner one. LoadInfo selects
 * the pair whose domain matches, SaveInfo reads the pair back through those two indices, and the
 * change handlers report edits through ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using WorkBench.DataClasses;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    public class ModemApnAndTechPh : BaseTabClassUC
    {
        #region --- Fields ---

            /// <summary>
            /// The outer index matches cmbCountry's item index, and the inner index matches
            /// cmbServiceProviders' item index for that country. Both combo boxes are filled in the
            /// same order as this list.
            /// </summary>
            private List<List<ModemServiceProvider>> listProvidersByCountry = new List<List<ModemServiceProvider>>();

        #endregion

        #region --- Constructor ---

            public ModemApnAndTechPh()
            {
                InitializeComponent();

                // Removes the empty entry the designer adds, so country item i lines up with
                // listProvidersByCountry[i].
                cmbCountry.Items.Clear();
                cmbServiceProviders.Items.Clear();

                // If the providers folder does not exist, Directory.GetDirectories throws out of
                // this constructor.
                GetAllProvidersInDirectory();
            }

            public bool LoadInfo(string domain, DeviceProperty<string> maintPh)
            {
                // The selection and text set below fire the change handlers, which call
                // ValueChanged. isLoading is raised while they run, and currentUIaltered is
                // cleared at the end.
                isLoading = true;

                // An unmatched domain leaves the previous selections in place, and LoadInfo still
                // returns true.
                MatchServiceProviderAndCountry(domain);

                maintPh.SetupTextBoxValueAndMaxLength(txtMaintPh);
                
                isLoading = false; currentUIaltered = false;
                return true;
            }

            public bool SaveInfo(ref ModemData modemDataAlt)
            {
                // Written before the provider lookup, so the phone number is stored even when this
                // method returns false.
                modemDataAlt.maintPhNum.value = txtMaintPh.Text;

                try
                {
                    // With no country or no provider selected, a SelectedIndex of -1 throws here
                    // and the catch turns it into false. A port that is not a whole number from 0
                    // to 65535 fails the same way.
                    ModemServiceProvider serviceProvider = listProvidersByCountry[cmbCountry.SelectedIndex][cmbServiceProviders.SelectedIndex];

                    modemDataAlt.apn.value = serviceProvider.apn;
                    modemDataAlt.domain.value = serviceProvider.domain;
                    modemDataAlt.smtpServer.value = serviceProvider.smtpServer;
                    modemDataAlt.smtpPort.value = Convert.ToUInt16(serviceProvider.smtpPort);
                    modemDataAlt.maintAPN.value = serviceProvider.maintAPN;
                }
                catch { return false; }

                currentUIaltered = false;
                return true;
            }

            /// <summary>
            /// Searches countries and providers in load order and selects the first provider whose
            /// domain equals the given one exactly.
            /// </summary>
            private bool MatchServiceProviderAndCountry(string domain)
            {
                for (int i = 0; i < listProvidersByCountry.Count; i++)
                {
                    for (int j = 0; j < listProvidersByCountry[i].Count; j++)
                    {
                        ModemServiceProvider check = listProvidersByCountry[i][j];

                        if (domain == check.domain)
                        {
                            // This raises cmbCountry_SelectedIndexChanged only if the index
                            // actually changes, which refills the providers and picks the first
                            // one. The explicit refill below covers the unchanged case, and the
                            // next lines then replace that pick with j.
                            cmbCountry.SelectedIndex = i;

                            // Clear and Add to Service Providers ComboBox and Selected Index
                            cmbServiceProviders.Items.Clear();
                            foreach (ModemServiceProvider mdm in listProvidersByCountry[i]) { cmbServiceProviders.Items.Add(mdm.title); }
                            cmbServiceProviders.SelectedIndex = j;
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Folders and files are taken in the order the file system returns them, and that
            /// order becomes the combo box order.
            /// </summary>
            private void GetAllProvidersInDirectory()
            {
              string[] directories = Directory.GetDirectories(Statix.filePath_MobileServProv);

              foreach (string dirs in directories)
              {
                 string Countryname = "";

                 try
                 {
                    string[] splitCountry = dirs.Split('\\', '/');
                    // The country shown is the last path segment, so a folder named Australia is
                    // listed as Australia.
                    Countryname = splitCountry[splitCountry.Length - 1];
                 }
                 catch { continue; }

                 List<ModemServiceProvider> listCountryProviders = new List<ModemServiceProvider>();
              
                 foreach (string basFilePath in Directory.GetFiles(dirs))
                 {
                    try
                    {
                        string[] fileNameSplit = basFilePath.Split('.');

                        // Only files whose text after the last dot is exactly "bas" are read, so
                        // "x.bas" passes while "x.BAS" and "x.bas.old" are skipped.
                        if (fileNameSplit[fileNameSplit.Length - 1] != "bas") { continue; }

                        string[] lines = File.ReadAllLines(basFilePath);
                        string strGetTitle = "", strGetApn = "", strGetDomain = "", strGetSMTPSer = "", strGetSMTPPort = "", maintAPN = "";

                        // Matches a double-quoted run on a line. For &APN = "internet" the first
                        // match is "internet" with its quotes, which the Replace calls strip.
                        string separator = "\"([^\"]*)\"";
                        foreach (string line in lines)
                        {
                            // The port value is unquoted, so it is taken from the text after the
                            // last '=' up to the first '/'. "&SMTP_PORT = 25 // smtp" gives " 25 "
                            // with its spaces kept, and Convert.ToUInt16 accepts that later.
                            if (line.Contains("&SMTP_PORT"))
                            {
                                string[] lineSplit = line.Split('=');
                                strGetSMTPPort = lineSplit[lineSplit.Length - 1].Split("//".ToCharArray())[0];
                                continue;
                            }

                            MatchCollection matches = Regex.Matches(line, separator);
                            if (matches.Count > 0)
                            {
                                // The tests run in this order and the first hit wins, so a line
                                // containing both "title" and a key is taken as the title. A later
                                // line for the same key replaces an earlier one.
                                if (line.Contains("title"))
                                {
                                    strGetTitle = matches[0].ToString().Replace("\"", "");
                                    continue;
                                }
                                else if (line.Contains("&APN"))
                                {
                                    strGetApn = matches[0].ToString().Replace("\"", "");
                                    continue;
                                }
                                else if (line.Contains("&DOMAIN"))
                                {
                                    strGetDomain = matches[0].ToString().Replace("\"", "");
                                    continue;
                                }
                                else if (line.Contains("&SMTP_SERVER"))
                                {
                                    strGetSMTPSer = matches[0].ToString().Replace("\"", "");
                                    continue;
                                }
                                else if (line.Contains("&MAINTENANCE_APN"))
                                {
                                    maintAPN = matches[0].ToString().Replace("\"", "");
                                }
                            }
                        }

                        // A provider is kept only when all six values were found. Any exception
                        // while reading a file drops just that file.
                        if (strGetTitle != "" && strGetApn != "" && strGetDomain != "" && strGetSMTPSer != "" && strGetSMTPPort != "" && maintAPN != "")
                        {
                            listCountryProviders.Add(new ModemServiceProvider(strGetTitle, strGetApn, strGetDomain, strGetSMTPSer, strGetSMTPPort, maintAPN));
                        }
                    }
                    catch
                    {
                    }
                  }

                 // A country with no usable provider gets neither a combo item nor a list entry,
                 // which keeps the two indices aligned.
                 if (listCountryProviders.Count > 0)
                 {
                     cmbCountry.Items.Add(Countryname);
                     listProvidersByCountry.Add(listCountryProviders);
                 }
              }
            }

            /// <summary>
            /// Rebuilds the provider list for the newly chosen country and selects its first entry,
            /// so a country that has providers never stays selected without one.
            /// </summary>
            private void cmbCountry_SelectedIndexChanged(object sender, EventArgs e)
            {
                cmbServiceProviders.Items.Clear();
                
                foreach (ModemServiceProvider mdm in listProvidersByCountry[cmbCountry.SelectedIndex])
                {
                    cmbServiceProviders.Items.Add(mdm.title);
                }

                if (cmbServiceProviders.Items.Count > 0) { cmbServiceProviders.SelectedIndex = 0; }

                ValueChanged();
            }

            private void cmbServiceProviders_SelectedIndexChanged(object sender, EventArgs e)
            {
                ValueChanged();
            }

            private void txtMaintPh_TextChanged(object sender, EventArgs e)
            {
                ValueChanged();
            }

            /// <summary>
            /// A key that changes the text reports through both this handler and TextChanged.
            /// </summary>
            private void txtMaintPh_KeyDown(object sender, KeyEventArgs e)
            {
                ValueChanged();
            }

            /// <summary>
            /// Wired to Click on both combo boxes. It only forwards the click to subscribers of
            /// ServiceProviders_Click.
            /// </summary>
            private void GenServiceProviders_Click(object sender, EventArgs e)
            {
                if (ServiceProviders_Click != null) { ServiceProviders_Click(this, EventArgs.Empty); }
            }

            public event EventHandler ServiceProviders_Click;

            public event EventHandler MaintPhNum_Click;

            /// <summary>
            /// Forwards a click on the phone box to MaintPhNum_Click subscribers and changes
            /// nothing here.
            /// </summary>
            private void txtMaintPh_Click(object sender, EventArgs e)
            {
                if (MaintPhNum_Click != null) { MaintPhNum_Click(this, EventArgs.Empty); }
            }
        #endregion

        #region --- Component Designer generated code ---

            private System.Windows.Forms.ComboBox cmbCountry;
            private System.Windows.Forms.ComboBox cmbServiceProviders;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.Label label2;
            private System.Windows.Forms.TextBox txtMaintPh;
            private System.Windows.Forms.Label label3;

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

            private void InitializeComponent()
            {
                this.cmbCountry = new System.Windows.Forms.ComboBox();
                this.cmbServiceProviders = new System.Windows.Forms.ComboBox();
                this.label1 = new System.Windows.Forms.Label();
                this.label2 = new System.Windows.Forms.Label();
                this.txtMaintPh = new System.Windows.Forms.TextBox();
                this.label3 = new System.Windows.Forms.Label();
                this.SuspendLayout();
                // 
                // cmbCountry
                // 
                this.cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cmbCountry.FormattingEnabled = true;
                this.cmbCountry.Items.AddRange(new object[] { "" });
                this.cmbCountry.Location = new System.Drawing.Point(145, 0);
                this.cmbCountry.Name = "cmbCountry";
                this.cmbCountry.Size = new System.Drawing.Size(161, 21);
                this.cmbCountry.TabIndex = 61;
                this.cmbCountry.SelectedIndexChanged += new System.EventHandler(this.cmbCountry_SelectedIndexChanged);
                this.cmbCountry.Click += new System.EventHandler(this.GenServiceProviders_Click);
                // 
                // cmbServiceProviders
                // 
                this.cmbServiceProviders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cmbServiceProviders.FormattingEnabled = true;
                this.cmbServiceProviders.Location = new System.Drawing.Point(145, 27);
                this.cmbServiceProviders.Name = "cmbServiceProviders";
                this.cmbServiceProviders.Size = new System.Drawing.Size(161, 21);
                this.cmbServiceProviders.TabIndex = 48;
                this.cmbServiceProviders.SelectedIndexChanged += new System.EventHandler(this.cmbServiceProviders_SelectedIndexChanged);
                this.cmbServiceProviders.Click += new System.EventHandler(this.GenServiceProviders_Click);
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.label1.Location = new System.Drawing.Point(17, 30);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(119, 13);
                this.label1.TabIndex = 7;
                this.label1.Text = "Mobile Service Provider";
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.label2.Location = new System.Drawing.Point(17, 3);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(43, 13);
                this.label2.TabIndex = 60;
                this.label2.Text = "Country";
                // 
                // txtMaintPh
                // 
                this.txtMaintPh.Location = new System.Drawing.Point(145, 54);
                this.txtMaintPh.MaxLength = 30;
                this.txtMaintPh.Name = "txtMaintPh";
                this.txtMaintPh.Size = new System.Drawing.Size(161, 20);
                this.txtMaintPh.TabIndex = 62;
                this.txtMaintPh.Click += new System.EventHandler(this.txtMaintPh_Click);
                this.txtMaintPh.TextChanged += new System.EventHandler(this.txtMaintPh_TextChanged);
                this.txtMaintPh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMaintPh_KeyDown);
                // 
                // label3
                // 
                this.label3.AutoSize = true;
                this.label3.Location = new System.Drawing.Point(17, 57);
                this.label3.Name = "label3";
                this.label3.Size = new System.Drawing.Size(108, 13);
                this.label3.TabIndex = 63;
                this.label3.Text = "Technician's Mob No";
                // 
                // ModemApnAndTechPh
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.Transparent;
                this.Controls.Add(this.label3);
                this.Controls.Add(this.cmbCountry);
                this.Controls.Add(this.txtMaintPh);
                this.Controls.Add(this.cmbServiceProviders);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.label2);
                this.Name = "ModemApnAndTechPh";
                this.Size = new System.Drawing.Size(324, 80);
                this.ResumeLayout(false);
                this.PerformLayout();
            }

        #endregion
    }
}
