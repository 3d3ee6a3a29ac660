/*
 * Shows a message dialog with an optional icon and a chosen set of buttons, and reports which
 * button was pressed through the form's DialogResult. Each constructor builds the controls, stores
 * the icon and button choice, and passes the message to SetupUI. SetupUI hides every button and
 * icon panel, right-aligns the chosen buttons in the footer, places the icon with a grey rule
 * above the message, then resizes the form's height to fit the wrapped text. Clicking a button
 * panel, or pressing Enter for the single-button sets, sets DialogResult and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Define.UICommon
{
    public class MyMessageBoxInstance : Form
    {
        private MyMessageBox.Icons thisIcons;
        private MyMessageBox.Buttons thisButtons;

        private Panel pnlFooter;
        private Label lblMessage1;

        private Panel pnlEndTest;
        private Panel pnlAbort;
        private Panel pnlContinue;
        private Panel pnlSkip;
        private Panel pnlRetry;
        private Panel pnlNo;
        private Panel pnlYes;
        private Panel pnlOkay;

        private Panel pnlSuccess;
        private Panel pnlError;
        private Panel pnlNote;
        private Panel pnlWarning;
        private Panel pnlUnderline;

        /// <summary>
        /// Horizontal gap in pixels left between neighbouring visible buttons when SetupUI lays
        /// them out from right to left.
        /// </summary>
        private int interButtonMargin = 10;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because SetupUI reads the panels and the form's
        /// starting ClientSize.
        /// </summary>
        public MyMessageBoxInstance(string message)
        {
            InitializeComponent();
            thisIcons = MyMessageBox.Icons.NONE;
            thisButtons = MyMessageBox.Buttons.OK;

            SetupUI(message, thisIcons, thisButtons);
        }

        public MyMessageBoxInstance(string message, MyMessageBox.Icons iconSel)
        {
            InitializeComponent();
            thisIcons = iconSel;
            thisButtons = MyMessageBox.Buttons.OK;

            SetupUI(message, thisIcons, thisButtons);
        }

        public MyMessageBoxInstance(string message, MyMessageBox.Icons iconSel, MyMessageBox.Buttons btns)
        {
            InitializeComponent();
            thisIcons = iconSel;
            thisButtons = btns;

            SetupUI(message, iconSel, btns);
        }

        /// <summary>
        /// Every line, including the last, gets a trailing newline, so {"A","B"} becomes "A\nB\n";
        /// an empty array gives an empty message.
        /// </summary>
        public MyMessageBoxInstance(string[] messages, MyMessageBox.Icons iconSel, MyMessageBox.Buttons btns)
        {
            InitializeComponent();
            thisIcons = iconSel;
            thisButtons = btns;

            string message = "";

            foreach (string m in messages)
            {
                message += (m + "\n");
            }

            SetupUI(message, iconSel, btns);
        }

        private void SetupUI(string message, MyMessageBox.Icons icons, MyMessageBox.Buttons btns)
        {
            //
            // Set up buttons
            //
            // First, hide all the buttons
            foreach (Panel m in new Panel[] { pnlOkay, pnlYes, pnlNo, pnlRetry, pnlSkip, pnlContinue, pnlAbort, pnlEndTest })
            {
                // Each button panel starts hidden and unanchored, so only the ones picked below
                // become visible and follow the footer's right edge.
                m.Visible = false;
                m.Anchor = AnchorStyles.None;
            }

            // Now, figure out what buttons to show
            List<Panel> thisBtn = new List<Panel>();

            // A Buttons value not matched here leaves the list empty, so no button is shown.
            switch (btns)
            {
                case MyMessageBox.Buttons.OK:
                    thisBtn.Add(pnlOkay);
                    break;
                case MyMessageBox.Buttons.ABORT:
                    thisBtn.Add(pnlAbort);
                    break;
                case MyMessageBox.Buttons.CONTINUE:
                    thisBtn.Add(pnlContinue);
                    break;
                case MyMessageBox.Buttons.RETRY_YES_NO:
                    thisBtn.Add(pnlRetry);
                    thisBtn.Add(pnlYes);
                    thisBtn.Add(pnlNo);
                    break;
                case MyMessageBox.Buttons.RETRY_SKIP_ENDTEST:
                    thisBtn.Add(pnlRetry);
                    thisBtn.Add(pnlSkip);
                    thisBtn.Add(pnlEndTest);
                    break;
                case MyMessageBox.Buttons.YES_NO:
                    thisBtn.Add(pnlYes);
                    thisBtn.Add(pnlNo);
                    break;
            }

            // Format positions
            int x = ClientSize.Width - 10;

            // Walks the list backwards so the last button sits nearest the right edge. The footer
            // spans the client width from x=0, so with the starting width of 408 and YES_NO, x
            // starts at 398, No lands at 338 and Yes lands at 268 (338 - 10 - 60).
            for (int m = thisBtn.Count - 1; m > -1; m--)
            {
                // Move one button width to the left
                x -= thisBtn[m].Width;

                thisBtn[m].Location = new Point(x, thisBtn[m].Location.Y);

                // Move left one button margin
                x -= interButtonMargin;

                // Right and bottom anchoring keeps the buttons against the footer's right edge if
                // the form is resized.
                thisBtn[m].Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
                thisBtn[m].Visible = true;
            }

            //
            //  Handle icon
            //
            // First, hide all the icons
            foreach (Panel m in new Panel[] { pnlSuccess, pnlError, pnlNote, pnlWarning })
            {
                m.Visible = false;
            }

            Panel thisIco = null;

            // NONE, or any unmatched value, leaves thisIco null, which hides the underline and
            // moves the message up to y=20.
            switch (icons)
            {
                case MyMessageBox.Icons.TICK:
                    thisIco = pnlSuccess;
                    break;
                case MyMessageBox.Icons.CROSS:
                    thisIco = pnlError;
                    break;
                case MyMessageBox.Icons.EXCLAMATION:
                    thisIco = pnlWarning;
                    break;
                case MyMessageBox.Icons.INFORMATION:
                    thisIco = pnlNote;
                    break;
                case MyMessageBox.Icons.NONE:
                    break;
            }

            if (thisIco != null)
            {
                thisIco.Location = new Point(20, 20);
                thisIco.Visible = true;

                pnlUnderline.BackColor = Color.FromArgb(192, 192, 192);
                // Anchor is cleared while the bounds change and set again afterwards, so the
                // line's stretch with the form width starts from its new position and width.
                pnlUnderline.Anchor = AnchorStyles.None;
                pnlUnderline.Location = new Point(20, thisIco.Location.Y + thisIco.Height + 2);
                pnlUnderline.Size = new Size(ClientSize.Width - 40, 1);
                pnlUnderline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                pnlUnderline.Visible = true;

                // With a 21-pixel-high icon at y=20, the rule sits at y=43 and the message at 43 +
                // 1 + 15 = 59.
                lblMessage1.Location = new Point(20, pnlUnderline.Location.Y + pnlUnderline.Height + 15);
            }
            else
            {
                lblMessage1.Location = new Point(20, 20);
                pnlUnderline.Visible = false;
            }

            //
            // Set up dialog's message and size
            //
            lblMessage1.MaximumSize = new Size(ClientSize.Width - 40, 0);
            // MaximumSize, set just before, limits the auto-sized label's width to the client
            // width minus 40 and leaves its height unlimited. The text therefore wraps, and Height
            // covers every wrapped line when it is read below.
            lblMessage1.Text = message;

            // The new height fits the message, then a 15-pixel gap, then the footer. The footer is
            // anchored to the bottom, so it moves down with the resized form.
            int newHeight = lblMessage1.Location.Y + lblMessage1.Height + pnlFooter.Height + 15;
            this.ClientSize = new Size(ClientSize.Width, newHeight);
        }

        /// <summary>
        /// Records the result for the code that shows the dialog, then closes the form; every
        /// button handler goes through here.
        /// </summary>
        private void Close(DialogResult dr)
        {
            this.DialogResult = dr;
            this.Close();
        }

        #region Buttons

        private void pnlOkay_Click(object sender, EventArgs e)
        {
            Close(DialogResult.OK);
        }

        private void pnlYes_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Yes);
        }

        private void pnlNo_Click(object sender, EventArgs e)
        {
            Close(DialogResult.No);
        }

        private void pnlRetry_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Retry);
        }

        /// <summary>
        /// DialogResult has no skip member, so Skip is reported as Ignore.
        /// </summary>
        private void pnlSkip_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Ignore);
        }

        private void pnlAbort_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Abort);
        }

        /// <summary>
        /// Continue reports the same result as OK.
        /// </summary>
        private void pnlContinue_Click(object sender, EventArgs e)
        {
            Close(DialogResult.OK);
        }

        private void pnlEndTest_Click(object sender, EventArgs e)
        {
            // End Test reports the same result as Abort.
            Close(DialogResult.Abort);
        }

        #endregion

        private void MyMessageBoxInstance_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter closes the dialog only for OK, CONTINUE and ABORT. For YES_NO and the two
            // three-button sets it does nothing, so the user must click a button.
            if (e.KeyData == Keys.Enter)
            {
                if (thisButtons == MyMessageBox.Buttons.OK || thisButtons == MyMessageBox.Buttons.CONTINUE)
                {
                    Close(DialogResult.OK);
                }
                else if (thisButtons == MyMessageBox.Buttons.ABORT)
                {
                    Close(DialogResult.Abort);
                }
            }
        }

        #region Designer Functions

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyMessageBoxInstance));
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlEndTest = new System.Windows.Forms.Panel();
            this.pnlAbort = new System.Windows.Forms.Panel();
            this.pnlContinue = new System.Windows.Forms.Panel();
            this.pnlSkip = new System.Windows.Forms.Panel();
            this.pnlRetry = new System.Windows.Forms.Panel();
            this.pnlNo = new System.Windows.Forms.Panel();
            this.pnlYes = new System.Windows.Forms.Panel();
            this.pnlOkay = new System.Windows.Forms.Panel();
            this.lblMessage1 = new System.Windows.Forms.Label();
            this.pnlSuccess = new System.Windows.Forms.Panel();
            this.pnlError = new System.Windows.Forms.Panel();
            this.pnlNote = new System.Windows.Forms.Panel();
            this.pnlWarning = new System.Windows.Forms.Panel();
            this.pnlUnderline = new System.Windows.Forms.Panel();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            this.pnlFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFooter.BackColor = System.Drawing.Color.Transparent;
            this.pnlFooter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlFooter.BackgroundImage")));
            this.pnlFooter.Controls.Add(this.pnlEndTest);
            this.pnlFooter.Controls.Add(this.pnlAbort);
            this.pnlFooter.Controls.Add(this.pnlContinue);
            this.pnlFooter.Controls.Add(this.pnlSkip);
            this.pnlFooter.Controls.Add(this.pnlRetry);
            this.pnlFooter.Controls.Add(this.pnlNo);
            this.pnlFooter.Controls.Add(this.pnlYes);
            this.pnlFooter.Controls.Add(this.pnlOkay);
            this.pnlFooter.Location = new System.Drawing.Point(0, 178);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(408, 58);
            this.pnlFooter.TabIndex = 0;
            this.pnlEndTest.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlEndTest.BackgroundImage")));
            this.pnlEndTest.Location = new System.Drawing.Point(548, 12);
            this.pnlEndTest.Name = "pnlEndTest";
            this.pnlEndTest.Size = new System.Drawing.Size(89, 36);
            this.pnlEndTest.TabIndex = 7;
            this.pnlEndTest.Click += new System.EventHandler(this.pnlEndTest_Click);
            this.pnlAbort.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlAbort.BackgroundImage")));
            this.pnlAbort.Location = new System.Drawing.Point(468, 12);
            this.pnlAbort.Name = "pnlAbort";
            this.pnlAbort.Size = new System.Drawing.Size(74, 36);
            this.pnlAbort.TabIndex = 6;
            this.pnlAbort.Click += new System.EventHandler(this.pnlAbort_Click);
            this.pnlContinue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlContinue.BackgroundImage")));
            this.pnlContinue.Location = new System.Drawing.Point(367, 12);
            this.pnlContinue.Name = "pnlContinue";
            this.pnlContinue.Size = new System.Drawing.Size(95, 36);
            this.pnlContinue.TabIndex = 5;
            this.pnlContinue.Click += new System.EventHandler(this.pnlContinue_Click);
            this.pnlSkip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSkip.BackgroundImage")));
            this.pnlSkip.Location = new System.Drawing.Point(301, 12);
            this.pnlSkip.Name = "pnlSkip";
            this.pnlSkip.Size = new System.Drawing.Size(60, 36);
            this.pnlSkip.TabIndex = 4;
            this.pnlSkip.Click += new System.EventHandler(this.pnlSkip_Click);
            this.pnlRetry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRetry.BackgroundImage")));
            this.pnlRetry.Location = new System.Drawing.Point(227, 12);
            this.pnlRetry.Name = "pnlRetry";
            this.pnlRetry.Size = new System.Drawing.Size(68, 36);
            this.pnlRetry.TabIndex = 3;
            this.pnlRetry.Click += new System.EventHandler(this.pnlRetry_Click);
            this.pnlNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlNo.BackgroundImage")));
            this.pnlNo.Location = new System.Drawing.Point(161, 12);
            this.pnlNo.Name = "pnlNo";
            this.pnlNo.Size = new System.Drawing.Size(60, 36);
            this.pnlNo.TabIndex = 2;
            this.pnlNo.Click += new System.EventHandler(this.pnlNo_Click);
            this.pnlYes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlYes.BackgroundImage")));
            this.pnlYes.Location = new System.Drawing.Point(95, 12);
            this.pnlYes.Name = "pnlYes";
            this.pnlYes.Size = new System.Drawing.Size(60, 36);
            this.pnlYes.TabIndex = 1;
            this.pnlYes.Click += new System.EventHandler(this.pnlYes_Click);
            this.pnlOkay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlOkay.BackgroundImage")));
            this.pnlOkay.Location = new System.Drawing.Point(15, 12);
            this.pnlOkay.Name = "pnlOkay";
            this.pnlOkay.Size = new System.Drawing.Size(74, 36);
            this.pnlOkay.TabIndex = 0;
            this.pnlOkay.Click += new System.EventHandler(this.pnlOkay_Click);
            this.lblMessage1.AutoSize = true;
            this.lblMessage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage1.Location = new System.Drawing.Point(134, 23);
            this.lblMessage1.Name = "lblMessage1";
            this.lblMessage1.Size = new System.Drawing.Size(58, 15);
            this.lblMessage1.TabIndex = 2;
            this.lblMessage1.Text = "Message";
            this.pnlSuccess.BackColor = System.Drawing.Color.Transparent;
            this.pnlSuccess.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSuccess.BackgroundImage")));
            this.pnlSuccess.Location = new System.Drawing.Point(20, 20);
            this.pnlSuccess.Name = "pnlSuccess";
            this.pnlSuccess.Size = new System.Drawing.Size(99, 21);
            this.pnlSuccess.TabIndex = 3;
            this.pnlError.BackColor = System.Drawing.Color.Transparent;
            this.pnlError.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlError.BackgroundImage")));
            this.pnlError.Location = new System.Drawing.Point(20, 47);
            this.pnlError.Name = "pnlError";
            this.pnlError.Size = new System.Drawing.Size(76, 21);
            this.pnlError.TabIndex = 4;
            this.pnlNote.BackColor = System.Drawing.Color.Transparent;
            this.pnlNote.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlNote.BackgroundImage")));
            this.pnlNote.Location = new System.Drawing.Point(20, 74);
            this.pnlNote.Name = "pnlNote";
            this.pnlNote.Size = new System.Drawing.Size(69, 21);
            this.pnlNote.TabIndex = 5;
            this.pnlWarning.BackColor = System.Drawing.Color.Transparent;
            this.pnlWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlWarning.BackgroundImage")));
            this.pnlWarning.Location = new System.Drawing.Point(20, 101);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(115, 21);
            this.pnlWarning.TabIndex = 6;
            this.pnlUnderline.BackColor = System.Drawing.Color.DimGray;
            this.pnlUnderline.Location = new System.Drawing.Point(20, 128);
            this.pnlUnderline.Name = "pnlUnderline";
            this.pnlUnderline.Size = new System.Drawing.Size(612, 1);
            this.pnlUnderline.TabIndex = 7;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 236);
            this.Controls.Add(this.pnlUnderline);
            this.Controls.Add(this.pnlWarning);
            this.Controls.Add(this.pnlNote);
            this.Controls.Add(this.pnlError);
            this.Controls.Add(this.pnlSuccess);
            this.Controls.Add(this.lblMessage1);
            this.Controls.Add(this.pnlFooter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MyMessageBoxInstance";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyMessageBoxInstance_KeyDown);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
