/*
 * Builds a narrow vertical strip of clickable channel panels whose count, size and strip width
 * depend on the NavType given to the constructor. The constructor creates every panel, so the
 * image, visibility and enabled setters only work afterwards and take a 0-based index into that
 * set. Clicking a panel raises ChannelSelected with the panel's 1-based channel number as a
 * string. NavType.NONE creates no panels and sets the width to 0, so any index then throws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Define.Utilities;

namespace WorkBench
{
    public partial class SideNavChannels : UserControl
    {
        #region Privates

        /// <summary>
        /// Index i holds the panel for channel i + 1, matching its Tag.
        /// </summary>
        private Panel[] arrPnlCh;

        #endregion // Privates


        #region Delegates And Events

        /// <summary>
        /// The event argument is the clicked panel's Tag, "1" up to the channel count.
        /// </summary>
        public event EventHandler<EventArgs<string>> ChannelSelected;
        #endregion // Delegates And Events

        private NavType _navType = NavType.NONE;
        public NavType navType { get { return this._navType; } }

        public enum NavType
        {
            NONE,
            TOOLBOX_GEN,
            P2P_SETPOINTS
        }

        public SideNavChannels(NavType navType)
        {
            // Set native members.
            this.InitializeComponent();
            this._navType = navType;

            // Working variables.
            int numberOfChannels = 0;
            int parentWidth = 0;
            Size chSize = new Size(0, 0);
            int xOffset = 0;
            // Panels stack with no gap: for P2P_SETPOINTS the four 41x27 panels sit at x = 7 and y
            // = 10, 37, 64 and 91, and the width becomes 56.
            int yOffset = 10;

            // Set parameters according to nav type.
            switch (navType)
            {
                case NavType.TOOLBOX_GEN:
                    numberOfChannels = 2;
                    parentWidth = 45;
                    chSize = new Size(34, 27);
                    xOffset = 5;
                    break;

                case NavType.P2P_SETPOINTS:
                    numberOfChannels = 4;
                    parentWidth = 56;
                    chSize = new Size(41, 27);
                    xOffset = 7;
                    break;
            }

            // Create channel panels.
            this.arrPnlCh = new Panel[numberOfChannels];
            for (int i = 0; i < numberOfChannels; i++)
            {
                Panel _pnlCh = new Panel();
                this.arrPnlCh[i] = _pnlCh;
                // Setting Parent adds the panel to this control's Controls, which makes it shown
                // and clickable.
                _pnlCh.Parent = this;
                _pnlCh.Location = new Point(xOffset, yOffset);
                _pnlCh.Size = chSize;
                yOffset += _pnlCh.Height;
                _pnlCh.Tag = (i + 1).ToString();
                _pnlCh.Click += new EventHandler(this.ClickHandler);
            }

            // Resize width.
            this.Width = parentWidth;
        }
        /// <summary>
        /// Nothing is raised while there are no subscribers; the cast to Panel means this handler
        /// must only be attached to Panel clicks.
        /// </summary>
        public void ClickHandler(object sender, EventArgs e)
        {
            if (this.ChannelSelected != null)
            {
                Panel _pnl = (Panel)sender;
                string _ch = _pnl.Tag.ToString();
                this.ChannelSelected(this, new EventArgs<string>(_ch));
            }
        }
        public void AssignImage(int chIndex, string imagePath)
        {
            // Image.FromFile throws if the file is missing or is not an image, and an index
            // outside the created panels throws as well.
            this.arrPnlCh[chIndex].BackgroundImage = Image.FromFile(imagePath);
        }
        public void SetImageVisible(int chIndex, bool visible)
        {
            this.arrPnlCh[chIndex].Visible = visible;
        }
        public void SetImageEnabled(int chIndex, bool enabled)
        {
            this.arrPnlCh[chIndex].Enabled = enabled;
        }
    }
}
