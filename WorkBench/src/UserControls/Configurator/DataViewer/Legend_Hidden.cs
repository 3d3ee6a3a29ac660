using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Compact legend of a graph view: Show all / Hide all on top and one button per channel in two
    /// columns. The buttons' images are set by DataViewerSection; each button also writes its
    /// caption, greyed while disabled.
    /// </summary>
    public class Legend_Hidden : UserControl
    {
        private const int btnW = 34, btnH = 22, gap = 4;

        public Panel[] channelPanels;
        public Panel showAllPanel, hideAllPanel;

        /// <summary>
        /// The legend of a section: DI/Tot has its own buttons, Channels and Aux share theirs.
        /// </summary>
        public static Legend_Hidden Create(DVSectionType sectionType, DVGraphType graphType)
        {
            if (sectionType == DVSectionType.DI_TOT)
                return new Legend_Hidden_DITot(graphType);
            return new Legend_Hidden_ChAndAux(graphType);
        }

        protected void LayoutButtons(DVGraphType graphType, Panel[] channelPanels, string[] captions, Panel pnlShowAll, Panel pnlHideAll)
        {
            this.SuspendLayout();
            this.channelPanels = channelPanels;
            this.showAllPanel = pnlShowAll;
            this.hideAllPanel = pnlHideAll;
            AddButton(pnlShowAll, "All", gap, gap);
            AddButton(pnlHideAll, "None", gap * 2 + btnW, gap);
            // The distribution graph shows one channel at a time, so it has no show/hide all.
            pnlShowAll.Visible = pnlHideAll.Visible = graphType != DVGraphType.DIST;

            int rows = (channelPanels.Length + 1) / 2;
            for (int i = 0; i < channelPanels.Length; i++)
            {
                // The Tag is the channel number, 1-based, as the click handlers read it.
                channelPanels[i].Tag = (i + 1).ToString();
                AddButton(channelPanels[i], captions[i], gap + (i / rows) * (btnW + gap), gap + (1 + i % rows) * (btnH + gap));
            }
            this.Size = new Size(gap * 3 + btnW * 2, gap + (rows + 1) * (btnH + gap));
            this.ResumeLayout(false);
        }

        private void AddButton(Panel pnl, string caption, int x, int y)
        {
            pnl.Bounds = new Rectangle(x, y, btnW, btnH);
            pnl.BorderStyle = BorderStyle.FixedSingle;
            pnl.BackgroundImageLayout = ImageLayout.Stretch;
            pnl.Cursor = Cursors.Hand;
            pnl.Paint += delegate(object sender, PaintEventArgs e)
            {
                TextRenderer.DrawText(e.Graphics, caption, this.Font, pnl.ClientRectangle,
                    pnl.Enabled ? Color.Black : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            };
            pnl.EnabledChanged += delegate { pnl.Invalidate(); };
            this.Controls.Add(pnl);
        }
    }
}
