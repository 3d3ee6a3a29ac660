/*
 * Builds fourteen buttons, four digital inputs followed by ten totalisers, and lays them out
 * through the base LayoutButtons. Tags run 1 to 14 across both kinds, so totaliser 1 carries Tag
 * "5" and not "1".
 */
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Legend of the DI/Tot section: buttons for digital inputs 1 to 4, then totalisers 1 to 10.
    /// </summary>
    public class Legend_Hidden_DITot : Legend_Hidden
    {
        public Panel pnlDI1 = new Panel(), pnlDI2 = new Panel(), pnlDI3 = new Panel(), pnlDI4 = new Panel();
        public Panel pnlTot1 = new Panel(), pnlTot2 = new Panel(), pnlTot3 = new Panel(), pnlTot4 = new Panel(), pnlTot5 = new Panel(),
            pnlTot6 = new Panel(), pnlTot7 = new Panel(), pnlTot8 = new Panel(), pnlTot9 = new Panel(), pnlTot10 = new Panel();
        public Panel pnlShowAll = new Panel(), pnlHideAll = new Panel();

        public Legend_Hidden_DITot(DVGraphType graphType)
        {
            // With 14 buttons there are 7 rows: DI1 to DI4 and T1 to T3 fill the left column, and
            // T4 to T10 fill the right.
            Panel[] channels = { pnlDI1, pnlDI2, pnlDI3, pnlDI4, pnlTot1, pnlTot2, pnlTot3, pnlTot4, pnlTot5, pnlTot6, pnlTot7, pnlTot8, pnlTot9, pnlTot10 };
            string[] captions = new string[channels.Length];
            for (int i = 0; i < captions.Length; i++)
                captions[i] = (i < 4) ? "DI" + (i + 1) : "T" + (i - 3);
            LayoutButtons(graphType, channels, captions, pnlShowAll, pnlHideAll);
        }
    }
}
