using System;
using System.Collections.Generic;
using Define.Utilities;

namespace WorkBench.DataClasses
{
    public abstract class BaseChannelDataClass : BaseDataClass
    {
        #region Base Channel Register Maps

        //MukIIModular
        const int reg_ModularChan_Names_Start = 16392;
        /// <summary>
        /// Names and engineering units take two registers per channel, so channel n sits at start +
        /// (n - 1) * 2, e.g. channel 3 at 17408 + 4.
        /// </summary>
        const int reg_ModularChan_EngUnit_Start = 17408; // mukII modular eng units

        //MukII Onboard - for physical DI, also used by virtual inputs
        const int reg_DI_Names_Start = 16426;

        const int reg_DI_EngUnit_Start = 17440;

        //MukII Onboard - For physical Totalizer, also used by virtual inputs
        const int reg_Tot_Names_Start = 16436;

        const int reg_Tot_EngUnit_Start = 17448;

        //MukII Onboard - Physical AO
        const int reg_AO_Onboard_Names_Start = 16804;


        //MukII Onboard - Setpoints
        const int reg_SP_Names_Start = 16494;

        //MukII Onboard - Physical Relays
        const int reg_Relays_Onboard_Names_AB_Start = 16808;
        /// <summary>
        /// C and D start at a different block; four is subtracted so channel 3 (C) lands on 16798 -
        /// 4 + 4 = 16798.
        /// </summary>
        const int reg_Relays_Onboard_Names_CD_Start = 16798;

        //MukII Onboard - AUX
        const int reg_Aux_Names_Start = 16462;
        const int reg_Aux_EngUnit_Start = 17468;

        #endregion

        public abstract void PopulateAllProperties_BaseChannel();
        public abstract void AssignSimulationValues_BaseChannel();

        public string channel = "";

        public DeviceProperty<string> name = null;
        public DeviceProperty<string> engUnits = null;

        //used for populating all the data on normal scan and statistics
        public bool isStatefulValue = false; //true if DI, Relay, SP.
        public string currentValue = ""; //Measurement, or "ON"/"OFF"/"=TRUE"/"!=FALSE" (Dig In)
        public bool currentState = false; //only for Relays and SP.PointIn


        protected BaseChannelDataClass() { }

        /// <summary>
        /// Registers stay at -1 for tabs with no name or unit block, and those properties are then
        /// built from an empty string instead of an address.
        /// </summary>
        public BaseChannelDataClass(string channel, Tab tab, bool isModule, Device parentDevice)
        {
            this.channel = channel;
            this.parentDevice = parentDevice;

            int nameRegAddr = -1;
            int engUnitRegAddr = -1;

            if(isModule)
            {
                nameRegAddr = reg_ModularChan_Names_Start;
                engUnitRegAddr = reg_ModularChan_EngUnit_Start; //only for mukII and zen
            }
            else
            {
                switch(tab)
                {
                    case Tab.DI:
                        nameRegAddr = reg_DI_Names_Start;
                        engUnitRegAddr = reg_DI_EngUnit_Start; //only for mukII and zen
                        break;
                    case Tab.TOT:
                        nameRegAddr = reg_Tot_Names_Start;
                        engUnitRegAddr = reg_Tot_EngUnit_Start; //only for mukII and zen
                        break;
                    case Tab.SETPOINTS:
                        nameRegAddr = reg_SP_Names_Start;
                        break;
                    case Tab.RETRANS:
                        nameRegAddr = reg_AO_Onboard_Names_Start;
                        break;
                    case Tab.RELAYS:
                        // channelAsInt gives 1 and 2 for A and B and 3 and 4 for C and D, so this
                        // splits the relays into their two blocks.
                        if(channelAsInt < 3) //A & B
                            nameRegAddr = reg_Relays_Onboard_Names_AB_Start;
                        else //C and D
                            nameRegAddr = reg_Relays_Onboard_Names_CD_Start - 4;
                        break;
                    case Tab.AUX:
                        nameRegAddr = reg_Aux_Names_Start;
                        engUnitRegAddr = reg_Aux_EngUnit_Start; //only for mukII and zen
                        break;
                }
            }

            name = (nameRegAddr == -1) ? new DeviceProperty<string>("") : new DeviceProperty<string>(nameRegAddr + (channelAsInt - 1) * 2);
            engUnits = (engUnitRegAddr == -1) ? new DeviceProperty<string>("") : new DeviceProperty<string>(engUnitRegAddr + (channelAsInt - 1) * 2);
        }

        /// <summary>
        /// Letters map through LetterToNumber on the first character; digit strings are parsed
        /// whole, and any parse failure, including an empty string, yields -1.
        /// </summary>
        public int channelAsInt
        {
            get
            {
                try
                {
                    if(Helper.StringStartsWithLetter(channel))
                        return MyConvert.LetterToNumber(channel[0]);
    
                    return Convert.ToInt32(channel); //a modular with the channel "1", "2", "" etc.
                }
                catch
                {
                    return -1;
                }
            }
        }




        private int _setValue = 0; //the forced state of a setpoint or forced value of a relay
        /// <summary>
        /// Every assignment marks the value pending, even when it equals the current one.
        /// </summary>
        public int setValue
        {
            get { return _setValue; }
            set
            {
                _setValue = value;
                setValuePending = true;
            }
        }
        public bool setValuePending = false;


        protected override void PopulateAllProperties_Base()
        {
            allProperties.Add(name);
            allProperties.Add(engUnits);
        }


        /// <summary>
        /// Values read from the device may carry trailing spaces and nulls that the UI should not
        /// show.
        /// </summary>
        protected override void PostReadProcessing()
        {
            StripSpacesAndNulls(ref name.value);
            StripSpacesAndNulls(ref engUnits.value);
        }



        /// <summary>
        /// Any exception, such as a null string, is swallowed and the value is left as it was.
        /// </summary>
        private void StripSpacesAndNulls(ref string st)
        {
            try
            {
                st = System.Text.RegularExpressions.Regex.Replace(st, @"[\u0000]", string.Empty);
                st = st.Trim();
            }
            catch(Exception){}
        }




        protected override void PreWriteProcessing(List<IDeviceProperty> allProperties_Reference) { }
    }
}
