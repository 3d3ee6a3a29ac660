using System;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Base of the data viewer's graph views: a graph container filling the view and a legend
    /// container on its right, with the helpers the views share.
    /// </summary>
    public class GenGraphUC : UserControl
    {
        public DVSectionType dvSectionType = DVSectionType.NULL;

        public Panel pnlGraphContainer = new Panel();
        public Panel pnlLegendContainer = new Panel();
        private Panel pnlLegendShadow = new Panel();

        /// <summary>
        /// Raised with the clicked legend panel as sender; its Tag is the channel number.
        /// </summary>
        public event EventHandler ChClick;
        public event EventHandler ShowAllClick;
        public event EventHandler HideAllClick;
        /// <summary>
        /// The graph events below are raised with the graph control as sender.
        /// </summary>
        public event EventHandler ZGC_GenZoomPanEvent;
        public event EventHandler ZGC_ScrollProgressEvent;
        public event MouseEventHandler ZGC_MouseMoveEvent;
        public event EventHandler ZGC_MouseLeave;
        public event EventHandler SetPrefTS_Clicked;

        public ZedGraphControl zgcLastHovered;

        public GenGraphUC()
        {
            this.Size = new Size(826, 369);
            this.Dock = DockStyle.Fill;
            // The fill container is added first so that the right-docked legend is laid out before
            // it.
            pnlGraphContainer.Dock = DockStyle.Fill;
            pnlLegendContainer.Dock = DockStyle.Right;
            pnlLegendShadow.BackColor = Color.FromArgb(220, 220, 220);
            pnlLegendShadow.Parent = pnlLegendContainer;
            this.Controls.Add(pnlGraphContainer);
            this.Controls.Add(pnlLegendContainer);
        }

        protected void ChClicked(object sender, EventArgs e)
        {
            if (ChClick != null)
                ChClick(sender, e);
        }

        /// <summary>
        /// Wires a legend's buttons to ChClick, ShowAllClick and HideAllClick.
        /// </summary>
        protected void HookLegend(Legend_Hidden legend)
        {
            foreach (Panel pnl in legend.channelPanels)
                pnl.Click += new EventHandler(ChClicked);
            legend.showAllPanel.Click += delegate { if (ShowAllClick != null) ShowAllClick(this, EventArgs.Empty); };
            legend.hideAllPanel.Click += delegate { if (HideAllClick != null) HideAllClick(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Passes on a time graph's zoom, pan, scroll and mouse events with the graph as sender.
        /// </summary>
        protected void HookGraphEvents(ZedGraphControl zgc)
        {
            zgc.ZoomEvent += delegate(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
            {
                if (ZGC_GenZoomPanEvent != null) ZGC_GenZoomPanEvent(sender, EventArgs.Empty);
            };
            zgc.ScrollProgressEvent += delegate(ZedGraphControl sender, ScrollBar scrollBar, ZoomState oldState, ZoomState newState)
            {
                if (ZGC_ScrollProgressEvent != null) ZGC_ScrollProgressEvent(sender, EventArgs.Empty);
            };
            zgc.MouseMove += delegate(object sender, MouseEventArgs e) { if (ZGC_MouseMoveEvent != null) ZGC_MouseMoveEvent(sender, e); };
            zgc.MouseEnter += delegate(object sender, EventArgs e) { zgcLastHovered = (ZedGraphControl)sender; };
            zgc.MouseLeave += delegate(object sender, EventArgs e) { if (ZGC_MouseLeave != null) ZGC_MouseLeave(sender, e); };
        }

        /// <summary>
        /// Adds "Use this time span for auto-scroll" to a graph's context menu; it raises
        /// SetPrefTS_Clicked.
        /// </summary>
        public void MyContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Use this time span for auto-scroll");
            item.Click += delegate { if (SetPrefTS_Clicked != null) SetPrefTS_Clicked(sender, EventArgs.Empty); };
            menuStrip.Items.Insert(0, item);
        }

        /// <summary>
        /// Time labels: the time of day while the axis spans less than a day, else date and time.
        /// </summary>
        public string XScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            DateTime dt = XDate.XLDateToDateTime(val);
            if (axis.Scale.Max - axis.Scale.Min < 1.0)
                return dt.ToLongTimeString();
            return dt.ToShortDateString() + " " + dt.ToShortTimeString();
        }

        public void RefreshGraph(ref ZedGraphControl zgc)
        {
            zgc.AxisChange();
            Define.Utilities.Helper.InvalidateAndRefreshControl(zgc);
        }

        /// <summary>
        /// Puts the legend into the legend container, which takes the legend's width.
        /// </summary>
        public void FormatGraphAndLegendContainers(UserControl legend)
        {
            legend.Parent = pnlLegendContainer;
            pnlLegendContainer.BackColor = legend.BackColor = Color.FromArgb(245, 245, 245);
            pnlLegendContainer.Width = legend.Width + 4;
        }

        /// <summary>
        /// The shadow is a thin strip down the left edge of the legend container, the legend right
        /// of it.
        /// </summary>
        public void PositionLegendShadowTile()
        {
            pnlLegendShadow.Bounds = new Rectangle(0, 0, 4, pnlLegendContainer.Height);
            pnlLegendShadow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            foreach (Control c in pnlLegendContainer.Controls)
            {
                if (c != pnlLegendShadow)
                    c.Location = new Point(pnlLegendShadow.Width, 0);
            }
        }

        public void AddNoDataLabel(GraphPane pane)
        {
            TextObj text = new TextObj("No data in this range", 0.5, 0.5, CoordType.ChartFraction, AlignH.Center, AlignV.Center);
            text.FontSpec.Size = 14f;
            text.FontSpec.FontColor = Color.Gray;
            text.FontSpec.Border.IsVisible = false;
            text.FontSpec.Fill.IsVisible = false;
            pane.GraphObjList.Add(text);
        }

        /// <summary>
        /// Hides the scales and grids of a graph with nothing to show; UnblankGraph shows them again.
        /// </summary>
        public void BlankGraph(ZedGraphControl zgc, bool refresh)
        {
            SetScalesAndGridsVisible(zgc, false, refresh);
        }

        public void UnblankGraph(ZedGraphControl zgc, bool refresh)
        {
            SetScalesAndGridsVisible(zgc, true, refresh);
        }

        private void SetScalesAndGridsVisible(ZedGraphControl zgc, bool visible, bool refresh)
        {
            GraphPane pane = zgc.GraphPane;
            pane.XAxis.Scale.IsVisible = pane.YAxis.Scale.IsVisible = visible;
            pane.XAxis.MajorGrid.IsVisible = pane.YAxis.MajorGrid.IsVisible = visible;
            if (refresh)
                RefreshGraph(ref zgc);
        }

        /// <summary>
        /// Grab mode pans with the left button; selection-zoom mode zooms a dragged box with it and
        /// pans with Ctrl held.
        /// </summary>
        public void TogglePanOrSelectZoom(bool isPan, ZedGraphControl zgc)
        {
            zgc.PanButtons = MouseButtons.Left;
            zgc.PanModifierKeys = isPan ? Keys.None : Keys.Control;
            zgc.ZoomButtons = isPan ? MouseButtons.None : MouseButtons.Left;
        }
    }
}
