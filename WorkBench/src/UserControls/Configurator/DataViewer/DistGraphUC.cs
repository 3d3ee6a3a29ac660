/*
 * Draws a distribution bar chart for one selected channel: each bar is a distinct sample value,
 * and its height is how many times that value occurs. DistributionProcessing_DB rebuilds the tally
 * from the filtered database table and works out the axis extents and bar width.
 * CompareNewValuesAndThenClearList adds the values buffered per channel in newValues to that
 * tally. GraphDistribution then draws the tally on the ZedGraph pane, rescales once after a
 * distribution-button event, and blanks or unblanks the graph as the tally empties or fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.Helpers;
using ZedGraph;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    public partial class DistGraphUC : GenGraphUC
    {
        #region Item Declarations

        /// <summary>
        /// One-based channel number; it is used as selectedChannel - 1 to index newValues and
        /// matches the panel Tags set in AssignButtonReferencesAndTags.
        /// </summary>
        public int selectedChannel = 1;

        public ZedGraphControl zgc = new ZedGraphControl();

        /// <summary>
        /// Index 0 holds the minimum and index 1 the maximum; DistributionProcessing_DB fills both
        /// arrays, and ScaleX and ScaleY read them.
        /// </summary>
        private double[] minMax_X = new double[2];
        private double[] minMax_Y = new double[2];

        /// <summary>
        /// Distinct sample values as X with their occurrence counts as Y, kept in the order each
        /// value was first seen, not sorted.
        /// </summary>
        public PointPairList distTallyPPL = new PointPairList();

        /// <summary>
        /// Bar width written to ClusterScaleWidth by GraphDistribution; it stays 1.0 until the
        /// tally holds at least two distinct values.
        /// </summary>
        private double clusterWidth = 1.0;

        /// <summary>
        /// Number of parsed samples behind the current tally, including values added later from
        /// newValues.
        /// </summary>
        public int visibleSamplesCount = 0;

        // DistBtn event means that the dist button was clicked, but we'll only know for sure 
        // from inside the dist graphing method. This bool tells us to scale because the event handler
        // in the parent form will have already triggered the RefreshGraph() method and this will
        // prevent a call cascade for performance reasons
        public bool isDistBtnEvent = false;
        
        // quick object references for things that don't change
        public Fill fillBarBorder = new Fill(Color.FromArgb(245, 245, 245));
        public Fill fillBarChart = new Fill(Color.FromArgb(255, 255, 255));
        public Fill fillDistBar = new Fill(Color.FromArgb(51, 133, 214), Color.FromArgb(141, 213, 255), Color.FromArgb(51, 133, 214));  
        #endregion

        //needed to handle graph ranges that have no data in them
        public bool dist_graphBlankedDueToNoData = false;

        /// <summary>
        /// The channel arrays are sized from numChannels, but AssignButtonReferencesAndTags fills
        /// 14 entries for DI_TOT and 16 otherwise. numChannels must be at least that large, or the
        /// assignments throw IndexOutOfRangeException.
        /// </summary>
        public DistGraphUC(DVSectionType dvSection, int numChannels)
        {
            InitializeComponent();

            this.dvSectionType = dvSection;
            this.numChannels = numChannels;

            arrPnlChanRef = new Panel[numChannels];
            newValues = new List<decimal>[numChannels];

            for (int i = 0; i < numChannels; i++)
            {
                newValues[i] = new List<decimal>();
            }
               
            // Must run before FormatGraphAndLegendContainers, because it creates legendUC and
            // repoints pnlShowAll and pnlHideAll at the legend's panels. The hide step at the end
            // of the constructor therefore acts on the legend's panels.
            AssignButtonReferencesAndTags();

            // set parents and dock for graph and legend, add & format legend background color
            this.pnlGraphPane.Parent = this.pnlGraphContainer;
            this.pnlGraphPane.Dock = DockStyle.Fill;

            FormatGraphAndLegendContainers(this.legendUC);
            PositionLegendShadowTile();
            this.pnlBarWidthControls.BringToFront();

            // hide show / hide all buttons until an init op occurs
            pnlShowAll.Visible = pnlHideAll.Visible = false;            
        }


        /// <summary>
        /// Builds the legend that fits the section type and maps each of its channel panels into
        /// arrPnlChanRef in channel order.
        /// </summary>
        public void AssignButtonReferencesAndTags()
        {
            #region Button References

            if (dvSectionType == DVSectionType.DI_TOT)
            {
                legendUC = new Legend_Hidden_DITot(DVGraphType.DIST);

                Legend_Hidden_DITot legend = (Legend_Hidden_DITot)legendUC;

                this.arrPnlChanRef[0] = legend.pnlDI1;
                this.arrPnlChanRef[1] = legend.pnlDI2;
                this.arrPnlChanRef[2] = legend.pnlDI3;
                this.arrPnlChanRef[3] = legend.pnlDI4;
                this.arrPnlChanRef[4] = legend.pnlTot1;
                this.arrPnlChanRef[5] = legend.pnlTot2;
                this.arrPnlChanRef[6] = legend.pnlTot3;
                this.arrPnlChanRef[7] = legend.pnlTot4;
                this.arrPnlChanRef[8] = legend.pnlTot5;
                this.arrPnlChanRef[9] = legend.pnlTot6;
                this.arrPnlChanRef[10] = legend.pnlTot7;
                this.arrPnlChanRef[11] = legend.pnlTot8;
                this.arrPnlChanRef[12] = legend.pnlTot9;
                this.arrPnlChanRef[13] = legend.pnlTot10;

                this.pnlShowAll = legend.pnlShowAll;
                this.pnlHideAll = legend.pnlHideAll;

            }
            else
            {
                legendUC = new Legend_Hidden_ChAndAux(DVGraphType.DIST);

                Legend_Hidden_ChAndAux legend = (Legend_Hidden_ChAndAux)legendUC;

                this.arrPnlChanRef[0] = legend.pnlCh1;
                this.arrPnlChanRef[1] = legend.pnlCh2;
                this.arrPnlChanRef[2] = legend.pnlCh3;
                this.arrPnlChanRef[3] = legend.pnlCh4;
                this.arrPnlChanRef[4] = legend.pnlCh5;
                this.arrPnlChanRef[5] = legend.pnlCh6;
                this.arrPnlChanRef[6] = legend.pnlCh7;
                this.arrPnlChanRef[7] = legend.pnlCh8;
                this.arrPnlChanRef[8] = legend.pnlCh9;
                this.arrPnlChanRef[9] = legend.pnlCh10;
                this.arrPnlChanRef[10] = legend.pnlCh11;
                this.arrPnlChanRef[11] = legend.pnlCh12;
                this.arrPnlChanRef[12] = legend.pnlCh13;
                this.arrPnlChanRef[13] = legend.pnlCh14;
                this.arrPnlChanRef[14] = legend.pnlCh15;
                this.arrPnlChanRef[15] = legend.pnlCh16;
               
                this.pnlShowAll = legend.pnlShowAll;
                this.pnlHideAll = legend.pnlHideAll;

            }

            #endregion

            // Tag is the one-based channel number as a string, so the panel at index 4 gets "5".
            // Every panel sends its clicks through pnlCh_Click to ChClicked.
            for (int i = 0; i < arrPnlChanRef.Length; i++)
            {
                //assign Tags
                arrPnlChanRef[i].Tag = (i + 1).ToString();
                arrPnlChanRef[i].Click += new EventHandler(pnlCh_Click);
            }

        }
            

        #region methods

        /// <summary>
        /// Empties the buffered values of every channel, not just the selected one.
        /// </summary>
        public void ClearNewValuesList()
        {
            for (int i = 0; i < numChannels; i++)
            {
                newValues[i].Clear();
            }
        }

        /// <summary>
        /// Converts the track bar position to a cluster width of value × 0.022. For example, 50
        /// gives 50/100/5 = 0.1, and 0.1 + 1.0 = 1.1. The next GraphDistribution call writes
        /// clusterWidth back over this value.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            decimal barWidth = trackBar1.Value;
            barWidth = barWidth / 100;
            barWidth = barWidth / 5;

            barWidth = barWidth + (barWidth * 10);
            zgc.GraphPane.BarSettings.ClusterScaleWidth = (double)barWidth;
            RefreshGraph();
        }

        private void pnlCh_Click(object sender, EventArgs e)
        {
            ChClicked(sender, e);
        }

        public void RefreshGraph()
        {
            RefreshGraph(ref zgc);
        }

        /// <summary>
        /// Pads both ends of the X range by Statix.marginPercX of its span. When every value is the
        /// same, the span is zero, so the range is widened by 1 on each side instead, e.g. 3 to 3
        /// becomes 2 to 4.
        /// </summary>
        public void ScaleX(bool doRefresh)
        {
            decimal XMin = (decimal)minMax_X[0];
            decimal XMax = (decimal)minMax_X[1];

            decimal distance = XMax - XMin;
            if (distance > 0)
            {
                decimal marg = distance * (decimal)Statix.marginPercX;
                XMin = XMin - marg; XMax = XMax + marg;
            }
            else
            {
                XMin--;
                XMax++;
            }

            zgc.GraphPane.XAxis.Scale.Min = (double)XMin;
            zgc.GraphPane.XAxis.Scale.Max = (double)XMax;

            RefreshGraph();
        }

        /// <summary>
        /// Only the top of the Y range is padded, so the axis keeps its lower bound, which
        /// DistributionProcessing_DB sets to 0. A zero span, where every count is equal, is padded
        /// by the major tic size instead of a percentage.
        /// </summary>
        public void ScaleY(bool doRefresh)
        {
            double YMin = minMax_Y[0];
            double YMax = minMax_Y[1];

            double distance = YMax - YMin;
            double marg = distance > 0 ? distance * Statix.marginPercY :
                zgc.GraphPane.YAxis.MajorTic.Size;
            YMax = YMax + marg;

            zgc.GraphPane.YAxis.Scale.Min = YMin;
            zgc.GraphPane.YAxis.Scale.Max = YMax;

            RefreshGraph();
        }

        /// <summary>
        /// Fresh arrays reset all four extents to zero.
        /// </summary>
        public void ResetMinMaxValues()
        {
            minMax_X = new double[2];
            minMax_Y = new double[2];
        }

        /// <summary>
        /// Rebuilds the tally from scratch for the selected channel, then computes the X and Y
        /// extents and the bar width from it.
        /// </summary>
        public void DistributionProcessing_DB(DVSourceType sourceType)
        {
            distTallyPPL.Clear();

            string initialText = DVHelper.GetChannelInitialTextInDatabase(this.dvSectionType, this.selectedChannel);

            int chanNum = this.selectedChannel;

            // In DI_TOT, channels 5 and up are numbered from 1 again in their columns, so channel
            // 7 reads column 3 under the prefix DVHelper returns for it.
            if (this.dvSectionType == DVSectionType.DI_TOT && chanNum >= 5)
                chanNum = chanNum - 4;

            string qry = "SELECT " + initialText + chanNum + " FROM "
                + Statix.tbSourceData_FilteredByRange +
                " WHERE " + initialText + chanNum + " IS NOT NULL;";

            DataTable chanDataTable = null;
            DBMethods.GenericDBread(qry, ref chanDataTable);
            List<decimal> listDecVals = new List<decimal>();

            // Values that Convert.ToDecimal cannot parse are skipped without notice, so they count
            // neither in the tally nor in visibleSamplesCount.
            for (int i = 0; i < chanDataTable.Rows.Count; i++)
            {
                string strVal = chanDataTable.Rows[i][0].ToString();
                try
                {
                    listDecVals.Add(Convert.ToDecimal(strVal));
                }
                catch { }
            }

            CompareValuesAgainstTally(listDecVals, ref distTallyPPL);

            // Counts all parsed samples, not the number of distinct values.
            visibleSamplesCount = listDecVals.Count;

            //determine minMax values
            bool foundMinDiffAlready = false;
            double minDiffFound = -1.0;
            double prevVal = 0;
            for (int i = 0; i < distTallyPPL.Count; i++)
            {
                double x = distTallyPPL[i].X;
                int y = Convert.ToInt32(distTallyPPL[i].Y);

                if (i == 0)
                {
                    minMax_X[0] = x; minMax_X[1] = x;
                    // The Y minimum starts at 0, and tally counts are at least 1, so the Y axis
                    // always starts from zero.
                    minMax_Y[0] = 0; minMax_Y[1] = y;
                    prevVal = x;
                }
                else
                {
                    if (x < minMax_X[0]) minMax_X[0] = x;
                    if (x > minMax_X[1]) minMax_X[1] = x;

                    if (y < minMax_Y[0]) minMax_Y[0] = y;
                    if (y > minMax_Y[1]) minMax_Y[1] = y;

                    //calc min diff
                    double diff = x - prevVal;
                    // Each gap is measured to the nearest earlier tally entry, so the smallest
                    // gap between any two entries is found.
                    if (diff < 0) diff = diff * -1.0;
                    for (int j = 1; j < i; j++)
                        diff = Math.Min(diff, Math.Abs(x - distTallyPPL[j].X));
                    
                    if (!foundMinDiffAlready)
                    {
                        foundMinDiffAlready = true;
                        minDiffFound = diff;
                    }
                    else
                    {
                        if (diff < minDiffFound)
                        {
                            minDiffFound = diff;
                        }
                    }
                }
            }

            
            //caclulate clusterWidth value
            if (minDiffFound < 0)
            {
                // Fewer than two distinct values leaves minDiffFound at -1, so a default width is
                // used.
                clusterWidth = 1.0;
            }
            else
            {
                // Example: values first seen as 2.0, 2.5, 3.5 give gaps 0.5 and 1.0. The smallest
                // is 0.5, so the width is 0.9.
                clusterWidth = minDiffFound * 1.8;
            }
            
        }

        /// <summary>
        /// Adds only the selected channel's buffered values to the tally, then clears every
        /// channel's buffer. The extents and clusterWidth are not recomputed here.
        /// </summary>
        public void CompareNewValuesAndThenClearList()
        {
            CompareValuesAgainstTally(newValues[selectedChannel-1], ref distTallyPPL);
            visibleSamplesCount = visibleSamplesCount + newValues[selectedChannel - 1].Count;
            ClearNewValuesList();
        }

        /// <summary>
        /// Uses a linear search for each value, comparing exact decimals against the stored
        /// doubles. For example, the input 3, 1, 3 on an empty tally gives (3, 2) and (1, 1).
        /// </summary>
        private void CompareValuesAgainstTally(List<decimal> listDecVals, ref PointPairList pplTally)
        {
            for (int i = 0; i < listDecVals.Count; i++)
            {
                decimal decVal = listDecVals[i];

                bool valueExists = false;
                int valueIndex = -1;
                for (int k = 0; k < pplTally.Count; k++)
                {
                    if (decVal == Convert.ToDecimal(pplTally[k].X))
                    {
                        valueExists = true;
                        valueIndex = k;
                        break;
                    }
                }

                if (valueExists)
                    pplTally[valueIndex].Y++;
                else
                {
                    pplTally.Add((double)decVal, 1);
                }
            }
        }
        

        /// <summary>
        /// Each call adds a new bar item with the current tally and the shared gradient fill.
        /// </summary>
        public void GraphDistribution()
        {
            //graph pointpairlist as a bar chart 
            BarItem barObj = zgc.GraphPane.AddBar(null, distTallyPPL, Color.Red);
            barObj.Bar.Fill = fillDistBar;

            // The flag is used once: the axes are rescaled a single time after a
            // distribution-button event, then the flag is reset so later refreshes keep the user's
            // scale.
            if (this.isDistBtnEvent == true)
            {
                ScaleX(false);
                ScaleY(false);
                this.isDistBtnEvent = false;
            }

            // Clearing the graph objects first keeps repeated calls from stacking more than one
            // no-data label.
            if(zgc.GraphPane.GraphObjList.Count > 0)
                    zgc.GraphPane.GraphObjList.Clear();

            if (distTallyPPL.Count == 0)
            {
                AddNoDataLabel(zgc.GraphPane);

                //special blanking handing for graph
                if (!this.dist_graphBlankedDueToNoData)
                {
                    this.dist_graphBlankedDueToNoData = true;
                    BlankGraph(this.zgc, false);
                }
            }
            else
            {
                //special blanking handing for graph
                if (this.dist_graphBlankedDueToNoData)
                {
                    this.dist_graphBlankedDueToNoData = false;
                    UnblankGraph(this.zgc, false);
                }

            }


            // Set last, so the width derived from the data replaces any width set by the track
            // bar.
            zgc.GraphPane.BarSettings.ClusterScaleWidth = clusterWidth;

        }
        

        #endregion

    }
}
