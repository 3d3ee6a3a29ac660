/*
 * Describes one device's configuration (type, OEM, power supply, first port and per-channel
 * modules) and derives two things from it: a display title and the module type of its input
 * channels. The title looks up the device's short product code in two ProductInfo catalogues built
 * here for the WORKBENCH and TOOLBOX editions, and falls back to the enum name. The input module
 * type filters the modules array for the two input kinds and takes the first one.
 */
using System.Collections.Generic;

namespace Define.ProductInfo
{
    public class ModuleInfo
    {
        public int channelNumber;
        public ModuleType moduleType;

        public ModuleInfo(int channelNumber, ModuleType moduleType)
        {
            this.channelNumber = channelNumber;
            this.moduleType = moduleType;
        }
    }

    public class DeviceSettings
    {
        public DeviceType deviceType;
        public OEM_Comp oem;
        /// <summary>
        /// The constructor does not set powerSupplyType or port1Type, so they hold the enum zero
        /// values HV and PROG until assigned, and title then shows both.
        /// </summary>
        public PowerSupplyType powerSupplyType;
        public PortType port1Type;
        /// <summary>
        /// Must be assigned before moduleType is read, since the input filter walks this array.
        /// </summary>
        public ModuleInfo[] modules;

        /// <summary>
        /// Both catalogues are built with the DEFINE lists whatever oem holds, so the title's
        /// product code comes only from those lists.
        /// </summary>
        ProductInfo productInfoWB = new ProductInfo(SoftwareType.WORKBENCH, OEM_Comp.DEFINE);
        ProductInfo productInfoTB = new ProductInfo(SoftwareType.TOOLBOX, OEM_Comp.DEFINE);

        public DeviceSettings(DeviceType deviceType, OEM_Comp oem)
        {
            this.deviceType = deviceType;
            this.oem = oem;
        }

        public string title
        {
            get
            {
                string title = "";

                title += oem.ToString();
                // GALNETIX titles ignore deviceType, power supply and port, giving "GALNETIX  |
                // A16".
                if (oem == OEM_Comp.GALNETIX)
                {
                    title += "  |  A16";
                }
                else
                {
                    // Tries the WorkBench list, then the ToolBox list, then the raw enum name;
                    // MERLIN, for instance, is absent from the WorkBench list and takes its
                    // ToolBox short code.
                    string deviceTypeStr = productInfoWB.GetShortProductCode(deviceType);
                    if (deviceTypeStr == "")
                        deviceTypeStr = productInfoTB.GetShortProductCode(deviceType);
                    if (deviceTypeStr == "")
                        deviceTypeStr = deviceType.ToString();
                    title += "  |  " + deviceTypeStr;

                    // NULL and NONE act as the not-set markers and are left out of the title; e.g.
                    // MV with port NONE gives "<oem>  |  <code>  |  MV".
                    if (powerSupplyType != PowerSupplyType.NULL)
                        title += "  |  " + powerSupplyType.ToString();

                    if (port1Type != PortType.NONE)
                        title += "  |  " + port1Type.ToString();
                }


                return title;
            }
        }

        //! @brief		Returns the first module of the modules, i.e. the ModuleType of the first channel.
        /// Normally the channels are all of the same type.
        /// For mixed installation only interested in the ModuleType of the inputs.
        public ModuleType moduleType
        {
            get
            {
                List<ModuleInfo> inputModules = getInputsFromModulesList;

                // An empty modules array, or one with no input modules, yields NULL.
                if (inputModules.Count > 0)
                    return inputModules[0].moduleType;
                else
                    return ModuleType.NULL;
            }
        }


        List<ModuleInfo> getInputsFromModulesList
        {
            get
            {
                List<ModuleInfo> inputModules = new List<ModuleInfo>();

                // Keeps array order, so the first input channel decides moduleType; OUT_ISO, RELAY
                // and NULL modules are skipped.
                for (int i = 0; i < modules.Length; i++)
                {
                    if (modules[i].moduleType == ModuleType.IN_ISO ||
                        modules[i].moduleType == ModuleType.IN_NONISO)
                    {
                        inputModules.Add(modules[i]);
                    }
                }
                return inputModules;
            }
        }

    }
}
