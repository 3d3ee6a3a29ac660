using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using ZedGraph;
using System.Drawing.Drawing2D;
using WorkBench.Helpers;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    //c This class represents a section within the Data Viewer conf tool. It currently can either be the Channels section,
    //c the DI/Totalization section or the Aux section. It stores all the associated data and references to controls.
    public class DataViewerSection
    {
        // public event fields ==================================================================================
        public event EventHandler SetPrefTS_Clicked;
        // public fields ========================================================================================
        public DVSectionType sectionType = DVSectionType.NULL;
        public int numChannels;
        public PointPairList[] arrPPL_AllChan_Master;
        public PointPairList[] arrPPL_AllChan_Tiled;
        public DateTime latestVisibleTimeStamp_Master = new DateTime();
        public XDate latestXDateInDisplayTable_Master = new XDate();
        public DateTime[] latestVisibleTimeStamp_Tiled;
        public XDate[] latestXDateInDisplayTable_Tiled;
        public bool isDisplayingLatest_Master = true;
        public bool[] isDisplayingLatest_Tiled;
        public DVGraphType currGraphType = DVGraphType.MAIN;
        public int displaySampleLimit = 50000;
        public int maxSampleCount = 0;
        public MasterGraphUC masterGraphUC;
        public TiledGraphsUC tiledGraphsUC;
        public DistGraphUC distGraphUC;
        public ListViewUC listViewUC;
        public string[] channelNames;
        public string[] channelUnits;
        public bool scaleSubsBothAxesAfterGraph = false;
        public bool scaleMainYafterGraph = false;
        public bool reprocessDist = false;

        // constructor ==========================================================================================
        public DataViewerSection(DVSectionType dvSectionType)
        {
            sectionType = dvSectionType;
            int numChannelsLocal = 0;
            switch (dvSectionType)
            {
                case DVSectionType.CHANNELS:
                    // The channel count fixes the length of every per-channel array and UC below.
                    // DI_TOT has 14: 4 digital inputs plus 10 totalizers.
                    numChannelsLocal = 16;
                    break;
                case DVSectionType.DI_TOT:
                    numChannelsLocal = 14;
                    break;
                case DVSectionType.AUX:
                    numChannelsLocal = 16;
                    break;
            }

            numChannels = numChannelsLocal;

            channelNames = new string[numChannelsLocal];
            channelUnits = new string[numChannelsLocal];

            for (int i = 0; i < numChannelsLocal; i++)
            {
                // Default names are 1-based numbers and units are "Value" until the real ones are
                // assigned.
                channelNames[i] = (i + 1).ToString();
                channelUnits[i] = "Value";
            }

            arrPPL_AllChan_Master = new PointPairList[numChannelsLocal];
            arrPPL_AllChan_Tiled = new PointPairList[numChannelsLocal];
            isDisplayingLatest_Tiled = new bool[numChannelsLocal];

            for (int i = 0; i < numChannelsLocal; i++)
            {
                arrPPL_AllChan_Master[i] = new PointPairList();
                arrPPL_AllChan_Tiled[i] = new PointPairList();
                isDisplayingLatest_Tiled[i] = true;
            }

            latestXDateInDisplayTable_Tiled = new XDate[numChannelsLocal];
            latestVisibleTimeStamp_Tiled = new DateTime[numChannelsLocal];

            masterGraphUC = new MasterGraphUC(dvSectionType, numChannelsLocal);
            tiledGraphsUC = new TiledGraphsUC(dvSectionType, numChannelsLocal);
            distGraphUC = new DistGraphUC(dvSectionType, numChannelsLocal);
            listViewUC = new ListViewUC(dvSectionType, numChannelsLocal);

            masterGraphUC.SetPrefTS_Clicked += new EventHandler(masterGraphUC_SetPrefTS_Clicked);
            tiledGraphsUC.SetPrefTS_Clicked += new EventHandler(tiledGraphsUC_SetPrefTS_Clicked);
        }

        void masterGraphUC_SetPrefTS_Clicked(object sender, EventArgs e)
        {
            if (SetPrefTS_Clicked != null)
            {
                // The last hovered graph control is passed as the sender, not the UC that raised
                // the event, so handlers know which graph was clicked.
                SetPrefTS_Clicked(masterGraphUC.zgcLastHovered, e);
            }
        }

        void tiledGraphsUC_SetPrefTS_Clicked(object sender, EventArgs e)
        {
            if (SetPrefTS_Clicked != null)
            {
                SetPrefTS_Clicked(tiledGraphsUC.zgcLastHovered, e);
            }
        }

        // public functions ======================================================================================
        //c Perform some initial setup stuff with the zedgraph objects.
        public void InitMasterAndDistGraphs()
        {
            ZedGraph.ZedGraphControl gmain = masterGraphUC.zgcMaster;
            ZedGraph.ZedGraphControl gdist = distGraphUC.zgc;

            gmain.GraphPane.Title.Text = "";
            gmain.GraphPane.XAxis.Title.Text = "";
            gmain.GraphPane.YAxis.Title.Text = "";
            gdist.GraphPane.Title.Text = "";
            gdist.GraphPane.XAxis.Title.Text = "";
            gdist.GraphPane.YAxis.Title.Text = "";

            // Scales and titles start hidden. Tic sizes are set near zero instead of being turned
            // off.
            gmain.GraphPane.XAxis.Scale.IsVisible = gmain.GraphPane.YAxis.Scale.IsVisible =
                gdist.GraphPane.XAxis.Scale.IsVisible = gdist.GraphPane.YAxis.Scale.IsVisible = false;

            gmain.GraphPane.XAxis.MinorTic.Size = 0.001f;
            gmain.GraphPane.XAxis.MajorTic.Size = 0.001f;
            gmain.GraphPane.YAxis.MinorTic.Size = 0.001f;
            gmain.GraphPane.YAxis.MajorTic.Size = 0.001f;
            gdist.GraphPane.XAxis.MinorTic.Size = 0.001f;
            gdist.GraphPane.XAxis.MajorTic.Size = 0.001f;
            gdist.GraphPane.YAxis.MinorTic.Size = gdist.GraphPane.YAxis.MajorTic.Size = 0.001f;

            gmain.GraphPane.Chart.Fill = masterGraphUC.fillMainChart;
            gmain.GraphPane.Fill = masterGraphUC.fillMainBorder;
            gmain.GraphPane.XAxis.Type = AxisType.Date;
            gmain.GraphPane.XAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(masterGraphUC.XScaleFormatEvent);
            gmain.GraphPane.XAxis.Scale.FontSpec.Size = 10.0f;
            gmain.IsEnableHPan = gmain.IsEnableVPan = gmain.IsEnableHZoom = gmain.IsEnableVZoom = true;

            gdist.GraphPane.Chart.Fill = distGraphUC.fillBarChart;
            gdist.GraphPane.Fill = distGraphUC.fillBarBorder;
            gdist.GraphPane.XAxis.Type = AxisType.Linear;

            gdist.Dock = DockStyle.Fill;
            // Adds the dist control only once, so repeated calls don't stack duplicates.
            if (distGraphUC.pnlGraphPane.Controls.Count == 0)
                distGraphUC.pnlGraphPane.Controls.Add(gdist);

            gmain.AxisChange();
            gdist.AxisChange();
            
            // Resetting graphsHaveLoaded means UpdateAllGraphLabels skips the tiles until they
            // load again.
            gmain.GraphPane.Border.IsVisible = gdist.GraphPane.Border.IsVisible = masterGraphUC.graphsHaveLoaded = tiledGraphsUC.graphsHaveLoaded = false;
        }

        //c Disable all the show/hide controls, preventing the user from trying to select any other channels
        //c until this one is done processing or fails and exits that option.
        //c This function is called when the CB for a certain option in the Graphing Channels pane is called.
        //c At that point, the pane can't be used until this map operation is complete to avoid crashes.
        public void DisablePollControls()
        {
            Panel pnlMSAll = masterGraphUC.pnlShowAll_Hidden;
            Panel pnlMHAll = masterGraphUC.pnlHideAll_Hidden;
            Panel pnlMSAll2 = masterGraphUC.pnlShowAll_Shown;
            Panel pnlMHAll2 = masterGraphUC.pnlHideAll_Shown;
            Panel pnlTSAll = tiledGraphsUC.pnlShowAll;
            Panel pnlTHAll = tiledGraphsUC.pnlHideAll;
            bool b = false;
            // Every show/hide control is disabled in one step. InitButtonsAndGraphsFromActive
            // re-enables them.
            pnlTHAll.Enabled = pnlTSAll.Enabled = pnlMHAll2.Enabled = pnlMSAll2.Enabled = pnlMHAll.Enabled = pnlMSAll.Enabled = b;
            for (int x = 0; x < numChannels; x++)
            {
                Panel pnlM1 = masterGraphUC.arrPnlChanRef_Hidden[x];
                Panel pnlM2 = masterGraphUC.arrPnlChanRef_Shown[x];
                Panel pnlT = tiledGraphsUC.arrPnlChanRef[x];
                Panel pnlD = distGraphUC.arrPnlChanRef[x];
                pnlD.Enabled = pnlT.Enabled = pnlM2.Enabled = pnlM1.Enabled = b;
            }
        }

        //c Clear all graphs.
        public void ClearAllGraphs()
        {
            try
            {
                ClearGraph(masterGraphUC.zgcMaster);
                ClearGraph(distGraphUC.zgc);
                foreach (ZedGraph.ZedGraphControl zgc in tiledGraphsUC.arrZGCs)
                    ClearGraph(zgc);
            }
            catch (Exception) { };
        }

        //c Clear the specified graph.
        public void ClearGraph(ZedGraph.ZedGraphControl zgc)
        {
            zgc.GraphPane.CurveList.Clear();
        }

        //c Refreshing.
        public void RefreshAllGraphs()
        {
            masterGraphUC.RefreshGraph();
            tiledGraphsUC.RefreshAllGraphs();
            distGraphUC.RefreshGraph();
        }

        //c Need to update the 3 types of graph labels (main, tiled, and dist) w/ custom user-specified strings. Need the
        //c channel names as well, so they can be used wherever the $CH_NAME tag is found in the custom text.
        public void UpdateAllGraphLabels(GraphLabels mainLabels, GraphLabels distLabels, GraphLabels[] tiledLabels)
        {
            UpdateGraphLabels(masterGraphUC.zgcMaster.GraphPane, mainLabels);
            UpdateGraphLabels(distGraphUC.zgc.GraphPane, distLabels);
            if (tiledGraphsUC.graphsHaveLoaded)
            {
                for (int i = 0; i < numChannels; i++)
                {
                    // Null names and units fall back to "Channel n" and "Value". Only an exact
                    // "$CH_NAME" or "$CH_UNIT" is replaced, not text that merely contains the tag.
                    string initChannelName = (channelNames[i] == null) ? "Channel " + (i + 1) : channelNames[i];
                    string initUnitName = (channelUnits[i] == null) ? "Value" : channelUnits[i];

                    string title = (tiledLabels[i].title == "$CH_NAME") ? initChannelName : tiledLabels[i].title;
                    string yAxis = (tiledLabels[i].y_axis == "$CH_UNIT") ? initUnitName : tiledLabels[i].y_axis;
                    string xAxis = tiledLabels[i].x_axis;

                    GraphLabels gl = new GraphLabels(title, xAxis, yAxis);
                    UpdateGraphLabels(tiledGraphsUC.arrZGCs[i].GraphPane, gl);
                }
            }
            RefreshAllGraphs();
        }

        //c Using a controls GraphPane object as well as custom user labels for title, ylabel, and xlabel,
        //c update the text in the graph.
        private void UpdateGraphLabels(GraphPane pane, GraphLabels graphLabels)
        {
            try
            {
                pane.Title.Text = graphLabels.title;
                pane.XAxis.Title.Text = graphLabels.x_axis;
                pane.YAxis.Title.Text = graphLabels.y_axis;
            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error in UpdateGraphLabels: " + Define.Logging.GetExceptionAsLogString(ex));
            }
        }

        //c Helper function to get the btn_Graph# or btn_DI#, etc based on chanNum and section #.
        private string GetBtnImgPrefix(int chanNum)
        {
            string strImgFile = "btn_";
            if (sectionType == DVSectionType.DI_TOT)
            {
                // chanNum is 1-based. Example: 5 gives "btn_T1" and 14 gives "btn_T10".
                if (chanNum < 5) strImgFile += "DI" + (chanNum);
                else strImgFile += "T" + (chanNum - 4);
            }
            else
            {
                strImgFile += "Graph" + (chanNum);
            }
            return strImgFile;
        }

        //c First check to see if any channels are active for this instance of Data View, disable certain buttons
        //c if necessary..
        public void InitButtonsAndGraphsFromActive()
        {
            Panel pnlMSAll = masterGraphUC.pnlHideAll_Hidden;
            Panel pnlMHAll = masterGraphUC.pnlShowAll_Hidden;
            Panel pnlMSAll2 = masterGraphUC.pnlHideAll_Shown;
            Panel pnlMHAll2 = masterGraphUC.pnlShowAll_Shown;
            Panel pnlTSAll = tiledGraphsUC.pnlHideAll;
            Panel pnlTHAll = tiledGraphsUC.pnlShowAll;
            // b is unused after this. The assignment chain only serves to enable all six panels.
            bool b = pnlMHAll.Enabled = pnlMHAll2.Enabled = pnlMSAll2.Enabled = pnlMSAll.Enabled = pnlTSAll.Enabled = pnlTHAll.Enabled = true;

            try
            {
                //c Load in the images for and enable/disable all the buttons.
                for (int x = 0; x < numChannels; x++)
                {
                    string strImgBase = GetBtnImgPrefix(x + 1);

                    // Only the CHANNELS section checks presence. DI_TOT and AUX channels are
                    // always treated as active.
                    bool channelIsInactive = sectionType == DVSectionType.CHANNELS && !Statix.channelIsPresent[x];

                    if (!channelIsInactive)
                    {
                        Panel pnlM1 = masterGraphUC.arrPnlChanRef_Hidden[x];
                        Panel pnlM2 = masterGraphUC.arrPnlChanRef_Shown[x];
                        Panel pnlT = tiledGraphsUC.arrPnlChanRef[x];
                        bool enable = true;
                        pnlT.Enabled = pnlM2.Enabled = pnlM1.Enabled = enable;

                        string strImgF = strImgBase;
                        if (masterGraphUC.prefMasterChannels[x]) strImgF += "_Selected";
                        strImgF += ".png";
                        masterGraphUC.arrPnlChanRef_Shown[x].BackgroundImage = masterGraphUC.arrPnlChanRef_Hidden[x].BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + strImgF);

                        strImgF = strImgBase;
                        if (tiledGraphsUC.prefTiledChannels[x]) strImgF += "_Selected";
                        strImgF += ".png";
                        tiledGraphsUC.arrPnlChanRef[x].BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + strImgF);

                        strImgF = strImgBase;
                        // The dist graph shows one channel at a time. Its button is disabled while
                        // selected, so it can't be reselected.
                        if (x + 1 == distGraphUC.selectedChannel)
                        {
                            distGraphUC.arrPnlChanRef[x].Enabled = false;
                            strImgF += "_Selected";
                        }
                        else
                        {
                            distGraphUC.arrPnlChanRef[x].Enabled = true;
                        }
                        strImgF += ".png";
                        distGraphUC.arrPnlChanRef[x].BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + strImgF);
                    }
                    else
                    {
                        // channel isn't present, so these should be inactive.
                        distGraphUC.arrPnlChanRef[x].Enabled = false;
                        tiledGraphsUC.arrPnlChanRef[x].Enabled = false;
                        masterGraphUC.arrPnlChanRef_Shown[x].Enabled = false;
                        masterGraphUC.arrPnlChanRef_Hidden[x].Enabled = false;
                        distGraphUC.arrPnlChanRef[x].BackgroundImage = tiledGraphsUC.arrPnlChanRef[x].BackgroundImage =
                            masterGraphUC.arrPnlChanRef_Shown[x].BackgroundImage = masterGraphUC.arrPnlChanRef_Hidden[x].BackgroundImage =
                            Image.FromFile(Statix.filePath_Dataviewer + strImgBase + "_Inactive.png");
                    }
                    Define.Utilities.Helper.InvalidateAndRefreshControl(masterGraphUC.arrPnlChanRef_Hidden[x]);
                    Define.Utilities.Helper.InvalidateAndRefreshControl(masterGraphUC.arrPnlChanRef_Shown[x]);
                    Define.Utilities.Helper.InvalidateAndRefreshControl(tiledGraphsUC.arrPnlChanRef[x]);
                    Define.Utilities.Helper.InvalidateAndRefreshControl(distGraphUC.arrPnlChanRef[x]);
                }
            }
            catch (Exception) { }
        }

        //c Toggle the distribution section's channel selection buttons.
        public void ToggleDistButtons(Panel clickedPnl)
        {
            //c Re-enable previously selected panel
            Panel pnlOld = distGraphUC.arrPnlChanRef[distGraphUC.selectedChannel - 1];
            string furtherPath = GetBtnImgPrefix(distGraphUC.selectedChannel) + ".png";
            pnlOld.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + furtherPath);
            pnlOld.Enabled = true;

            //c Disable selected panel
            int chanDist = Convert.ToInt32(clickedPnl.Tag);
            distGraphUC.selectedChannel = chanDist;
            string furtherPath2 = GetBtnImgPrefix(chanDist) + "_Selected.png";
            clickedPnl.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + furtherPath2);
            clickedPnl.Enabled = false;
        }

        //c Cut the data into the DVGraphData temp table to speed up graphing operations, and then get DataTables from it.
        //c The method is different depending on the graph type (main graph shows all channels at once, tiled shows them each
        //c in their own separate graphs, and the dist graph shows a bar chart and doesn't use this method at all).
        public void GraphMasterAndTiled(DVSettClass settings, bool isFullRange)
        {
            // Each graph is filled from its own temp table. The dist graph isn't touched here.
            DisplayRange_DownSampleIfNeeded(settings, masterGraphUC.zgcMaster, isFullRange, false);
            foreach (ZedGraph.ZedGraphControl zgcTiled in tiledGraphsUC.arrZGCs)
                DisplayRange_DownSampleIfNeeded(settings, zgcTiled, isFullRange, false);
        }

        //c This function is used for a variety of operations -- specifically we need it to change the range on
        //c any graph, or in the Channels Section, to change the range on the dist graph due to user interaction.
        //c It runs quite quickly because it temporarily puts only the needed channels for the range for a specific
        //c graph into its own temp table and then reads from it into a DataTable.
        public void DisplayRange_DownSampleIfNeeded(DVSettClass settings, ZedGraph.ZedGraphControl sender, bool isFullRange, bool refresh)
        {
            try
            {
                int graphNum = -1;
                // Graph number 0 is reserved for the master graph. Tiled graphs take the number
                // after the last '_' in the control name, which is 1-based. An unrecognised name,
                // or a suffix that won't parse, leaves -1 and nothing is done.
                if (sender.Name.Contains(MasterGraphUC.masterGraphNamePrefix)) graphNum = 0; // channel 0 is master graph
                else if (sender.Name.Contains(TiledGraphsUC.tiledGraphNamePrefix)) { string[] split = sender.Name.Split('_'); try { graphNum = Convert.ToInt32(split[split.Length - 1]); } catch { } }
                if (graphNum == -1) return;

                string tmpInsert = "";
                //d Whether we're doing a mass insert operation for the main graph, for the tiled graphs, or for the dist graph,
                //d based on the data from a single channel, we need a temp table to cut this data down to.
                string sqlTableName = "tblTempDisp_" + sectionType.ToString() + "_" + graphNum;
                //d If this temp table existed before, we just clear it out and reset the ai.
                if (DBMethods.DoesTableExist(sqlTableName)) // clear and re-insert; ai should be reset
                {
                    DBMethods.ClearTable(sqlTableName);
                    // Without this reset, IDs would carry on from the previous fill. The modulo
                    // thinning and the "ID = 1 OR ID = tblRows" checks below would then miss the
                    // first and last rows.
                    DBMethods.ResetAutoIncrement(sqlTableName);
                }
                //d Otherwise, we create it.
                else
                {
                    //d We can know whether it needs multiple adjacent rows of data or not based on their channel num.
                    if (graphNum == 0) DBMethods.CreateTempTable(sqlTableName, numChannels);
                    else DBMethods.CreateTempSubTable(sqlTableName);
                }

                //c Start the insert SQL command
                tmpInsert = "INSERT INTO " + sqlTableName + " (TimeStamp, ";

                if(graphNum == 0)
                {
                    for (int w = 0; w < numChannels; w++)
                    {
                        tmpInsert += "V" + (w + 1);
                        if (w < numChannels - 1) tmpInsert += ", ";
                    }
                    tmpInsert += ") SELECT TimeStamp, ";

                    for (int w = 0; w < numChannels; w++)
                    {
                        string prefix = Helpers.DVHelper.GetChannelInitialTextInDatabase(sectionType, w + 1);
                        int channelWhereNameEnd = w + 1;
                        //c Logic for getting around the fact that DI1 = Value1, DI2 = Value 2 ... T1 = Value5 ...
                        if (sectionType == DVSectionType.DI_TOT && w >= 4)
                            channelWhereNameEnd = (w - 4) + 1;
                        tmpInsert += prefix + channelWhereNameEnd;
                        if (w < numChannels - 1) tmpInsert += ", ";
                    }
                    tmpInsert = tmpInsert + " FROM " + Statix.tbSourceData_FilteredByRange + " WHERE (" + DBMethods.GetDVSectionFilteringWhereClause(sectionType) + ")";
                }
                else
                {
                    string prefix = Helpers.DVHelper.GetChannelInitialTextInDatabase(sectionType, graphNum);
                    int channelWhereNameEnd = graphNum;
                    //c Logic for getting around the fact that DI1 = Value1, DI2 = Value 2 ... T1 = Value5 ...
                    if (sectionType == DVSectionType.DI_TOT && graphNum >= 5)
                        channelWhereNameEnd = (graphNum - 4);
                    tmpInsert += "Value) SELECT TimeStamp, " + prefix + channelWhereNameEnd;
                    // For a single tiled channel, only rows where that channel has a value are
                    // copied, so the tile's IDs and row count reflect that channel alone.
                    tmpInsert = tmpInsert + " FROM " + Statix.tbSourceData_FilteredByRange + " WHERE " + prefix + channelWhereNameEnd +
                        " IS NOT NULL";
                }

                //c Include some range logic if we aren't graphing everything.
                if (!isFullRange)
                {
                    double lowRange = sender.GraphPane.XAxis.Scale.Min;
                    DateTime timerange = DVHelper.XDate_to_DateTime(lowRange);
                    double julStart = DBMethods.ConvertToJulian(timerange);
                    double highRange = sender.GraphPane.XAxis.Scale.Max;
                    DateTime timerange2 = DVHelper.XDate_to_DateTime(highRange);
                    double julEnd = DBMethods.ConvertToJulian(timerange2);
                    double span = julEnd - julStart;
                    // Widens the queried window by 10% of its span on each side, so panning a
                    // little past the edge still has data. Example: a span of 1.0 Julian day
                    // queries from start - 0.1 to end + 0.1.
                    julStart -= (span * 0.10);
                    julEnd += (span * 0.10);
                    
                    // Both bounds are formatted with a decimal dot whatever the culture, so the
                    // SQL text stays valid under locales that use a comma.
                    tmpInsert += " AND (TimeStamp > '" + StringFormatting.ToString_WithDecDot(julStart) + "' AND TimeStamp < '" + StringFormatting.ToString_WithDecDot(julEnd) + "') ";
                }

                tmpInsert += " ORDER BY TimeStamp ASC;";

                DBMethods.GenericNonQuery(tmpInsert);
                int tblRows = DBMethods.GetNumRowsInTable(sqlTableName);

                // maxSampleCount only ever grows. It keeps the largest pre-thinning row count seen
                // across all graphs.
                if (tblRows > maxSampleCount) maxSampleCount = tblRows;

                string selSQL0 = "";
                if (graphNum == 0)
                {
                    selSQL0 = "SELECT DateTime(TimeStamp), ";
                    for (int y = 0; y < numChannels; y++)
                    {
                        selSQL0 += "V" + (y + 1);
                        if (y < numChannels - 1) selSQL0 += ", ";
                    }
                    selSQL0 += " FROM " + sqlTableName;
                }
                else
                {
                    selSQL0 = "SELECT DateTime(TimeStamp), Value FROM " + sqlTableName;
                }

                if (tblRows > displaySampleLimit)
                {
                    // Example: 120,000 rows with a limit of 50,000 gives div = 2, so every second
                    // ID is kept, about 60,000 rows. The result can exceed the limit by up to
                    // nearly double, because the division is floored. It relies on the table's IDs
                    // starting at 1 and running without gaps, which is why the auto-increment is
                    // reset after clearing.
                    int div = (int)Math.Floor((decimal)tblRows / (decimal)displaySampleLimit); // number of samples to skip per sample shown
                    // ID 1 and the last ID are always kept, so the first and last samples stay on
                    // the graph even when neither is a multiple of div.
                    selSQL0 += " WHERE ID % " + div + " = 0 OR ID = 1 OR ID = " + tblRows;
                }

                System.Data.DataTable pDT = null;
                DBMethods.GenericDBread(selSQL0, ref pDT);

                // If the read fails, the graph keeps its previous curves, because the clear below
                // is never reached.
                if (pDT == null)
                {
                    return;
                }

                //c Weird format in the db needs to be fixed.
                //d Need to first convert to date time and back or it cut off the time stamp seconds.
                for (int j = 0; j < pDT.Rows.Count; j++)
                {
                    // Rewrites column 0 as "HH:mm:ss  date" so that the DateTime.Parse in the
                    // extract methods keeps the seconds.
                    DateTime dt = Convert.ToDateTime(pDT.Rows[j][0].ToString());
                    pDT.Rows[j][0] = dt.ToString("HH:mm:ss") + "  " + dt.Date.ToShortDateString();
                }

                //d Clear the graph.
                sender.GraphPane.CurveList.Clear();

                if (graphNum == 0) // main graph
                {
                    // Records whether only part of the range is shown, so the graph can know it is
                    // cropped.
                    masterGraphUC.showingCroppedRange = !isFullRange;
                    //c Cut and copy the DataTable into known-sized PPLists.
                    ExtractDTtoPPL_Master(settings, pDT);
                    //c Pass the list into the main graph function.
                    masterGraphUC.DrawMainGraphNoBreaks(arrPPL_AllChan_Master);
                }
                else // tiled graph
                {
                    tiledGraphsUC.showingCroppedRange[graphNum - 1] = !isFullRange;
                    //c Cut and copy the DataTable into known-sized PPLists.
                    ExtractDTtoPPL_Tile(settings, pDT, graphNum - 1);
                    //c Pass the PPList to the regular selected channel graph function.
                    tiledGraphsUC.DrawSingleGraphTile(sender, graphNum - 1, arrPPL_AllChan_Tiled[graphNum - 1]);
                }

                //c These AxisChange() and Invalidate calls aren't necessary for the dist graph in the channel tool.
                if (refresh)
                {
                    sender.AxisChange();
                    Define.Utilities.Helper.InvalidateAndRefreshControl(sender);
                }
            }
            catch (Exception) { }
        }

        //c Extract a main graph DataTable returned from the temp DVGraphData table into a list of PointPairLists. These
        //c lists are easier to load into the graph than the datatable, and besides that, the main graph has
        //c to deal with multiple graphs at once so the this format is needed.
        private void ExtractDTtoPPL_Master(DVSettClass settings, DataTable pDT)
        {
            // Lists are rebuilt, not cleared, so any previously handed-out list isn't changed.
            arrPPL_AllChan_Master = new PointPairList[numChannels];
            for(int a = 0; a < numChannels; a++) arrPPL_AllChan_Master[a] = new PointPairList ();

            for (int r = 0; r < pDT.Rows.Count; r++)
            {
                DateTime dt = DateTime.Parse(pDT.Rows[r][0].ToString());
                double xVal = (double)new XDate(dt);

                // Taken from the last row, which has the largest timestamp because of the ORDER BY
                // on insert. This holds even when its values are later excluded by the filters.
                if (r == pDT.Rows.Count - 1)
                {
                    latestVisibleTimeStamp_Master = dt;
                }

                for (int x = 0; x < numChannels; x++)
                {
                    bool isExcluded = false;
                    double yVal = WorkBench.DataLogReader.DataLogHelper.ExtractNumbers(pDT.Rows[r][x + 1].ToString());

                    // Out-of-range values are dropped per channel, so channels can end up with
                    // different point counts for the same rows.
                    if ((settings.excludeOverEnabled && yVal > settings.excludeOverVal) || (settings.excludeUnderEnabled && yVal < settings.excludeUnderVal))
                        isExcluded = true;

                    if (!isExcluded)
                        arrPPL_AllChan_Master[x].Add(xVal, yVal);
                }
            }
        }

        //c Extract a tiled graph DataTable returned from the temp DVGraphData table into a PointPairList for
        //c the specified channel.
        private void ExtractDTtoPPL_Tile(DVSettClass settings, DataTable pDT, int chanIndex)
        {
            // Only this channel's list is replaced. Other tiles keep their data.
            arrPPL_AllChan_Tiled[chanIndex] = new PointPairList();

            for (int r = 0; r < pDT.Rows.Count; r++)
            {
                DateTime dt = System.DateTime.Parse(pDT.Rows[r][0].ToString());
                double xVal = (double)new XDate(dt);

                if (r == pDT.Rows.Count - 1)
                {
                    latestVisibleTimeStamp_Tiled[chanIndex] = dt;
                }

                    string strY = pDT.Rows[r][1].ToString();
                    //c Sometimes a bad query happens and we can't trust SQL formatting, so we need this next function to fix it.
                    //c For numbers only, not strings.
                    double yVal = WorkBench.DataLogReader.DataLogHelper.ExtractNumbers(strY);

                    bool isExcluded = false;

                    // The over-limit check wins. A value is only tested against the lower limit
                    // when it isn't excluded for being over.
                    if (settings.excludeOverEnabled && yVal > settings.excludeOverVal) isExcluded = true;
                    else if (settings.excludeUnderEnabled && yVal < settings.excludeUnderVal) isExcluded = true;

                    if (!isExcluded)
                        arrPPL_AllChan_Tiled[chanIndex].Add(xVal, yVal);
            }
        }

        //c In order to be more efficient, when showing/hiding channels, we call this to quickly update the data displayed
        //c on the master graph only, to show or hide channel based on show/hide state.
        public void RedisplayMasterGraph()
        {
            ClearGraph(masterGraphUC.zgcMaster);
            masterGraphUC.DrawMainGraphNoBreaks(arrPPL_AllChan_Master);
            masterGraphUC.RefreshGraph();
        }

        //c When display the latest on the main graph after a download. This method is necessary to find out how many samples are
        //c on the main graph at anyone time, so we know how many we are really rendering to the screen. This is different the
        //c the number of samples actually in the logs because some samples may be NaNs, or they may be filtered out, etc. It can
        //c also help us determine the download status and tell us that there's 0 samples on the graph, etc.
        public int GetTotalMasterGraphVisibleSampleCount()
        {
            int x = 0;
            for(int i = 0; i < numChannels; i++)
            {
                x += arrPPL_AllChan_Master[i].Count;
            }

            return x;
        }

        //c Query the database to get the most recent timestamp in the database, and see if the current graphs(and what we're displaying
        //c based on, using the range max) are the same.
        public void UpdateLatestXDateInDisplayTable()
        {
            //c IMPORTANT -- Any management of the latest XDate should only worry about what's in the database, NOT what we are
            //c displaying, or we'd overwrite it everytime.
            //c Rules regarding whether or not we need to have a latest button -- what's in the latest xdate, compared to the graphed latest xdate
            string sqlLatest = "SELECT DateTime(MAX(TimeStamp)) FROM " + Statix.tbSourceData_FilteredByRange + " WHERE ";
            string sqlLatest1 = sqlLatest + "(" + DBMethods.GetDVSectionFilteringWhereClause(this.sectionType) + ")";

            UpdateLatestXDateGen(sqlLatest1, ref latestXDateInDisplayTable_Master);

            // With no visible points, latestVisibleTimeStamp_Master is meaningless, so the
            // previous flag is kept.
            if (GetTotalMasterGraphVisibleSampleCount() > 0)
            {
                // Exact equality is required. Any newer row in the database clears the flag.
                isDisplayingLatest_Master = ((DateTime)latestXDateInDisplayTable_Master == latestVisibleTimeStamp_Master);
            }
            
            for (int i = 0; i < numChannels; i++)
            {
                try
                {
                    int channelWhereNameEnd = i + 1;
                    //c Logic for getting around the fact that DI1 = Value1, DI2 = Value 2 ... T1 = Value5 ...
                    if (sectionType == DVSectionType.DI_TOT && i >= 4)
                        channelWhereNameEnd = (i - 4) + 1;

                    string strChan = WorkBench.Helpers.DVHelper.GetChannelInitialTextInDatabase(sectionType, i + 1);
                    string sqltmp = sqlLatest + strChan + channelWhereNameEnd + " IS NOT NULL";
                    UpdateLatestXDateGen(sqltmp, ref latestXDateInDisplayTable_Tiled[i]);

                    // An empty tile keeps its previous isDisplayingLatest state.
                    if (arrPPL_AllChan_Tiled[i].Count > 0)
                    {
                        DateTime dt4 = WorkBench.Helpers.DVHelper.XDate_to_DateTime((double)latestXDateInDisplayTable_Tiled[i]);

                        isDisplayingLatest_Tiled[i] = (dt4 == latestVisibleTimeStamp_Tiled[i]);
                    }
                }
                catch { }
            }
        }

        //c Run SQL to try to update the last timestamp in the secified graph.
        private void UpdateLatestXDateGen(string sqlQuery, ref XDate xd)
        {
            System.Data.DataTable pDT = null;

            // On a failed read, an empty result, or an unparsable value, xd is left unchanged.
            if (!DBMethods.GenericDBread(sqlQuery, ref pDT) || pDT == null)
            {
                return;
            }

            if (pDT.Rows.Count < 1 || pDT.Columns.Count < 1)
            {
                return;
            }

            try
            {
                string x = pDT.Rows[0][0].ToString(); // temp
                // MAX over no rows returns NULL, which comes back as an empty string here. In that
                // case the previous value is kept.
                if (x == "")
                {
                    return;
                }
                DateTime dt = DateTime.Parse(x);
                xd = new XDate(dt);
            }
            catch (Exception) { }
        }
    }
}
