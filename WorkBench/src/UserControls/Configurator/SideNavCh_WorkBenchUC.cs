/*
 * Shows a WinForms side navigation strip with one row per channel: a clickable channel button,
 * plus a tiled background panel holding the name, the live value or a state LED, and the unit.
 * SetupUI must run first: it records the tab, disposes any earlier rows, stacks new rows under the
 * header, then calls UpdateLiveVals. UpdateLiveVals pulls channel data from the device for that
 * tab and touches a control only when its value differs. A click stores a pending index and raises
 * ChannelSelected, but the highlight moves only after ApprovePendingSelection and the next
 * UpdateLiveVals. ToggleSideNav switches between collapsed and expanded width, shows or hides the
 * row panels, and raises UpdateLiveValsEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WorkBench.DataClasses;

using Define;
using Define.Utilities;

namespace WorkBench.UserControls.Configurator
{
    public class SideNavCh_WorkBenchUC : UserControl
    {
        // height of each row
        private const int rowHeight = 27;

        // horizontal margin of the rows
        private const int horizMargin = 4;

        // size of the channel buttons
        private Size channelButtonSize = new Size(34, 27);

        // width of when collapsed
        private const int collapsedWidth = 43;

        // location stuff
        private const int lblsLocY = 7;
        /// <summary>
        /// X positions of the name, value/LED and unit inside each row's background panel; the
        /// three label widths at the end of UpdateLiveVals are derived from the gaps between them.
        /// </summary>
        private const int lblLocX_Name = 14;
        private const int lblLocX_Value = 110;
        private const int lblLocX_Unit = 193;
        /// <summary>
        /// Shown while expanded, since clicking then collapses the strip; expandImg is shown while
        /// collapsed.
        /// </summary>
        private const string collapseImg = "btn_Expand_In.png";
        private const string expandImg = "btn_Expand_Out.png";

        /// <summary>
        /// Tiled across each row's background panel in SetupUI.
        /// </summary>
        private const string bgImg = "tile_ChOpen.png";
        
        // calculated width when expanded = limited by right side nav
        private int expandedWidth
        {
            get
            {
                // With the designer values (header at X 43, unit title at X 188) this is 231, so
                // SETPOINTS and RELAYS expand to 226 and every other tab, including Tab.NULL
                // before SetupUI, to 311.
                int returnVal = pnlHeader.Location.X + lblTitle_Unit.Location.X;
                if (this.tab == Tab.SETPOINTS || this.tab == Tab.RELAYS)
                    return returnVal - 5;
                else
                    return returnVal + 80;
            }
        }

        // event that occurs when the live values are updated
        private EventHandler updateLiveValsHandler;
        /// <summary>
        /// Custom accessors so subscribers can be added or removed from any thread without a lock;
        /// ToggleSideNav raises this after changing width.
        /// </summary>
        public event EventHandler UpdateLiveValsEvent
        {
            add
            {
                // Safely add the event handler to the subscription
                EventHandler current, comparand;
                // Read, combine, then swap only if the field still holds what was read; if another
                // thread changed it in between, the loop retries with the new value.
                do
                {
                    current = updateLiveValsHandler;
                    // Combining with a null current yields just the new handler, so the first
                    // subscription needs no special case.
                    comparand = (EventHandler)Delegate.Combine(current, value);

                    // Attempt to swap the method.
                } while (System.Threading.Interlocked.CompareExchange(ref updateLiveValsHandler, comparand, current) != current);
            }
            remove
            {
                // Safely remove the event handler from the subscription
                EventHandler current, comparand;
                do
                {
                    current = updateLiveValsHandler;
                    comparand = (EventHandler)Delegate.Remove(current, value);

                    // Attempt to swap the method.
                } while (System.Threading.Interlocked.CompareExchange(ref updateLiveValsHandler, comparand, current) != current);
            }
        }

        // event that occurs when a channel is selected
        private EventHandler<Define.Utilities.EventArgs<string>> channelSelectedHandler;
        /// <summary>
        /// Raised from ChannelButton_Click with the clicked channel's name; accessors follow the
        /// same compare-and-swap pattern as UpdateLiveValsEvent.
        /// </summary>
        public event EventHandler<Define.Utilities.EventArgs<string>> ChannelSelected
        {
            add
            {
                // Safely add the event handler to the subscription
                EventHandler<Define.Utilities.EventArgs<string>> current, comparand;
                do
                {
                    current = channelSelectedHandler;
                    comparand = (EventHandler<Define.Utilities.EventArgs<string>>)Delegate.Combine(current, value);

                    // Attempt to swap the method.
                } while (System.Threading.Interlocked.CompareExchange(ref channelSelectedHandler, comparand, current) != current);
            }
            remove
            {
                // Safely remove the event handler from the subscription
                EventHandler<Define.Utilities.EventArgs<string>> current, comparand;
                do
                {
                    current = channelSelectedHandler;
                    comparand = (EventHandler<Define.Utilities.EventArgs<string>>)Delegate.Remove(current, value);

                    // Attempt to swap the method.
                } while (System.Threading.Interlocked.CompareExchange(ref channelSelectedHandler, comparand, current) != current);
            }
        }

        // regions ------------------------------------------

        #region Definitions
        // represents all the relevant controls in the channel bar
        private class SideNavChannel
        {
            // The constructor
            public SideNavChannel(string channelName)
            {
                this.channelName = channelName;

                // Ellipsis truncation matters because UpdateLiveVals gives each label a fixed
                // width computed from the column positions.
                this.lblName.AutoEllipsis = this.lblValue.AutoEllipsis = this.lblUnits.AutoEllipsis = true;
                this.lblName.BackColor = this.lblValue.BackColor = this.lblUnits.BackColor = Color.Transparent;
            }

            // disposes all of the controls created
            public void DisposeControls()
            {
                // Called by SetupUI on every existing row before the list is cleared, so
                // rebuilding does not leave old controls on the form.
                this.channelName = "";
                this.pnlButton.Dispose();
                this.pnlBg.Dispose();
                this.lblName.Dispose();
                this.lblValue.Dispose();
                this.pnlState.Dispose();
                this.lblUnits.Dispose();
            }

            // The data storage for the panel button
            public string channelName = "";
            /// <summary>
            /// pnlButton and pnlBg are parented to the user control itself; the two labels, the LED
            /// panel and the unit label are parented to pnlBg, so hiding pnlBg hides them all.
            /// </summary>
            public Panel pnlButton = new Panel();
            public Panel pnlBg = new Panel();
            public Label lblName = new Label();
            public Label lblValue = new Label();
            public Panel pnlState = new Panel();
            public Label lblUnits = new Label();
        }
        #endregion

        #region Methods
        // constructor
        public SideNavCh_WorkBenchUC()
        {
            // Initialize the GUI components.
            InitializeComponent();
        }

        /// <summary>
        /// Example: channels {"1","2","3"} with selectedChannel "2" gives selectedIndex 1; if no
        /// entry matches, the first channel is selected. pendingSelectedIndex is left untouched.
        /// </summary>
        public void SetupUI(Tab tab, string[] channels, string selectedChannel)
        {
            // set reference
            this.tab = tab;

            // get selected index
            selectedIndex = 0;
            for (int i = 0; i < channels.Length; i++)
            {
                if (selectedChannel == channels[i])
                {
                    selectedIndex = i;
                    break;
                }
            }

            // clear all the locations
            for (int i = 0; i < allSideNavChannels.Count; i++)
                this.allSideNavChannels[i].DisposeControls();
            // Clearing after disposal keeps list indexes equal to the new channels array indexes,
            // which the button tags and UpdateLiveVals rely on.
            this.allSideNavChannels.Clear();

            // start channel buttons here
            int topLoc = pnlHeader.Location.Y + pnlHeader.Height;
            // Rows start at the bottom of the header (33 with the designer layout) and step down
            // by rowHeight, giving tops of 33, 60, 87 and so on.
            for (int i = 0; i < channels.Length; i++)
            {
                // add the channel to the front of everything 
                SideNavChannel tmpChannel = new SideNavChannel(channels[i]);
                tmpChannel.pnlButton.Parent = this;
                tmpChannel.pnlBg.Parent = this;
                tmpChannel.lblName.Parent = tmpChannel.pnlBg;
                tmpChannel.lblValue.Parent = tmpChannel.pnlBg;
                tmpChannel.pnlState.Parent = tmpChannel.pnlBg;
                tmpChannel.lblUnits.Parent = tmpChannel.pnlBg;

                // set the data (and so on)
                tmpChannel.pnlButton.Tag = i + ":";
                tmpChannel.pnlButton.Click += ChannelButton_Click;
                tmpChannel.pnlButton.Size = this.channelButtonSize;
                // For tabs other than SETPOINTS and RELAYS this is 311 - 8 - 34 = 269, so button
                // plus panel fill the expanded width minus both margins.
                tmpChannel.pnlBg.Size = new Size(expandedWidth - horizMargin * 2 - this.channelButtonSize.Width, rowHeight);
                // The active LED image is loaded only to read its size; the picture itself is
                // assigned later by UpdateLiveVals.
                tmpChannel.pnlState.Size = System.Drawing.Image.FromFile(Statix.filePath_WorkBench + GetStatefulImage(true)).Size;
                tmpChannel.pnlBg.BackgroundImageLayout = ImageLayout.Tile;
                tmpChannel.pnlBg.BackgroundImage = System.Drawing.Image.FromFile(Statix.filePath_WorkBench + bgImg);

                // set locations (and such)
                tmpChannel.pnlButton.Location = new Point(horizMargin, topLoc);
                tmpChannel.pnlBg.Location = new Point(tmpChannel.pnlButton.Location.X + tmpChannel.pnlButton.Width, topLoc);
                tmpChannel.lblName.Location = new Point(lblLocX_Name, lblsLocY);
                tmpChannel.lblValue.Location = new Point(lblLocX_Value, lblsLocY);
                tmpChannel.pnlState.Location = new Point(lblLocX_Value, lblsLocY);
                tmpChannel.lblUnits.Location = new Point(lblLocX_Unit, lblsLocY);
                // Rows are built hidden when collapsed; only the channel buttons stay visible in
                // that state.
                tmpChannel.pnlBg.Visible = this.isExpanded;

                // update for next iteration
                topLoc += rowHeight;

                // add to the list
                this.allSideNavChannels.Add(tmpChannel);
            }

            // Fills names, values and button images right away instead of waiting for the first
            // external refresh.
            UpdateLiveVals();
        }

        // returns the string for the correct image for the channel button
        private string GetBackgroundImageForChannelButton(string ch, bool isDI, bool isSelected, bool isStatus, bool statusState)
        {
            // Start
            string imgName = "btn_Ch" + ch;

            // add selection if selected
            if (isSelected) 
            {
                imgName += "_";
                // Only a selected button gets a tab-specific suffix; for a tab without a case the
                // name keeps a bare trailing underscore.
                switch (this.tab)
                {
                    case Tab.INPUTS:
                        imgName += "Channels";
                        break;
                    case Tab.DI:
                        imgName += "DI";
                        break;
                    case Tab.TOT:
                        imgName += "Tot";
                        break;
                    case Tab.RETRANS:
                        imgName += "Output";
                        break;
                    case Tab.SETPOINTS:
                        imgName += "SP";
                        break;
                    case Tab.RELAYS:
                        imgName += "Relay";
                        break;
                    default:
                        break;
                }
            }

            // add appropriate ending
            if (isStatus)
            {
                // Status channels take precedence over the DI ending: on the INPUTS tab a selected
                // channel "3" in state true gives "btn_Ch3_Channels_1.png".
                imgName += "_";
                if (statusState)
                    imgName += "1";
                else
                    imgName += "0";
            }
            else if (isDI)
            {
                // Example: unselected channel "3" on the DI tab gives "btn_Ch3_Left.png", selected
                // gives "btn_Ch3_DI_Left.png".
                imgName += "_Left";
            }

            // add extension
            imgName += ".png";

            return imgName;
        }

        // return the image string
        private string GetStatefulImage(bool isActive) 
        {
            // Produces "icon_LED_Active_Descr.png" or "icon_LED_Inactive_Descr.png", resolved
            // against the WorkBench file path by callers.
            string imgName = "icon_LED_";
            if (isActive)
                imgName += "Active";
            else
                imgName += "Inactive";

            return imgName + "_Descr.png";
        }

        // approve the pending selection (so that only the previously selected and currently selected get updated visibly
        public void ApprovePendingSelection()
        { 
            // Before any click pendingSelectedIndex is -1, so approving then clears the highlight;
            // the change appears only on the next UpdateLiveVals.
            selectedIndex = pendingSelectedIndex;
        }

        // button clicked
        private void ChannelButton_Click(object sender, System.EventArgs e)
        {
            // Decode button tag
            Panel button = (Panel)sender;
            // Works for both tag forms, "i:" and "i:imageName", since only element 0 is used.
            string[] data = button.Tag.ToString().Split(':');

            // get index of selected button (we dont want to change the selected index though until later)
            this.pendingSelectedIndex = Convert.ToInt32(data[0]);

            // invoke
            if (channelSelectedHandler != null)
            {
                // The index comes from the tag, which matches the row position in
                // allSideNavChannels because SetupUI builds tags and list together.
                string tmpStr = this.allSideNavChannels[this.pendingSelectedIndex].channelName;
                this.channelSelectedHandler(this, new Define.Utilities.EventArgs<string>(tmpStr));
            }
        }
        #endregion

        // this handles the collapsing of the page
        void pnlExpandCollapse_Click(object sender, System.EventArgs e)
        {
            ToggleSideNav();
        }

        /// <summary>
        /// Public, so callers can collapse or expand in code as well as through the header panel
        /// click.
        /// </summary>
        public void ToggleSideNav()
        {
            // set states
            this.isExpanded = !this.isExpanded;

            // width changes
            int newWidth = isExpanded ? expandedWidth : collapsedWidth;
            // Only the width changes; the height keeps whatever the parent set.
            this.Size = new Size(newWidth, this.Height);

            // set the right image on the left nav
            string imgName = this.isExpanded ? SideNavCh_WorkBenchUC.collapseImg : SideNavCh_WorkBenchUC.expandImg;
            // The image file is read from disk on every toggle.
            this.pnlExpandCollapse.BackgroundImage = System.Drawing.Image.FromFile(Statix.filePath_WorkBench + imgName);

            // set the visibilty of the rest of the elements
            for (int i = 0; i < this.allSideNavChannels.Count; i++)
                this.allSideNavChannels[i].pnlBg.Visible = this.isExpanded;

            // invoke
            if (updateLiveValsHandler != null)
                updateLiveValsHandler(this, System.EventArgs.Empty);

            // force a graphical refresh
            Helper.InvalidateAndRefreshControl(this);
            // Processes queued window messages so the repaint happens before this method returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Walks only the shorter of the data array and the row list; a null name or unit leaves
        /// that label's text as it was.
        /// </summary>
        public void UpdateInfo(BaseChannelDataClass[] arrData)
        {
            for (int i = 0; i < arrData.Length && i < this.allSideNavChannels.Count; i++)
            {
                if (arrData[i].name != null)
                    this.allSideNavChannels[i].lblName.Text = arrData[i].name.value;
                if (arrData[i].engUnits != null)
                    this.allSideNavChannels[i].lblUnits.Text = arrData[i].engUnits.value;
            }

            // force a graphical refresh
            Helper.InvalidateAndRefreshControl(this);
        }

        public void UpdateLiveVals()
        {
            // Only FIELD_INPUTS reads from the field device; every other tab reads from the main
            // device.
            Device device = (this.tab == Tab.FIELD_INPUTS) ? Statix.fieldDevice : Statix.device;
            BaseChannelDataClass[] bases = device.GetArrayOfChannelsBases(this.tab);

            // With no data nothing is updated, so rows keep their previous contents.
            if (bases == null)
                return;

            // create parellel array to get the input state (wont apply to all but the array is allocated anyway so may as well), we need that here for error checking
            InputState[] inputStates = new InputState[bases.Length];
            // Every entry defaults to NORMAL so non-input tabs show plain black values.
            for (int i = 0; i < inputStates.Length; i++)
                inputStates[i] = InputState.NORMAL;
            if (this.tab == Tab.INPUTS)
            {
                // Input states are copied by position, so entry i of listIMdata is taken to
                // describe channel i.
                for (int i = 0; i < device.listIMdata.Count; i++)
                    inputStates[i] = device.listIMdata[i].inputState;
            }

            // goes through all the channels and updates the local data
            for (int i = 0; i < this.allSideNavChannels.Count; i++)
            {
                // get the current channel we're updating
                SideNavChannel currChannel = this.allSideNavChannels[i];

                // update the data  --------------

                // name
                if (bases[i].name != null)
                {
                    string str = bases[i].name.value;
                    // Assigning only on change avoids redrawing labels that did not change on each
                    // refresh.
                    if (currChannel.lblName.Text != str)
                        currChannel.lblName.Text = str;
                }

                // updates for stateful vs. value
                if (bases[i].isStatefulValue)
                {
                    string imgName = GetStatefulImage(bases[i].currentState);
                    // The LED panel's tag caches the last image name, so the file is reloaded only
                    // when the state flips.
                    if (currChannel.pnlState.Tag == null || currChannel.pnlState.Tag.ToString() != imgName)
                    {
                        // update the picture
                        currChannel.pnlState.BackgroundImage = System.Drawing.Image.FromFile(Statix.filePath_WorkBench + imgName);

                        // update the tag
                        currChannel.pnlState.Tag = imgName;
                    }
                }
                else
                {
                    string str;

                    // live value
                    str = bases[i].currentValue;
                    // The four error states replace the value text; any other state keeps
                    // currentValue.
                    switch (inputStates[i])
                    {
                        case InputState.SENSOR_ERROR:
                            str = "Sensor error";
                            break;
                        case InputState.OVER_RANGE:
                            str = "Over range";
                            break;
                        case InputState.UNDER_RANGE:
                            str = "Under range";
                            break;
                        case InputState.FLASH_ERROR:
                            str = "Memory error";
                            break;
                    }
                    if (currChannel.lblValue.Text != str)
                        currChannel.lblValue.Text = str;

                    // live value color
                    Color tmpColor = (inputStates[i] == InputState.NORMAL) ? Color.Black : Color.Red;
                    if (currChannel.lblValue.ForeColor != tmpColor)
                        currChannel.lblValue.ForeColor = tmpColor;
                }
                // visibilty
                currChannel.lblValue.Visible = !bases[i].isStatefulValue;
                // Exactly one of the value label and the LED panel is visible per row.
                currChannel.pnlState.Visible = bases[i].isStatefulValue;

                // units
                if (bases[i].engUnits != null)
                {
                    string str = bases[i].engUnits.value;
                    if (currChannel.lblUnits.Text != str)
                        currChannel.lblUnits.Text = str;
                }

                // this part is for updating the channel button image

                bool liveValIsSelected = (this.selectedIndex == i);
                // The button highlight follows selectedIndex, not pendingSelectedIndex.
                string tmpImgName = GetBackgroundImageForChannelButton(currChannel.channelName, this.tab == Tab.DI, liveValIsSelected, bases[i].isStatefulValue, bases[i].currentState);
                // The tag compare includes the index prefix, so it also keeps the format
                // ChannelButton_Click parses.
                if (currChannel.pnlButton.Tag == null || currChannel.pnlButton.Tag.ToString() != (i.ToString() + ":" + tmpImgName))
                {
                    // Any load failure is swallowed and the button keeps its old image; the tag is
                    // still updated, so the same name is not retried until it changes.
                    try
                    {
                        // update the picture
                        currChannel.pnlButton.BackgroundImage = System.Drawing.Image.FromFile(Statix.filePath_Gen + tmpImgName);
                    }
                    catch (Exception)
                    {
                        // null ref
                    }

                    // update the tag
                    currChannel.pnlButton.Tag = i + ":" + tmpImgName;
                }

                // ALWAYS do these three lines last because they some times are thrown off visualy from the changes above
                currChannel.lblName.Size = new Size(currChannel.lblValue.Location.X - currChannel.lblName.Location.X - 5, 23);
                currChannel.lblValue.Size = new Size(currChannel.lblUnits.Location.X - currChannel.lblValue.Location.X - 5, 23);
                currChannel.lblUnits.Size = new Size(currChannel.pnlBg.Width - currChannel.lblUnits.Location.X - 5, 23);
            }
        }
        #region Private Members
        // tab reference
        private Tab tab = Tab.NULL;

        // is it expanded?
        public bool isExpanded = false;

        // for pushing up and down
        private int selectedIndex = -1;
        /// <summary>
        /// Set by a button click and copied into selectedIndex only by ApprovePendingSelection.
        /// </summary>
        private int pendingSelectedIndex = -1;

        // list of all the panels and buttons and such
        private List<SideNavChannel> allSideNavChannels = new List<SideNavChannel>();
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer container; none of the runtime-created row controls are added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Panel pnlExpandCollapse;
        public Label lblTitle_Unit;
        public Label lblTitle_Value;
        public Label lblTitle_Name;
        public Panel pnlSideBar;
        public Panel pnlHeader;

        /// <summary>
        /// Row controls parented to this control are children of it, so base.Dispose disposes them
        /// along with the designer controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the expand/collapse button at the left, the column-title header next to it, and
        /// a one-pixel gray divider anchored to the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideNavCh_WorkBenchUC));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle_Unit = new System.Windows.Forms.Label();
            this.lblTitle_Value = new System.Windows.Forms.Label();
            this.lblTitle_Name = new System.Windows.Forms.Label();
            this.pnlExpandCollapse = new System.Windows.Forms.Panel();
            this.pnlSideBar = new System.Windows.Forms.Panel();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlHeader.BackgroundImage")));
            this.pnlHeader.Controls.Add(this.lblTitle_Unit);
            this.pnlHeader.Controls.Add(this.lblTitle_Value);
            this.pnlHeader.Controls.Add(this.lblTitle_Name);
            this.pnlHeader.Location = new System.Drawing.Point(43, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(267, 33);
            this.pnlHeader.TabIndex = 31;
            // 
            // lblTitle_Unit
            // 
            this.lblTitle_Unit.AutoSize = true;
            this.lblTitle_Unit.Location = new System.Drawing.Point(188, 8);
            this.lblTitle_Unit.Name = "lblTitle_Unit";
            this.lblTitle_Unit.Size = new System.Drawing.Size(26, 13);
            this.lblTitle_Unit.TabIndex = 65;
            this.lblTitle_Unit.Text = "Unit";
            // 
            // lblTitle_Value
            // 
            this.lblTitle_Value.AutoSize = true;
            this.lblTitle_Value.Location = new System.Drawing.Point(105, 8);
            this.lblTitle_Value.Name = "lblTitle_Value";
            this.lblTitle_Value.Size = new System.Drawing.Size(57, 13);
            this.lblTitle_Value.TabIndex = 2;
            this.lblTitle_Value.Text = "Live Value";
            // 
            // lblTitle_Name
            // 
            this.lblTitle_Name.AutoSize = true;
            this.lblTitle_Name.Location = new System.Drawing.Point(9, 8);
            this.lblTitle_Name.Name = "lblTitle_Name";
            this.lblTitle_Name.Size = new System.Drawing.Size(35, 13);
            this.lblTitle_Name.TabIndex = 1;
            this.lblTitle_Name.Text = "Name";
            // 
            // pnlExpandCollapse
            // 
            this.pnlExpandCollapse.BackColor = System.Drawing.Color.Transparent;
            this.pnlExpandCollapse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlExpandCollapse.BackgroundImage")));
            this.pnlExpandCollapse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlExpandCollapse.Location = new System.Drawing.Point(0, 0);
            this.pnlExpandCollapse.Name = "pnlExpandCollapse";
            this.pnlExpandCollapse.Size = new System.Drawing.Size(43, 33);
            this.pnlExpandCollapse.TabIndex = 0;
            this.pnlExpandCollapse.Click += new System.EventHandler(this.pnlExpandCollapse_Click);
            // 
            // pnlSideBar
            // 
            this.pnlSideBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSideBar.BackColor = System.Drawing.Color.Gray;
            this.pnlSideBar.Location = new System.Drawing.Point(309, 0);
            this.pnlSideBar.Name = "pnlSideBar";
            this.pnlSideBar.Size = new System.Drawing.Size(1, 506);
            this.pnlSideBar.TabIndex = 96;
            // 
            // SideNavCh_WorkBenchUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSideBar);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlExpandCollapse);
            this.Name = "SideNavCh_WorkBench";
            this.Size = new System.Drawing.Size(310, 506);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
