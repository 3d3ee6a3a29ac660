namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Base of the tabs that show one channel at a time. MainUC reads and sets the channel
    /// ("1".."16" for inputs, "A"/"B" for outputs); "" means none is selected yet.
    /// </summary>
    public class BaseChannelClassUC : WorkBench.DataClasses.BaseTabClassUC
    {
        public string selChannel = "";

        /// <summary>
        /// The selected channel as a number, 0 when it is not a number.
        /// </summary>
        public int GetSelectedChannelAsInt()
        {
            int channel;
            if (!int.TryParse(selChannel, out channel))
                return 0;
            return channel;
        }
    }
}
