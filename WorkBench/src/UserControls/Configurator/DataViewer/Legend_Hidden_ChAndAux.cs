/*
 * Builds sixteen channel buttons captioned 1 to 16 and the Show all / Hide all buttons, then hands
 * them to the base LayoutButtons. That method places them and tags each button with its 1-based
 * position, which the click handlers read as the channel number.
 */
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Legend of the Channels and Aux sections: buttons for channels 1 to 16.
    /// </summary>
    public class Legend_Hidden_ChAndAux : Legend_Hidden
    {
        public Panel pnlCh1 = new Panel(), pnlCh2 = new Panel(), pnlCh3 = new Panel(), pnlCh4 = new Panel(), pnlCh5 = new Panel(), pnlCh6 = new Panel(), pnlCh7 = new Panel(), pnlCh8 = new Panel(),
            pnlCh9 = new Panel(), pnlCh10 = new Panel(), pnlCh11 = new Panel(), pnlCh12 = new Panel(), pnlCh13 = new Panel(), pnlCh14 = new Panel(), pnlCh15 = new Panel(), pnlCh16 = new Panel();
        public Panel pnlShowAll = new Panel(), pnlHideAll = new Panel();

        public Legend_Hidden_ChAndAux(DVGraphType graphType)
        {
            // The array order fixes each button's caption and Tag, so pnlCh1 gets Tag "1". With 16
            // buttons there are 8 rows: 1 to 8 go in the left column and 9 to 16 in the right.
            Panel[] channels = { pnlCh1, pnlCh2, pnlCh3, pnlCh4, pnlCh5, pnlCh6, pnlCh7, pnlCh8, pnlCh9, pnlCh10, pnlCh11, pnlCh12, pnlCh13, pnlCh14, pnlCh15, pnlCh16 };
            string[] captions = new string[channels.Length];
            for (int i = 0; i < captions.Length; i++)
                captions[i] = (i + 1).ToString();
            LayoutButtons(graphType, channels, captions, pnlShowAll, pnlHideAll);
        }
    }
}
