using System.Drawing;
using System.Windows.Forms;
using WorkBench.UI.ColorTheme;
using ZedGraph;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// One time graph holding every shown channel of a section, each in its own colour, with the
    /// section's legend. Channel names and units show in the graph's own legend.
    /// </summary>
    public class MasterGraphUC : GenGraphUC
    {
        /// <summary>
        /// DataViewerSection tells the master graph from the tiles by this part of the control name.
        /// </summary>
        public static string masterGraphNamePrefix = "zgcMaster";

        public ZedGraphControl zgcMaster = new ZedGraphControl();
        /// <summary>
        /// One flag per channel: shown on the graph. A field, as the database reads it by ref.
        /// </summary>
        public bool[] prefMasterChannels;
        /// <summary>
        /// The legend serves both the hidden-name and shown-name states, so each pair refers to the
        /// same buttons.
        /// </summary>
        public Panel[] arrPnlChanRef_Hidden, arrPnlChanRef_Shown;
        public Panel pnlShowAll_Hidden, pnlHideAll_Hidden, pnlShowAll_Shown, pnlHideAll_Shown;
        public Fill fillMainChart = new Fill(Color.White);
        public Fill fillMainBorder = new Fill(Color.FromArgb(245, 245, 245));
        public bool graphsHaveLoaded = false;
        public bool showingCroppedRange = false;

        private string[] curveNames;

        public MasterGraphUC(DVSectionType dvSectionType, int numChannels)
        {
            this.dvSectionType = dvSectionType;
            prefMasterChannels = new bool[numChannels];
            curveNames = new string[numChannels];
            for (int i = 0; i < numChannels; i++)
            {
                prefMasterChannels[i] = true;
                curveNames[i] = (i + 1).ToString();
            }

            zgcMaster.Name = masterGraphNamePrefix + "_" + dvSectionType;
            zgcMaster.Dock = DockStyle.Fill;
            zgcMaster.Parent = pnlGraphContainer;
            // The date axis and its labels are set by DataViewerSection.InitMasterAndDistGraphs.
            HookGraphEvents(zgcMaster);
            zgcMaster.GraphPane.Legend.Position = LegendPos.Bottom;
            zgcMaster.GraphPane.Legend.FontSpec.Size = 8f;

            Legend_Hidden legend = Legend_Hidden.Create(dvSectionType, DVGraphType.MAIN);
            arrPnlChanRef_Hidden = arrPnlChanRef_Shown = legend.channelPanels;
            pnlShowAll_Hidden = pnlShowAll_Shown = legend.showAllPanel;
            pnlHideAll_Hidden = pnlHideAll_Shown = legend.hideAllPanel;
            HookLegend(legend);
            FormatGraphAndLegendContainers(legend);
            PositionLegendShadowTile();
        }

        /// <summary>
        /// Adds a curve for each shown channel; refreshing is left to the caller, so this may run
        /// on a worker.
        /// </summary>
        public void DrawMainGraphNoBreaks(PointPairList[] arrPPL)
        {
            GraphPane pane = zgcMaster.GraphPane;
            pane.CurveList.Clear();
            for (int i = 0; i < arrPPL.Length && i < prefMasterChannels.Length; i++)
            {
                if (prefMasterChannels[i])
                    pane.AddCurve(curveNames[i], arrPPL[i], DVColors.channelColors[i % DVColors.channelColors.Length], SymbolType.None).Tag = i;
            }
            pane.Legend.IsVisible = pane.CurveList.Count > 0;
            graphsHaveLoaded = true;
        }

        public void RefreshGraph()
        {
            RefreshGraph(ref zgcMaster);
        }

        /// <summary>
        /// Curve names take the form "name (unit)"; a missing name gives the channel number.
        /// </summary>
        public void UpdateLegendNames(DVSettClass settings, string[] names, string[] units)
        {
            for (int i = 0; i < curveNames.Length; i++)
            {
                string name = string.IsNullOrEmpty(names[i]) ? (i + 1).ToString() : names[i];
                curveNames[i] = string.IsNullOrEmpty(units[i]) ? name : name + " (" + units[i] + ")";
            }
            foreach (CurveItem curve in zgcMaster.GraphPane.CurveList)
                curve.Label.Text = curveNames[(int)curve.Tag];
        }
    }
}
