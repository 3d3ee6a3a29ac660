/*
 * Shows one device as a tile: a title image, a device picture drawn over a background, and a tick
 * mark that is visible only while the tile is active. The constructor loads the title, places the
 * tick and sets up the picture box, but nothing is drawn in it until ToggleState is first called.
 * GetDeviceImagePath builds the title and device image paths from the branding folder and the
 * product code. Clicking the picture raises DeviceSelected.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WorkBench.UI.UserControls_Gen
{
    public partial class Simulator_DeviceContainer : UserControl
    {
        #region Privates



        private enum State
        {
            UNINIT,
            INACTIVE,
            ACTIVE
        }
        /// <summary>
        /// Starting as UNINIT means the first ToggleState call always draws, whether it passes true
        /// or false.
        /// </summary>
        State state = State.UNINIT;

        CustomPictureBoxUC pbDevice = new CustomPictureBoxUC();

        #endregion // Privates


        #region Delegates And Events

        public event EventHandler DeviceSelected;
        #endregion // Delegates And Events

        public Define.ProductInfo.DeviceType deviceType;


        public Simulator_DeviceContainer(Define.ProductInfo.DeviceType deviceType)
        {
            InitializeComponent();
            this.deviceType = deviceType;

            // Load device title bar.
            try
            {
                // If the title image is missing, FromFile throws and the catch below keeps the
                // designer size of 73x16 for the title panel.
                string path = GetDeviceImagePath(deviceType, true);
                Image _img = Image.FromFile(path);
                this.pnlTitle.Size = _img.Size;
                this.pnlTitle.BackgroundImage = _img;
            }
            catch (Exception) { }

            // Position tick right next to title bar.
            int currentRightEdge = this.pnlTitle.Location.X + this.pnlTitle.Width + 12;
            if (currentRightEdge + this.pnlTick.Width > this.Width)
            {
                currentRightEdge = this.Width - this.pnlTick.Width;
            }
            pnlTick.Location = new Point(currentRightEdge, pnlTick.Location.Y);

            // Add picturebox to container.
            this.pbDevice.AutomaticRedraw = false;
            // ToggleState ends with an explicit Redraw after it adds its images.
            this.pbDevice.Parent = this.pnlDeviceContainer;
            this.pbDevice.Size = this.pnlDeviceContainer.Size;
            this.pbDevice.Location = new Point(0, 0);
            this.pbDevice.MouseClick += new MouseEventHandler(DeviceSelGen);
        }

        public void ToggleState(bool isActive)
        {
            State _toState = isActive ? State.ACTIVE : State.INACTIVE;
            // Asking for the current state again returns early and reloads nothing.
            if (_toState == this.state) { return; }                           // Sanity.
            this.state = _toState;

            // Clearing first keeps the layers from piling up on each toggle.
            this.pbDevice.ClearImages();

            // BG.
            string _path = Statix.filePath_Gen + "compatDev_BG";
            if (this.state == State.ACTIVE) { _path += "_Selected"; }
            _path += ".png";
            Image _imgBg = Image.FromFile(_path);
            // The background goes in before the device image, and both are added at (0,0) at their
            // own size.
            this.pbDevice.AddImage(new Bitmap(_imgBg), 0f, 0f, _imgBg.Width, _imgBg.Height, 0);

            // Device Img.
            try
            {
                string pathImg = Simulator_DeviceContainer.GetDeviceImagePath(this.deviceType, false);
                Image _imgDevice = Image.FromFile(pathImg);
                this.pbDevice.AddImage(new Bitmap(_imgDevice), 0f, 0f, _imgDevice.Width, _imgDevice.Height, 0);
            }
            catch (Exception) { }

            // Finish by drawing.
            this.pbDevice.Redraw();
            // The tick is shown only in ACTIVE.
            this.pnlTick.Visible = this.state == State.ACTIVE;
        }

        public static string GetDeviceImagePath(Define.ProductInfo.DeviceType deviceType, bool isTitle)
        {
            // For P2P_INPUT the title path is the branding folder + "cd_Title_" +
            // groupName_TwinLink + ".png". A short code such as "A/B" becomes "cd_A%B.png",
            // because '/' would split the file name into a folder.
            string pathImg = Statix.filePath_Branding + "cd_";
            if (isTitle) { pathImg += "Title_"; }
            if (deviceType == Define.ProductInfo.DeviceType.P2P_INPUT)
            {
                pathImg += Statix.productInfo.groupName_TwinLink;
            }
            else
            {
                string shortName = Statix.productInfo.GetShortProductCode(deviceType);
                pathImg += shortName.Replace('/', '%');
            }
            pathImg += ".png";
            return pathImg;
        }
        /// <summary>
        /// The sender is this container, not the picture box.
        /// </summary>
        private void DeviceSelGen(object sender, EventArgs e)
        {
            if (this.DeviceSelected != null)
            {
                this.DeviceSelected(this, EventArgs.Empty);
            }
        }

    }
}
