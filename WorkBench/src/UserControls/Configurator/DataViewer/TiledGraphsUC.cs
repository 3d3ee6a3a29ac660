/*
 * Graph control with one ZedGraph tile per channel of a section. The constructor builds a tile for
 * each channel, with all of them shown at first, wires selection, double click and the base
 * class's graph events, and takes its legend panels from Legend_Hidden. InitGraphs sets each
 * tile's titles from the settings and lays the tiles out. DrawSubGraphsNoBreaks and
 * DrawSingleGraphTile replace a tile's curve and record its time span, and RefreshAllGraphs
 * redraws. prefTiledChannels decides which tiles ShowVisibleTiles places. A double click edits it
 * and raises zgcDoubleClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.UI.ColorTheme;
using ZedGraph;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// One small time graph per channel of a section, the shown ones laid out as a grid. A click
    /// selects a tile for the tools; a double click shows that tile alone, and again brings the
    /// others back.
    /// </summary>
    public class TiledGraphsUC : GenGraphUC
    {
        /// <summary>
        /// Tiles are named this prefix, '_' and the channel number (1-based).
        /// </summary>
        public static string tiledGraphNamePrefix = "zgcTile";

        public class MinMax
        {
            public double min, max;
        }

        public ZedGraphControl[] arrZGCs;
        /// <summary>
        /// The tile with the blue border. It is null until any tile is first clicked.
        /// </summary>
        public ZedGraphControl zgcLastSelected;
        /// <summary>
        /// One flag per channel: tile shown. A field, as the database reads it by ref.
        /// </summary>
        public bool[] prefTiledChannels;
        public Panel[] arrPnlChanRef;
        public Panel pnlShowAll, pnlHideAll;
        public bool graphsHaveLoaded = false;
        public bool[] showingCroppedRange;
        /// <summary>
        /// First and last time (XDate) drawn on each tile.
        /// </summary>
        public MinMax[] arr_MinMax_Time;

        public event EventHandler zgcDoubleClick;

        /// <summary>
        /// The shown flags saved when a double click leaves one tile. It is null when no tile has
        /// been singled out.
        /// </summary>
        private bool[] prefsBeforeSingleTile;

        public TiledGraphsUC(DVSectionType dvSectionType, int numChannels)
        {
            this.dvSectionType = dvSectionType;
            arrZGCs = new ZedGraphControl[numChannels];
            prefTiledChannels = new bool[numChannels];
            showingCroppedRange = new bool[numChannels];
            arr_MinMax_Time = new MinMax[numChannels];

            for (int i = 0; i < numChannels; i++)
            {
                prefTiledChannels[i] = true;
                arr_MinMax_Time[i] = new MinMax();

                ZedGraphControl zgc = new ZedGraphControl();
                // Channel index 0 gives the name zgcTile_1.
                zgc.Name = tiledGraphNamePrefix + "_" + (i + 1);
                zgc.IsShowHScrollBar = zgc.IsShowVScrollBar = false;
                // Fonts keep their size on a small tile instead of shrinking with it.
                zgc.GraphPane.IsFontsScaled = false;
                zgc.GraphPane.Title.FontSpec.Size = 9f;
                zgc.GraphPane.XAxis.Scale.FontSpec.Size = zgc.GraphPane.YAxis.Scale.FontSpec.Size = 7f;
                zgc.GraphPane.XAxis.Title.FontSpec.Size = zgc.GraphPane.YAxis.Title.FontSpec.Size = 8f;
                zgc.GraphPane.XAxis.Type = AxisType.Date;
                zgc.GraphPane.XAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(XScaleFormatEvent);
                zgc.GraphPane.Legend.IsVisible = false;
                HookGraphEvents(zgc);
                zgc.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
                zgc.MouseDown += new MouseEventHandler(zgc_MouseDown);
                zgc.DoubleClick += new EventHandler(zgc_DoubleClick);
                zgc.Parent = pnlGraphContainer;
                arrZGCs[i] = zgc;
            }

            Legend_Hidden legend = Legend_Hidden.Create(dvSectionType, DVGraphType.CHAN);
            arrPnlChanRef = legend.channelPanels;
            pnlShowAll = legend.showAllPanel;
            pnlHideAll = legend.hideAllPanel;
            HookLegend(legend);
            FormatGraphAndLegendContainers(legend);
            PositionLegendShadowTile();

            // Lays the tiles out again whenever the container changes size.
            pnlGraphContainer.Resize += delegate { ShowVisibleTiles(); };
        }

        private void zgc_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the last clicked tile keeps the blue border: the previous one turns black
            // again.
            if (zgcLastSelected != null)
                zgcLastSelected.GraphPane.Border.Color = Color.Black;
            zgcLastSelected = (ZedGraphControl)sender;
            zgcLastSelected.GraphPane.Border.Color = Color.RoyalBlue;
            zgcLastSelected.Invalidate();
        }

        private void zgc_DoubleClick(object sender, EventArgs e)
        {
            int chIndex = Array.IndexOf(arrZGCs, sender);
            // With more than one tile shown, every other tile is hidden. With one or none shown,
            // the saved flags come back if a double click saved them; otherwise nothing changes.
            if (GetPrefTilesCount() > 1)
            {
                // Cloned rather than shared, because the loop below overwrites prefTiledChannels.
                prefsBeforeSingleTile = (bool[])prefTiledChannels.Clone();
                for (int i = 0; i < prefTiledChannels.Length; i++)
                    prefTiledChannels[i] = (i == chIndex);
            }
            else if (prefsBeforeSingleTile != null)
            {
                // Copied into the existing array, so code holding a reference to prefTiledChannels
                // sees the change.
                Array.Copy(prefsBeforeSingleTile, prefTiledChannels, prefTiledChannels.Length);
                prefsBeforeSingleTile = null;
            }
            // This method does not call ShowVisibleTiles itself.
            if (zgcDoubleClick != null)
                zgcDoubleClick(sender, e);
        }

        /// <summary>
        /// Titles and axis labels come from the section's sub-graph labels of the settings, where
        /// "$CH_NAME" and "$CH_UNIT" stand for the channel's name and unit.
        /// </summary>
        public void InitGraphs(DVSettClass settings, string[] names, string[] units, bool grabActive)
        {
            // Any section other than AUX and DI_TOT uses the channel labels.
            GraphLabels[] labels = settings.ch_SubGraph_Labels;
            if (dvSectionType == DVSectionType.AUX)
                labels = settings.aux_SubGraph_Labels;
            else if (dvSectionType == DVSectionType.DI_TOT)
            {
                // DI labels fill the first slots and Tot labels follow, in one array sized to the
                // tile count. For example, 4 DI labels and 2 Tot labels on 6 tiles take indexes
                // 0–3 and 4–5.
                labels = new GraphLabels[arrZGCs.Length];
                settings.di_SubGraph_Labels.CopyTo(labels, 0);
                settings.tot_SubGraph_Labels.CopyTo(labels, settings.di_SubGraph_Labels.Length);
            }

            for (int i = 0; i < arrZGCs.Length; i++)
            {
                // A tile with no label entry, or a null one, gets the default: the channel name as
                // title, no X title and the channel unit as Y title.
                GraphLabels gl = (i < labels.Length && labels[i] != null) ? labels[i] : new GraphLabels("$CH_NAME", "", "$CH_UNIT");
                GraphPane pane = arrZGCs[i].GraphPane;
                // Only an exact "$CH_NAME" is replaced. The placeholder inside longer text stays
                // as written.
                pane.Title.Text = (gl.title == "$CH_NAME") ? names[i] : gl.title;
                pane.XAxis.Title.Text = gl.x_axis;
                pane.YAxis.Title.Text = (gl.y_axis == "$CH_UNIT") ? units[i] : gl.y_axis;
                TogglePanOrSelectZoom(grabActive, arrZGCs[i]);
            }
            graphsHaveLoaded = true;
            ShowVisibleTiles();
        }

        /// <summary>
        /// Lays the shown tiles out as a grid of about as many columns as rows.
        /// </summary>
        public void ShowVisibleTiles()
        {
            int count = GetPrefTilesCount();
            // For example, with 5 shown tiles cols = ceil(√5) = 3 and rows = ceil(5/3) = 2, filled
            // left to right and then down. With none shown, both are 1 and every tile is hidden.
            int cols = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(count)));
            int rows = Math.Max(1, (int)Math.Ceiling(count / (double)cols));
            // Integer division drops the leftover pixels at the right and bottom.
            int w = pnlGraphContainer.ClientSize.Width / cols;
            int h = pnlGraphContainer.ClientSize.Height / rows;

            int n = 0;
            for (int i = 0; i < arrZGCs.Length; i++)
            {
                arrZGCs[i].Visible = prefTiledChannels[i];
                if (prefTiledChannels[i])
                {
                    // n counts only shown tiles, so hidden ones leave no gap in the grid.
                    arrZGCs[i].Bounds = new Rectangle((n % cols) * w, (n / cols) * h, w, h);
                    n++;
                }
            }
        }

        public void DrawSubGraphsNoBreaks(PointPairList[] arrPPL)
        {
            // Stops at the shorter of the two arrays, so any extra tiles keep their old curve.
            for (int i = 0; i < arrZGCs.Length && i < arrPPL.Length; i++)
                DrawSingleGraphTile(arrZGCs[i], i, arrPPL[i]);
        }

        public void DrawSingleGraphTile(ZedGraphControl zgc, int chIndex, PointPairList ppl)
        {
            // The old curve is removed first, so each tile holds one curve.
            zgc.GraphPane.CurveList.Clear();
            // Colours repeat in order when there are more channels than colours.
            zgc.GraphPane.AddCurve("", ppl, DVColors.channelColors[chIndex % DVColors.channelColors.Length], SymbolType.None);
            // An empty list leaves the previous span in arr_MinMax_Time. Otherwise the first and
            // last X are taken, which is the time span when the points are in time order.
            if (ppl.Count > 0)
            {
                arr_MinMax_Time[chIndex].min = ppl[0].X;
                arr_MinMax_Time[chIndex].max = ppl[ppl.Count - 1].X;
            }
        }

        public void RefreshAllGraphs()
        {
            for (int i = 0; i < arrZGCs.Length; i++)
                RefreshGraph(ref arrZGCs[i]);
        }

        public int GetPrefTilesCount()
        {
            int count = 0;
            foreach (bool shown in prefTiledChannels)
                if (shown) count++;
            return count;
        }

        public ZedGraphControl GetSingleVisibleTile()
        {
            // Returns the first shown tile. With several shown, that is the lowest channel.
            int index = Array.IndexOf(prefTiledChannels, true);
            return index < 0 ? null : arrZGCs[index];
        }
    }
}
