/*
 * Base for analog-output and relay channels that adds one data-source register to the name and
 * unit registers set by the base constructor. Channel text starting with a digit selects the
 * module block; otherwise the tab selects an onboard block, and tabs other than RETRANS and RELAYS
 * leave the register null, which population then skips.
 */
using System;
using Define.Utilities;

namespace WorkBench.DataClasses
{
    public abstract class AO_Relay_Base : BaseChannelDataClass
    {
        public abstract void PopulateAllProperties_AO_Relay();
        public abstract void AssignSimulationValues_AO_Relay();

        #region Channel Data Source register starts

        const int ao_Relay_ModuleSourceStart = 4631;

        const int aoOnboardSource_Start = 4319;
        const int relayOnboardSource_ABStart = 4656;
        const int relayOnboardSource_CDStart = 4674;

        #endregion

        public DeviceProperty<UInt16> dataSourceReg = null;

        public AO_Relay_Base() { }

        /// <summary>
        /// Channel must be non-empty: its first character is read here and again by isModule.
        /// </summary>
        public AO_Relay_Base(string channel, Tab tab, Device parentDevice)
            : base(channel, tab, Char.IsDigit(channel[0]), parentDevice)
        {
            ConstructProperties(tab);
        }




        private void ConstructProperties(Tab tab)
        {
            if(isModule)
            {
                dataSourceReg = new DeviceProperty<UInt16>(ao_Relay_ModuleSourceStart + channelAsInt - 1);
            }
            else
            {
                if(tab == Tab.RETRANS)
                {
                    dataSourceReg = new DeviceProperty<UInt16>(aoOnboardSource_Start + channelAsInt - 1);
                }
                else if(tab == Tab.RELAYS)
                {
                    // Channels 1 and 2 count from the AB start; later ones count from the CD start
                    // less 3, so channel 3 gets 4674 and channel 4 gets 4675.
                    if(channelAsInt < 3) //A & B
                        dataSourceReg = new DeviceProperty<UInt16>(relayOnboardSource_ABStart + channelAsInt - 1);
                    else //C and D
                        dataSourceReg = new DeviceProperty<UInt16>(relayOnboardSource_CDStart + channelAsInt - 3);
                }
            }
        }


        public override void PopulateAllProperties_BaseChannel()
        {
            base.PopulateAllProperties_Base();

            if(dataSourceReg != null)
                allProperties.Add(dataSourceReg);
        }


        public override void AssignSimulationValues_BaseChannel()
        {
            hasBeenRead = true;
        }


        public bool isModule
        {
            get { return Char.IsDigit(channel[0]); }
        }
    }
}
