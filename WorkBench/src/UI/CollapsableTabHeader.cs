/*
 * Wraps a `Panel` as a clickable sub-tab header. A click on the panel is raised as this object's
 * own `Click` event, with the header as sender. `SetupImg` picks a background image name from
 * selection state and collapse mode. For example, a selected tab with `stImg` "x" loads
 * "subTab_x_Selected.png". An unselected tab uses the "_Icon" file when collapsing, or else the
 * plain file.
 */
using System;
using System.Windows.Forms;
using Define.Utilities;

namespace WorkBench.UI
{
    public class CollapsableTabHeader
    {
		public event EventHandler Click;
        public WorkBench.UI.Configurator.ModemWiFi.ModemWiFiXPortTab tabType = WorkBench.UI.Configurator.ModemWiFi.ModemWiFiXPortTab.NONE;
	    public Panel pnl = new Panel();
        private string stImg = "";
        public string toolTip;

        public CollapsableTabHeader(WorkBench.UI.Configurator.ModemWiFi.ModemWiFiXPortTab tabType, string stImg, string toolTip)
        {
            this.tabType = tabType;
            this.stImg = stImg;
            this.toolTip = toolTip;
            pnl.Click += PnlClick;
        }

        private void PnlClick(object sender, EventArgs e)
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }                
        }

        /// <summary>
        /// The return value is true when loading or assigning the image throws, and false on
        /// success.
        /// </summary>
        public bool SetupImg(bool isSelected, bool collapseWhenUnselected)
        {
            try
            {
                string path = Statix.filePath_ModemWiFiGen + "subTab_" + stImg;

                if (isSelected)
                {
                    path += "_Selected";
                }
                else if (collapseWhenUnselected)
                {
                    path += "_Icon";
                }

                path += ".png";

				UIHelper.AssignBGImageIfDifferent(pnl, path, true);
            }
            catch (Exception)
            {
                return true;
            }

			return false;
        }

        /// <summary>
        /// Always measures the selected image, whatever the current state. Any file error
        /// propagates to the caller.
        /// </summary>
        public int GetExpandedImgWidth()
        {
            System.Drawing.Image img = System.Drawing.Image.FromFile(Statix.filePath_ModemWiFiGen + "subTab_" + stImg + "_Selected.png");
            return img.Width;
        }
    }
}
