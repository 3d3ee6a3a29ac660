using WorkBench.Helpers;

namespace WorkBench.DataClasses
{
    /// <summary>
    /// Different types of channel properties.
    /// CHANNEL_TYPE.ANALOG   corresponds to an analog property
    /// CHANNEL_TYPE.NORESDIV corresponds to an nonresistive divider Vsense property
    /// CHANNEL_TYPE.RTD      corresponds to an RTD property
    /// </summary>
    public class ChannelProperties
    {
        public CHANNEL_TYPE chanType = CHANNEL_TYPE.NULL;
        public string channel = "";

        /// <summary>
        /// Pairs a channel type with the channel string. chanType starts as NULL only until the
        /// constructor sets it.
        /// </summary>
        public ChannelProperties(CHANNEL_TYPE chanType, string channel)
        {
            this.chanType = chanType;
            this.channel = channel;
        }

    }

}
