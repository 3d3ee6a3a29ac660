/*
 * Turns a strip of image panels into a graph toolbar. Each panel's click, or mouse-down for the
 * two zoom panels, is re-raised as a public event with this control as sender and EventArgs.Empty,
 * so the hosting viewer handles the tools without touching the panels. The two SetupUI methods
 * choose which panels show for line or distribution graphs and slide the Print panel into the gap.
 * The Toggle methods load a plain or "_Selected" image from disk and store the state in the
 * panel's Tag, which toolGrabIsActive reads back. The zoom-held flags are public, and this class
 * only clears them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Define.Utilities;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    public partial class Tools_Graphs : UserControl
    {
        /// <summary>
        /// InitializeComponent must run before the tooltips are set, because it creates the panels
        /// they attach to; ShowAlways lets tips show even when the form is not active.
        /// </summary>
        public Tools_Graphs()
        {
            InitializeComponent();

            // Setup the tooltips
            var toolTip = new ToolTip {ShowAlways = true};
            toolTip.SetToolTip(pnlToolSelectZoom, "Selection Zoom");
            toolTip.SetToolTip(pnlToolGrab, "Move Graph");
            toolTip.SetToolTip(pnlToolZoomIn, "Zoom In");
            toolTip.SetToolTip(pnlToolZoomOut, "Zoom Out");
            toolTip.SetToolTip(pnlToolScaleBoth, "Scale Both Axes to Include All Data");
            toolTip.SetToolTip(pnlToolScaleX, "Scale X Axis to Include All Data");
            toolTip.SetToolTip(pnlToolScaleY, "Scale Y Axis to Include All Data");
            toolTip.SetToolTip(pnlSetY, "Set Y Axis Range");
            toolTip.SetToolTip(pnlSetX, "Set X Axis Range");
            toolTip.SetToolTip(pnlToolPrint, "Print");
            toolTip.SetToolTip(pnlToolAutoScroll, "Auto-Scroll");
        }

        #region Event Handlers and Fields

        public event EventHandler Grab_Click;
        public event EventHandler SelectZoom_Click;
        public event EventHandler ZoomIn_MouseDown;
        public event EventHandler ZoomOut_MouseDown;
        public event EventHandler ScaleBoth_Click;
        public event EventHandler ScaleX_Click;
        public event EventHandler ScaleY_Click;
        public event EventHandler SetX_Click;
        public event EventHandler SetY_Click;
        public event EventHandler Print_Click;
        public event EventHandler AutoScroll_Click;

        #endregion

        #region Instance Fields

        /// <summary>
        /// Both flags are cleared on MouseUp and on MouseLeave, so dragging off a zoom panel with
        /// the button held ends the hold as a release would.
        /// </summary>
        public bool zoomInHeldDown = false;
        public bool zoomOutHeldDown = false;
        /// <summary>
        /// These are base file names: GenToggle appends "_Selected" when the tool is on, then
        /// ".png".
        /// </summary>
        private string imgGrab = "icon_DV_Hand";
        private string imgSelectZoom = "icon_DV_SelectMagnify";
        private string imgAutoScroll = "icon_DV_TrackTime";

        #endregion

        #region Instance Methods

        /// <summary>
        /// Auto-scroll shows only for the ONLINE source type. Print is placed right after pnlSetY:
        /// 261 + 41 = 302, the same spot the designer gives it.
        /// </summary>
        public void SetupUI_LineGraphs(DVSourceType sourceType)
        {
            pnlSetX.Visible = pnlSetY.Visible = true;
            pnlToolAutoScroll.Visible = sourceType == DVSourceType.ONLINE;
            pnlToolPrint.Location = new Point(
                pnlSetY.Location.X + pnlSetY.Width, pnlToolPrint.Location.Y);
        }

        /// <summary>
        /// With the axis-range panels hidden, Print moves next to pnlToolScaleY: 191 + 28 = 219,
        /// which is pnlSetX's slot, so no gap is left.
        /// </summary>
        public void SetupUI_DistGraph()
        {
            pnlSetX.Visible = pnlSetY.Visible = pnlToolAutoScroll.Visible = false;
            pnlToolPrint.Location = new Point(
                pnlToolScaleY.Location.X + pnlToolScaleY.Width, pnlToolPrint.Location.Y);
        }

        #endregion

        #region Event Handling Methods

        private void pnlToolGrab_Click(object sender, EventArgs e)
        {
            // Raising an event that has no subscribers would throw a NullReferenceException, so
            // each handler checks first.
            if (Grab_Click != null)
            {
                Grab_Click(this, EventArgs.Empty);
            }
        }

        private void pnlToolSelectZoom_Click(object sender, EventArgs e)
        {
            if (SelectZoom_Click != null)
            {
                SelectZoom_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Zoom panels raise their event on mouse-down rather than click, so a subscriber can react
        /// while the button is still held.
        /// </summary>
        private void pnlToolZoomIn_MouseDown(object sender, MouseEventArgs e)
        {
            if (ZoomIn_MouseDown != null)
            {
                ZoomIn_MouseDown(this, EventArgs.Empty);
            } 
        }

        private void pnlToolZoomIn_MouseUp(object sender, MouseEventArgs e)
        {
            zoomInHeldDown = false;
        }

        private void pnlToolZoomIn_MouseLeave(object sender, EventArgs e)
        {
            zoomInHeldDown = false;
        }

        private void pnlToolZoomOut_MouseDown(object sender, MouseEventArgs e)
        {
            if (ZoomOut_MouseDown != null)
            {
                ZoomOut_MouseDown(this, EventArgs.Empty);
            } 
        }

        private void pnlToolZoomOut_MouseUp(object sender, MouseEventArgs e)
        {
            zoomOutHeldDown = false;
        }

        private void pnlToolZoomOut_MouseLeave(object sender, EventArgs e)
        {
            zoomOutHeldDown = false;
        }

        private void pnlToolScaleBoth_Click(object sender, EventArgs e)
        {
            if (ScaleBoth_Click != null)
            {
                ScaleBoth_Click(this, EventArgs.Empty);
            }
        }

        private void pnlToolScaleX_Click(object sender, EventArgs e)
        {
            if (ScaleX_Click != null)
            {
                ScaleX_Click(this, EventArgs.Empty);
            }
        }

        private void pnlToolScaleY_Click(object sender, EventArgs e)
        {
            if (ScaleY_Click != null)
            {
                ScaleY_Click(this, EventArgs.Empty);
            }
        }

        private void pnlToolPrint_Click(object sender, EventArgs e)
        {
            if (Print_Click != null)
            {
                Print_Click(this, EventArgs.Empty);
            }
        }

        private void pnlToolAutoScroll_Click(object sender, EventArgs e)
        {
            if (AutoScroll_Click != null)
            {
                AutoScroll_Click(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Example: (true, pnlToolGrab, "icon_DV_Hand") loads Statix.filePath_Dataviewer +
        /// "icon_DV_Hand_Selected.png" and sets Tag to "1". The folder and file name are joined by
        /// plain concatenation, so the folder path has to end with a separator.
        /// </summary>
        private void GenToggle(bool isSelected, Panel pnl, string img)
        {
            if (isSelected) img += "_Selected";
            img += ".png";
            pnl.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + img);
            pnl.Tag = isSelected ? "1" : "0";

            pnl.InvalidateAndRefreshControl();
        }

        public void ToggleGrab(bool isSelected)
        {
            GenToggle(isSelected, pnlToolGrab, imgGrab);
        }

        public void ToggleSelectionZoom(bool isSelected)
        {
            GenToggle(isSelected, pnlToolSelectZoom, imgSelectZoom);
        }

        public void ToggleAutoScroll(bool isSelected)
        {
            GenToggle(isSelected, pnlToolAutoScroll, imgAutoScroll);
        }

        /// <summary>
        /// Reads the Tag written by GenToggle; the designer leaves Tag unset, so ToggleGrab must
        /// run at least once before this is read.
        /// </summary>
        public bool toolGrabIsActive { get { return pnlToolGrab.Tag.ToString() == "1"; } }

        /// <summary>
        /// The SetX and SetY panels are visible only after SetupUI_LineGraphs, so these events can
        /// fire only in that layout.
        /// </summary>
        private void pnlSetX_Click(object sender, EventArgs e)
        {
            if (SetX_Click != null)
            {
                SetX_Click(this, EventArgs.Empty);
            }
        }

        private void pnlSetY_Click(object sender, EventArgs e)
        {
            if (SetY_Click != null)
            {
                SetY_Click(this, EventArgs.Empty);
            }
        }
    }
}
