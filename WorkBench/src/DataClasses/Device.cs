/*
 * Holds one connected instrument's full configuration in memory and moves it to and from the
 * hardware through TcpRtuWrap register reads and writes, plus keystroke scripting of a port-1
 * network adapter's serial setup menu. Family checks such as isZen, isMerlinSentry, isZigbee and
 * isTransmitter choose every path. InitialRead fills general settings and builds the channel
 * lists, FullRead_Zen then reads each section whose hasBeenRead is still false, and ReadAllNames
 * and ReadAllEngUnits copy read values into a second Device by channel string. TcpRtuWrap's
 * stationID and timeout are shared state that some methods change and leave changed, and several
 * methods test Statix.device instead of this instance. The simulation methods fill the same fields
 * with fixed values, and the ...Altered and hasBeenRead flags record what still has to be written
 * or read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Define;
using Define.ModbusMaster;
using Define.Utilities;
using WorkBench.ComClasses;
using WorkBench.DataClasses.Configurator;
using WorkBench.RegMaps;
using PType = Define.ProductInfo.PortType;
using DType = Define.ProductInfo.DeviceType;
using ProductInfo = Define.ProductInfo.ProductInfo;

namespace WorkBench.DataClasses
{
	public class Device
	{
		#region Private

		/// <summary>
		/// Cut-offs used by CheckDeviceErrors: repeatedError becomes true when the logged history
		/// holds at least repeatedMiscErrorThreshold entries, or when
		/// DBMethods.CheckForConsecutiveErrorCodes finds repeatedConsecutiveErrorThreshold
		/// consecutive matches of the current code.
		/// </summary>
		private const int repeatedConsecutiveErrorThreshold = 3;
		private const int repeatedMiscErrorThreshold = 10;

		/// <summary>
		/// Backing value for deviceType; almost every read, simulation and tab decision branches on
		/// it through the family properties near the end of the class.
		/// </summary>
		private DType _deviceType = DType.NULL;
		public bool isImportedConfig = false;

		public Define.ProductInfo.PowerSupplyType powerSupply = Define.ProductInfo.PowerSupplyType.NULL;
		/// <summary>
		/// Port 1 type remembered for stamping. port1Type returns it only while listPorts has no
		/// port numbered 1, and ReadSerialPortConfig_Zen16 lets any value other than NONE override
		/// the type read from the device.
		/// </summary>
		private PType _stampedPort1Type = PType.NONE;

		//when writing is aborted, this is set to true so the next write writes everything
		public bool forceCompleteReread = false;

		/// <summary>
		/// Carried across by the copy constructor; nothing else in this class reads it.
		/// </summary>
		public int dataClassVersion = 1;

		/// <summary>
		/// Gives the station ID that TcpRtuWrap must use to reach the main unit of a P2P device;
		/// GetSerialNumberFromDevice sets it before reading the mesh ID. Any type outside the three
		/// P2P types gets station 1.
		/// </summary>
		public static byte GetP2P_Main_StationID(DType deviceType)
		{
			switch (deviceType)
			{
				case DType.P2P_INPUT: return 0xC9;
				case DType.P2P_OUTPUT: return 0xC8;
				case DType.P2P_REPEATER: return 0xFF;
			}

			return 1;
		}

		#endregion

		#region Public

		/// <summary>
		/// Hardware options of Merlin/Sentry units, filled by ReadHardwareMods_Merlin or by the
		/// Merlin/Sentry simulation; both the input simulation and
		/// ReadAllConfigData_MerlinAndSentry check its relays count before touching the tare
		/// settings.
		/// </summary>
		public MerlinSentry_Hardware merlinSentryHardware = new MerlinSentry_Hardware();

		#region Data Lists

		/// <summary>
		/// One list per channel kind. Entries are found by their channel string through the
		/// Get...Index... methods, which return the first match, so a duplicated channel string
		/// would only ever resolve to its first entry.
		/// </summary>
		public List<Port> listPorts = new List<Port>();
		public List<IMDataClass> listIMdata = new List<IMDataClass>();
		public List<DIDataClass> listDIdata = new List<DIDataClass>();
		public List<TotDataClass> listTotData = new List<TotDataClass>();
		public List<AODataClass> listAOData = new List<AODataClass>();
		public List<SPDataClass> listSPdata = new List<SPDataClass>();
		public List<Relay> listRelayData = new List<Relay>();
		public List<DataLogTypeInfo> listLogging = new List<DataLogTypeInfo>();

		#endregion

		/// <summary>
		/// Plain wrapper; setting it does not rebuild the channel lists, so lists built for one
		/// type stay in place after the type changes.
		/// </summary>
		public DType deviceType
		{
			get
			{
				return _deviceType;
			}
			set
			{
				_deviceType = value;
			}
		}

		#region Plugin

		public ModemData modemData = new ModemData();
		public WifiData wifiData = new WifiData();
		public XPortProData xppData = new XPortProData();
		public RemIOData remIOData = new RemIOData();

		#endregion

		/// <summary>
		/// Prefers the live port 1 object and falls back to the stamped value only while no port 1
		/// exists. The setter writes both, so when PopulateDataLists later recreates the ports the
		/// stamp survives and ReadSerialPortConfig_Zen16 reapplies it.
		/// </summary>
		public PType port1Type
		{
			get
			{
				var port = GetPortUsingNum(1);
				if (port != null)
				{
					return port.type;
				}

				return _stampedPort1Type;
			}
			set
			{
				_stampedPort1Type = value;
				var port = GetPortUsingNum(1);
				if (port != null)
				{
					port.type = value;
				}
			}
		}

		/// <summary>
		/// Built fresh on every get from deviceType, powerSupply and port1Type. The setter applies
		/// them in that order, and port1Type, set last, also pushes into port 1 if that port
		/// already exists.
		/// </summary>
		public Define.ProductInfo.StampProductInfo stampProductInfo
		{
			get
			{
				return new Define.ProductInfo.StampProductInfo(deviceType, powerSupply, port1Type);
			}
			set
			{
				deviceType = value.deviceType;
				powerSupply = value.powerSupply;
				port1Type = value.port1Type;
			}
		}

		public string modelName
		{
			get
			{
				return Statix.productInfo.GetNameFromType(deviceType);
			}
		}

		/// <summary>
		/// For Zen types the code comes from the stamp info plus the number of input channels
		/// currently in listIMdata, so it changes as channels are added; other families use a short
		/// code keyed only by type.
		/// </summary>
		public string productCode
		{
			get
			{
				if (isZen)
				{
					return Statix.productInfo.GetFullDisplayableProductCode_Zens(stampProductInfo, listIMdata.Count, false);
				}

				return Statix.productInfo.GetShortProductCode(deviceType);
			}
		}

		/// <summary>
		/// Returns the list contents as new arrays, so adding to the result does not change the
		/// device; tabs without a channel list, such as OVERVIEW, give null.
		/// </summary>
		public BaseChannelDataClass[] GetArrayOfChannelsBases(Tab tab)
		{
			switch (tab)
			{
				case Tab.INPUTS:
					return listIMdata.ToArray();
				case Tab.DI:
					return listDIdata.ToArray();
				case Tab.TOT:
					return listTotData.ToArray();
				case Tab.RETRANS:
					return listAOData.ToArray();
				case Tab.SETPOINTS:
					return listSPdata.ToArray();
				case Tab.RELAYS:
					return listRelayData.ToArray();
				default:
					return null;
			}
		}

		public string purchaseRef = "";

		//Extra
		public bool everythingHasBeenRead = false;
		public bool allNamesHaveBeenRead = false;
		public bool allEngUnitsHaveBeenRead = false;
		public bool allChannelDecimalsHaveBeenRead = false;

		//Used for determining if a given tab should be followed by a write.
		//All Action tabs should be written to immediately, so don't have a class variable. If a variable is altered.
		//the flag initially set to true and is set to false if the corresponding screen/tab is visited
		public bool loggingSettingsAltered = false;
		public bool loggingChannelsAltered = false;
		public bool analogOutputAltered = false;
		public bool genPortDataAltered = false;
		public bool xportDataAltered = false;
		public bool pluginAltered = false;

		/// <summary>
		/// Raw error register value read by CheckDeviceErrors; only a non-zero value starts the
		/// error-history processing there.
		/// </summary>
		public int errorStatus = 0;
		public int errorThreshold = 0; //How many errors have to happen before the error status is assigned
		/// <summary>
		/// Recomputed by CheckDeviceErrors from the two thresholds at the top of the class, and
		/// only when errorStatus is non-zero.
		/// </summary>
		public bool repeatedError = false; //Just used for checking that the number of repeated errors hasn't hit threshold
		public List<Database.DeviceErrorCode> deviceErrors = new List<Database.DeviceErrorCode>();

		//*******************NEW DEVICE CONFIG DEFINES**********************
		public int serialPortNumInUse = 0;

		/// <summary>
		/// Backing store for serial; for P2P devices TestConnectionIsStillActive compares
		/// meshIDString instead.
		/// </summary>
		private string _serial = "";
		public string firmware = "";
		public string merlinDisplayFirmware = "";
		public RIOtype rioType = RIOtype.NONE;

		public string devName = "";
		public string baseMacroRawString = "";
		public string customMacroRawString = "";

		public bool isLocked = false;
		public string lockString = "";

		public string[] initLiveVals = new string[16];

		//Bitmask of Zen channels present, maxChann
		public bool[] IMisPresent = new bool[16];

		/// <summary>
		/// Read from the device only for IOT_BRIDGE and mini Zen types in InitialRead_Zen; every
		/// other type keeps the default true.
		/// </summary>
		public bool digitalInputsActiveHigh = true;

		//Logging
		public bool hasDataLogging = false;
		public int maxSamples = 0; //0 means no data logging
		public bool loggingEnabled;
		public uint logInterval;
		public bool daylightSavingsEnabled = false;
		public bool hasRTC = false;
		/// <summary>
		/// Device clock minus the PC clock at the moment of reading, so a positive value means the
		/// device runs ahead; ReadTimeAndSetDiff sets it.
		/// </summary>
		public TimeSpan timeDiff;

		//Analog Output reads and writes
		public string AOsetup;
		public bool aoFailHigh = false;
		public short inputZeroAO_mA;
		public short inputFullAO_mA;
		public ushort outputZeroAO_mA;
		public ushort outputFullAO_mA;

		//Screen brightness reads and writes (Merlin and Sentry)
		public byte brightness;

		//Enable tare write and save tare value on reset
		public bool enableTare = false;
		public bool saveTareValOnReset = false;

		//Merlin and Sentry 2.0+ voltage output
		public short inputZeroAO_mV;
		public short inputFullAO_mV;
		public ushort outputZeroAO_mV;
		public ushort outputFullAO_mV;

		/// <summary>
		/// Eight 16-bit words; GetMeshIDString formats them as four dash-separated pairs, and
		/// ReadGenericConfigData_Zigbee fills exactly eight.
		/// </summary>
		public ushort[] meshID = new ushort[8];
		public WirelessPowerRegion wirelessPowerRegion;
		public P2PO_Delay p2pO_delay = P2PO_Delay._45s;

		/// <summary>
		/// Read as one eight-register block from relayModule_LogicalORs in InitialRead_Zen when
		/// firmware is 0.8.6 or later; CopyConfigData_Gen copies it element by element at the
		/// source's length.
		/// </summary>
		public ushort[] arrusSetpointLogicalORs = new ushort[8];

		/// <summary>
		/// Stays -1 until a read or a simulation sets it.
		/// </summary>
		public int shutdownInt = -1;
		public bool batteryPSUDetected = false;
		#endregion
		#region Init

		//Let this exist and not initialise anything. Useful for generating a config towards which
		//to direct readback
		public Device()
		{
			// The directly compared family checks (isMerlinSentry, isZigbee, isTransmitter) are
			// false for NULL, so those read and simulation paths do nothing until a real type is
			// set.
			deviceType = DType.NULL;
		}

		/// <summary>
		/// Sets only the type; every list and setting keeps its field default until a read or a
		/// simulation fills it.
		/// </summary>
		public Device(DType type)
		{
			_deviceType = type;
		}

		/// <summary>
		/// Goes through the stampProductInfo setter; since listPorts is still empty here, the port
		/// 1 type lands only in the stamp.
		/// </summary>
		public Device(Define.ProductInfo.StampProductInfo productInfo)
		{
			stampProductInfo = productInfo;
		}

		//Also can be used when initialising config to read
		public Device(Device configData_Source, bool cloneEverything)
		{
			// Copies general settings and plugin data first, then rebuilds the ports as new Port
			// objects. Channel lists are cloned only when cloneEverything is true, each clone
			// taking this instance as owner; otherwise they stay empty, ready for a readback to
			// fill.
			var cd_this = this;

			_deviceType = configData_Source.deviceType;
			dataClassVersion = configData_Source.dataClassVersion;

			CopyConfigData_Gen(configData_Source);
			DataClassHelper.CopyConfigData_RemIO(configData_Source.remIOData, ref cd_this.remIOData);
			DataClassHelper.CopyConfigData_Modem(configData_Source.modemData, ref cd_this.modemData);
			DataClassHelper.CopyConfigData_Wifi(configData_Source.wifiData, ref cd_this.wifiData);
			DataClassHelper.CopyConfigData_XportPro(configData_Source.xppData, ref cd_this.xppData);

			listPorts.Clear();
			for (int i = 0; i < configData_Source.listPorts.Count; i++)
			{
				listPorts.Add(new Port(configData_Source.listPorts[i]));
			}

			if (cloneEverything)
			{
				foreach (var im in configData_Source.listIMdata)
				{
					listIMdata.Add(new IMDataClass(im, this));
				}

				foreach (var di in configData_Source.listDIdata)
				{
					listDIdata.Add(new DIDataClass(di, this));
				}

				foreach (var tot in configData_Source.listTotData)
				{
					listTotData.Add(new TotDataClass(tot, this));
				}

				foreach (var ao in configData_Source.listAOData)
				{
					listAOData.Add(new AODataClass(ao, this));
				}

				foreach (var sp in configData_Source.listSPdata)
				{
					listSPdata.Add(new SPDataClass(sp, this));
				}

				foreach (var rel in configData_Source.listRelayData)
				{
					listRelayData.Add(new Relay(rel, this));
				}
			}

			// Logging entries are added even when cloneEverything is false, unlike the channel
			// lists above.
			foreach (var log in configData_Source.listLogging)
			{
				listLogging.Add(log);
			}
		}

		#endregion

		/// <summary>
		/// Linear search by portNum, not by list index; returns null when no port carries that
		/// number.
		/// </summary>
		public Port GetPortUsingNum(int portNum)
		{
			for (int i = 0; i < listPorts.Count; i++)
			{
				if (listPorts[i].portNum == portNum)
				{
					return listPorts[i];
				}
			}

			return null;
		}

		#region Write/Read

		/// <summary>
		/// Merges newConfig into this instance without changing which channels exist: each incoming
		/// channel replaces the local one with the same channel string, and channels missing
		/// locally are skipped. Ports are never added or removed; only their xportData is copied,
		/// and only when both sides already have one.
		/// </summary>
		public void UpdateConfig(Device newConfig)
		{
			CopyConfigData_Gen(newConfig);
			DataClassHelper.CopyConfigData_RemIO(newConfig.remIOData, ref remIOData);
			DataClassHelper.CopyConfigData_Modem(newConfig.modemData, ref modemData);
			DataClassHelper.CopyConfigData_Wifi(newConfig.wifiData, ref wifiData);
			DataClassHelper.CopyConfigData_XportPro(newConfig.xppData, ref xppData);

			foreach (var port in newConfig.listPorts)
			{
				var matchingPort = GetPortUsingNum(port.portNum);

				if (port.xportData != null && matchingPort != null && matchingPort.xportData != null)
				{
					DataClassHelper.CopyXPortData(port.xportData, ref matchingPort.xportData);
				}
			}

			// Shared by all six loops; -1 from a lookup means that channel does not exist here and
			// the incoming entry is dropped.
			var index = -1;

			foreach (var im in newConfig.listIMdata)
			{
				index = GetIMdataIndexUsingChanNum(im.channel);
				if (index != -1)
				{
					listIMdata[index] = new IMDataClass(im, this);
				}
			}

			foreach (var di in newConfig.listDIdata)
			{
				index = GetDIdataIndexUsingDInum(di.channel);
				if (index != -1)
				{
					listDIdata[index] = new DIDataClass(di, this);
				}
			}

			foreach (var tot in newConfig.listTotData)
			{
				index = GetTotDataIndexUsingTotNum(tot.channel);
				if (index != -1)
				{
					listTotData[index] = new TotDataClass(tot, this);
				}
			}

			foreach (var ao in newConfig.listAOData)
			{
				index = GetAODataIndexUsingChannelString(ao.channel);
				if (index != -1)
				{
					listAOData[index] = new AODataClass(ao, this);
				}
			}

			foreach (var sp in newConfig.listSPdata)
			{
				index = GetSPdataIndexUsingSPnum(sp.channel);
				if (index != -1)
				{
					listSPdata[index] = new SPDataClass(sp, this);
				}
			}

			foreach (var rel in newConfig.listRelayData)
			{
				index = GetRelayDataIndexUsingChannelString(rel.channel);
				if (index != -1)
				{
					listRelayData[index] = new Relay(rel, this);
				}
			}
		}

		/// <summary>
		/// Copies scalar settings, read flags and a few arrays from the source. IMisPresent is
		/// rebuilt from the first 16 source entries, so the source array must hold at least 16;
		/// arrusSetpointLogicalORs takes whatever length the source has.
		/// </summary>
		public void CopyConfigData_Gen(Device genData_Source)
		{
			serialPortNumInUse = genData_Source.serialPortNumInUse;
			serial = genData_Source.serial;
			firmware = genData_Source.firmware;
			merlinDisplayFirmware = genData_Source.merlinDisplayFirmware;
			rioType = genData_Source.rioType;

			devName = genData_Source.devName;
			baseMacroRawString = genData_Source.baseMacroRawString;
			customMacroRawString = genData_Source.customMacroRawString;

			isLocked = genData_Source.isLocked;
			lockString = genData_Source.lockString;
			purchaseRef = genData_Source.purchaseRef;

			IMisPresent = new bool[16];
			for (int i = 0; i < 16; i++)
			{
				IMisPresent[i] = genData_Source.IMisPresent[i];
			}

			digitalInputsActiveHigh = genData_Source.digitalInputsActiveHigh;
			hasDataLogging = genData_Source.hasDataLogging;

			loggingEnabled = genData_Source.loggingEnabled;
			logInterval = genData_Source.logInterval;
			daylightSavingsEnabled = genData_Source.daylightSavingsEnabled;
			hasRTC = genData_Source.hasRTC;
			timeDiff = genData_Source.timeDiff;

			AOsetup = genData_Source.AOsetup;
			inputZeroAO_mA = genData_Source.inputZeroAO_mA;
			inputFullAO_mA = genData_Source.inputFullAO_mA;
			outputZeroAO_mA = genData_Source.outputZeroAO_mA;
			outputFullAO_mA = genData_Source.outputFullAO_mA;
			aoFailHigh = genData_Source.aoFailHigh;

			brightness = genData_Source.brightness;

			enableTare = genData_Source.enableTare;
			saveTareValOnReset = genData_Source.saveTareValOnReset;

			inputZeroAO_mV = genData_Source.inputZeroAO_mV;
			inputFullAO_mV = genData_Source.inputFullAO_mV;
			outputZeroAO_mV = genData_Source.outputZeroAO_mV;
			outputFullAO_mV = genData_Source.outputFullAO_mV;

			meshID = genData_Source.meshID;
			wirelessPowerRegion = genData_Source.wirelessPowerRegion;
			p2pO_delay = genData_Source.p2pO_delay;

			arrusSetpointLogicalORs = new ushort[genData_Source.arrusSetpointLogicalORs.Length];
			for (int i = 0; i < arrusSetpointLogicalORs.Length; i++)
			{
				arrusSetpointLogicalORs[i] = genData_Source.arrusSetpointLogicalORs[i];
			}

			everythingHasBeenRead = genData_Source.everythingHasBeenRead;
			allNamesHaveBeenRead = genData_Source.allNamesHaveBeenRead;
			allEngUnitsHaveBeenRead = genData_Source.allEngUnitsHaveBeenRead;

			allChannelDecimalsHaveBeenRead = genData_Source.allChannelDecimalsHaveBeenRead;

			shutdownInt = genData_Source.shutdownInt;
			batteryPSUDetected = genData_Source.batteryPSUDetected;
		}

		#endregion

		#region Other

		/// <summary>
		/// Tries isZen first, then Merlin/Sentry, ZigBee and transmitters, so a type matching
		/// several takes the first; a type matching none leaves the instance unchanged.
		/// </summary>
		public void AssignSimulationConfig()
		{
			if (isZen)
			{
				AssignSimulationConfig_Zens();
			}
			else if (isMerlinSentry)
			{
				AssignSimulationConfig_MerlinSentry();
			}
			else if (isZigbee)
			{
				AssignSimulationConfig_Zigbee();
			}
			else if (isTransmitter)
			{
				AssignSimulatorConfig_Transmitters();
			}
		}

		/// <summary>
		/// Builds the default lists for a Zen: three ports numbered 1 to 3, then factory AO, relay,
		/// DI, totaliser and setpoint channels. Only listPorts is cleared, so the channel lists
		/// must be empty beforehand or the defaults are appended after existing entries.
		/// InitialRead_Zen appends discovered modules after this call.
		/// </summary>
		private void PopulateDataLists()
		{
			listPorts.Clear();

			for (int i = 0; i < 3; i++)
			{
				listPorts.Add(new Port(i + 1));
			}

			//Pre-populate the remaining Data lists with Zen channel names so discovery can be performed
			//with no further downloading from the device, as long as it's not a DI and or totalizer mod, or RIO
			//Zen16 has either 2 Y's or 0. Zen01/02-8IO has 2Y's, 16 has either 2 Y's or 0
			if (deviceType == DType.Helium_01 || deviceType == DType.Helium_02)
			{
				// These two factory outputs use letter channels, while module outputs added by
				// InitialRead_Zen use their slot number as a string, so the two kinds never
				// collide in channel lookups.
				listAOData.Add(new AODataClass("A", this));
				listAOData.Add(new AODataClass("B", this));
			}

			// NIMBUS gets one factory relay, maxi Zens two, mini Zens and IOT_BRIDGE four, every
			// other type none; the tests run in that order.
			int numOfRelays = 0;
			if (deviceType == DType.NIMBUS)
			{
				numOfRelays = 1;
			}
			else if (isZenMaxi)
			{
				numOfRelays = 2;
			}
			else if (isZenMini || deviceType == DType.IOT_BRIDGE)
			{
				numOfRelays = 4;
			}

			for (int i = 0; i < numOfRelays; i++)
			{
				var num = MyConvert.NumberToLetters(i + 1);
				listRelayData.Add(new Relay(num, this));
			}

			// Every type gets four digital inputs except NIMBUS, which gets one; the ten
			// totalisers and sixteen setpoints below are added with no type check.
			int numOfDIs = 4;

			if (deviceType == DType.NIMBUS)
			{
				numOfDIs = 1;
			}

			for (int i = 0; i < numOfDIs; i++)
			{
				var num = MyConvert.NumberToLetters(i + 1);
				listDIdata.Add(new DIDataClass(num, this));
			}

			// Totaliser and setpoint channels are built from the numbers 1..10 and 1..16, unlike
			// the letter-named DI and relay channels above.
			for (int i = 0; i < 10; i++)
			{
				listTotData.Add(new TotDataClass(i + 1, this));
			}

			for (int i = 0; i < 16; i++)
			{
				listSPdata.Add(new SPDataClass(i + 1, this));
			}
		}

		/// <summary>
		/// Order matters: general settings come first, PopulateDataLists then creates the ports
		/// that AssignSerialPortConfig_Simulation_Zens indexes 0..2, and the firmware "02.00.00"
		/// set first makes isZenVersionAtLeast806 true for the port and setpoint-mask steps.
		/// </summary>
		private void AssignSimulationConfig_Zens()
		{
			AssignGenConfigData_Simulation_Zens();
			PopulateDataLists();

			//Assign values to all the channels
			foreach (var ar in listAOData)
			{
				ar.AssignSimulationValues_AO_Relay();
			}

			foreach (var rel in listRelayData)
			{
				rel.AssignSimulationValues_AO_Relay();
			}

			foreach (var di in listDIdata)
			{
				di.AssignSimulationValues_BaseChannel();
			}

			foreach (var tot in listTotData)
			{
				tot.AssignSimulationValues_BaseChannel();
			}

			foreach (var sp in listSPdata)
			{
				sp.AssignSimulationValues_BaseChannel();
			}

			////Power Supply

			powerSupply = Define.ProductInfo.PowerSupplyType.UNIVERSAL;
			if (isNimbusIoTBridge)
			{
				powerSupply = Define.ProductInfo.PowerSupplyType.AC_120_230;
			}

			AssignSerialPortConfig_Simulation_Zens();

			rioType = RIOtype.NONE;

			// Input count by type: 16 by default, Helium_1_3 4, IOT_BRIDGE 2, NIMBUS 1;
			// IMisPresent is set for exactly those slots starting at index 0.
			var numIMs = 16;
			if (deviceType == DType.Helium_1_3)
			{
				numIMs = 4;
			}
			else if (deviceType == DType.IOT_BRIDGE)
			{
				numIMs = 2;
			}
			else if (deviceType == DType.NIMBUS)
			{
				numIMs = 1;
			}

			// Channel numbers run 1..numIMs. For NIMBUS and IOT_BRIDGE the first channel is a
			// current input and the rest NTC, so IOT_BRIDGE ends with channel 1 current and
			// channel 2 NTC.
			for (int i = 0; i < numIMs; i++)
			{
				IMisPresent[i] = true;

				//Input Module
				var chNum = i + 1;
				var type = IMtype.IN_ISO;

				//T2/T1-RTD-*
				if (deviceType == DType.Helium_04)
				{
					type = IMtype.IN_NONISO;
				}
				else if (isNimbusIoTBridge)
				{
					type = i == 0 ? IMtype.NIMBUS_CURRENT : IMtype.NIMBUS_NTC;
				}

				var im = new IMDataClass(chNum, type, this);
				im.AssignSimulationValues_BaseChannel();

				listIMdata.Add(im);
			}
			
			if (isZenVersionAtLeast806)
			{
				arrusSetpointLogicalORs = new ushort[8];
			}

			// Logging entries cover 16 inputs and 4 DIs regardless of numIMs, so a NIMBUS
			// simulation lists logging channels that listIMdata does not hold.
			for (int i = 0; i < 16; i++)
			{
				listLogging.Add(new DataLogTypeInfo(DataLogType.INPUT, i + 1));
			}

			for (int i = 0; i < 4; i++)
			{
				listLogging.Add(new DataLogTypeInfo(DataLogType.DI, i + 1));
			}

			// Fixed AO setup in the same octal-string form that InitialRead_Zen builds with
			// Helper.EncodeOctalString.
			AOsetup = "\\010";
		}

		/// <summary>
		/// Fixed demo identity and logging state; a non-zero maxSamples goes with hasDataLogging
		/// true, the same pairing ReadGenConfigData_Zen16 derives from a real read.
		/// </summary>
		private void AssignGenConfigData_Simulation_Zens()
		{
			isLocked = false;
			serialPortNumInUse = 1;
			serial = "12345678";
			devName = "Demo Device";
			firmware = "02.00.00";
			baseMacroRawString = customMacroRawString = "undefined";

			batteryPSUDetected = false;
			shutdownInt = 0;

			maxSamples = 7858811;
			loggingEnabled = true;
			hasDataLogging = true;
			daylightSavingsEnabled = false;
			logInterval = 1200;
			timeDiff = new TimeSpan(0, 0, 0);
			hasRTC = true;
		}

		/// <summary>
		/// Gives all three ports the same settings byte, station 1 and RTU slave mode, then sets
		/// their types. Indexing listPorts[0..2] relies on PopulateDataLists having built exactly
		/// three ports first.
		/// </summary>
		private void AssignSerialPortConfig_Simulation_Zens()
		{
			// The cast to byte keeps only the low 8 bits of each value, which is what
			// AssignSettingsFromReadByte receives.
			var portSettingsByte = new ushort[3] { 60416, 60416, 60416 };
			for (int i = 0; i < 3; i++)
			{
				listPorts[i].AssignSettingsFromReadByte((byte) portSettingsByte[i]);
				listPorts[i].stationID = 1;
				listPorts[i].mode = Port.Mode.MB_RTU_SLAVE;
			}

			var port1 = GetPortUsingNum(1);
			port1.type = PType.XPORT_MBTCP;
			GetPortUsingNum(2).type = PType.PROG;
			GetPortUsingNum(3).type = PType.NONE;

			// Port 1 gets default network settings for Helium_1_3, or on firmware 0.8.6+ when its
			// type counts as an XPort; since the line above sets XPORT_MBTCP, that second case
			// rests on ProductInfo.IsXPort alone. Inside, Helium_1_3 and NIMBUS/IOT_BRIDGE become
			// BRIDGED.
			if (deviceType == DType.Helium_1_3 ||
				((isZenVersionAtLeast806) && (ProductInfo.IsXPort(port1.type))))
			{
				port1.xportData = new XPortDataClass();

				if (deviceType == DType.Helium_1_3 || isNimbusIoTBridge)
				{
					port1.type = PType.BRIDGED;
				}
				else
				{
					port1.type = PType.XPORT_MBTCP;
				}
				port1.xportData.ipAdd = "0.0.0.0";
				port1.xportData.ipAssignmentType = IPAssignmentType.DYNAMIC;
				port1.xportData.subnetmask = "255.255.255.0";
				port1.xportData.defaultGateway = "0.0.0.0";
			}
		}

		/// <summary>
		/// Hardware options are set before the sub-steps because the input step checks
		/// merlinSentryHardware.relays; the display firmware "3.4" also makes isMerlinV2Plus true
		/// for MERLIN, enabling the tare and fail-high paths.
		/// </summary>
		private void AssignSimulationConfig_MerlinSentry()
		{
			merlinDisplayFirmware = "3.4";
			firmware = "1.2";
			serial = "12345678";
			merlinSentryHardware.powSuppType = PowSuppType.UV;
			merlinSentryHardware.aoType = deviceType == DType.MERLIN ? AOMode.mA_4to20 : AOMode.mA_4to20_and_V_0to10;
			merlinSentryHardware.relays = 2;
			merlinSentryHardware.spType = SPTypes.USB_ONLY;

			AssignSimulationConfig_MerlinSentry_Inputs();
			AssignSimulationConfig_MerlinSentry_AO();
			AssignSimulationConfig_MerlinSentry_Setpoints();
		}

		/// <summary>
		/// With relays at 2 from the caller, a Sentry or V2+ Merlin gets tare and save-on-reset
		/// enabled, matching what ReadAllConfigData_MerlinAndSentry reads on hardware.
		/// </summary>
		private void AssignSimulationConfig_MerlinSentry_Inputs()
		{
			listIMdata.Clear();
			listIMdata.Add(new IMDataClass(1, this));
			listIMdata[0].AssignSimulationValues_BaseChannel();

			brightness = 5;
			if (isSentryOrMerlinV2Plus && merlinSentryHardware.relays > 0)
			{
				enableTare = true;
				saveTareValOnReset = true;
			}
		}

		/// <summary>
		/// Ranges are stored as multiples of 1000, e.g. 4 * 1000 = 4000 and 20 * 1000 = 20000. Only
		/// SENTRY gets the voltage range, and Sentry/V2+ units also get a 4-20 mA output mode on
		/// the single input with fail-high on.
		/// </summary>
		private void AssignSimulationConfig_MerlinSentry_AO()
		{
			inputZeroAO_mA = (short) (4 * 1000);
			inputFullAO_mA = (short) (20 * 1000);
			outputZeroAO_mA = 4 * 1000;
			outputFullAO_mA = 20 * 1000;

			if (deviceType == DType.SENTRY)
			{
				inputZeroAO_mV = 0;
				inputFullAO_mV = 10 * 1000;
				outputZeroAO_mV = 0;
				outputFullAO_mV = 10 * 1000;
			}

			if (isSentryOrMerlinV2Plus)
			{
				listIMdata[0].outputMode = AOMode.mA_4to20;
				aoFailHigh = true;
			}
		}

		/// <summary>
		/// Merlin/Sentry units always have two setpoints, the same count ReadSetpoints_MerlinSentry
		/// builds.
		/// </summary>
		private void AssignSimulationConfig_MerlinSentry_Setpoints()
		{
			listSPdata.Clear();
			listSPdata.Add(new SPDataClass(1, this));
			listSPdata.Add(new SPDataClass(2, this));

			foreach (var SP in listSPdata)
			{
				SP.AssignSimulationValues_BaseChannel();
			}
		}

		/// <summary>
		/// Simulates two inputs and four setpoints; the mesh words 1..8 come out of meshIDString as
		/// "0102-0304-0506-0708", and the power region follows Statix.country.
		/// </summary>
		private void AssignSimulationConfig_Zigbee()
		{
			firmware = "1.0";

			wirelessPowerRegion = Statix.country == Country.USA ? WirelessPowerRegion.USA : WirelessPowerRegion.EU;
			meshID = new ushort[] { 1, 2, 3, 4, 5, 6, 7, 8 };

			listIMdata.Clear();
			for (int i = 0; i < 2; i++)
			{
				var im = new IMDataClass(i + 1, this);
				im.AssignSimulationValues_BaseChannel();

				//Assumes Z4..., the usual simulated device.
				im.output_zeroIn = 4f;
				im.output_fullIn = 20f;

				listIMdata.Add(im);
			}

			listSPdata.Clear();
			for (int i = 0; i < 4; i++)
			{
				var sp = new SPDataClass(i + 1, this);
				sp.AssignSimulationValues_BaseChannel();
				listSPdata.Add(sp);
			}
		}

		/// <summary>
		/// A single input channel whose output scaling runs 32 to 212 on the input side and 4 to 20
		/// on the output side, in 4-20 mA mode.
		/// </summary>
		private void AssignSimulatorConfig_Transmitters()
		{
			firmware = "1.0";

			listIMdata.Clear();
			var im = new IMDataClass(1, this);
			im.AssignSimulationValues_BaseChannel();

			im.outputMode = AOMode.mA_4to20;
			im.output_zeroIn = 32f;
			im.output_fullIn = 212f;
			im.output_zeroOut = 4f;
			im.output_fullOut = 20f;

			listIMdata.Add(im);
		}

		#endregion

		#region Reading


		//Reads the serial number of the device
		public bool GetSerialNumberFromDevice(ref string serial)
		{
			// Reads whatever identity the family reports and writes it through the ref argument.
			// P2P devices report their mesh ID and leave TcpRtuWrap.stationID set to the main
			// unit's ID for later calls. A type matching no branch returns true with serial
			// untouched.
			ushort[] buffer = null;

			if (isMerlinSentry)
			{
				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.serial, 2)) //Serial Number Low
				{
					return false;
				}

				// Two registers combined into one unsigned 32-bit number and printed in decimal.
				serial = MyConvert.TwoU16s_to_U32(buffer).ToString();
			}
			else if (Statix.device.isP2P)
			{
				// The branch tests Statix.device.isP2P, while the station ID comes from this
				// instance's deviceType.
				TcpRtuWrap.stationID = GetP2P_Main_StationID(deviceType);
				const int MAC_ADDR_LENGTH = 8;

				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 7, MAC_ADDR_LENGTH))
				{
					return false;
				}

				serial = Device.GetMeshIDString(buffer);
			}
			else if (isTransmitter)
			{
				if (!GetTransmitterSerial(ref serial))
				{
					return false;
				}
			}
			else if(isZen)
			{
				if (!ReadSerialNumber(ref serial))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Re-reads the identity and compares it with the stored one: the mesh ID string for P2P,
		/// the serial otherwise. A read failure, an identity mismatch or a Config_ReadWrites type
		/// mismatch all count as disconnected, and later tests are skipped once one fails.
		/// </summary>
		public bool TestConnectionIsStillActive()
		{
			var mySerial = isP2P ? this.meshIDString : this.serial;
			string checkSerial = "";

			if ((!GetSerialNumberFromDevice(ref checkSerial)) ||
				(checkSerial != mySerial) ||
				(!Config_ReadWrites.CheckDeviceIsSameType(deviceType)))
			{
				return false;
			}

			//If device is still present
			return true;
		}

		/// <summary>
		/// Clears the read flags of the modem, WiFi and XPortPro holders, so FullRead_Zen reads
		/// whichever one baseMacro selects again.
		/// </summary>
		public void InvalidatePluginData()
		{
			modemData.hasBeenRead = false;
			wifiData.hasBeenRead = false;
			xppData.hasBeenRead = false;
		}


		//Returns -1 for errors
		public int GetIMdataIndexUsingChanNum(string channel)
		{
			// Exact, case-sensitive string compare, so "1" and "01" are different channels.
			for (int i = 0; i < listIMdata.Count; i++)
			{
				if (listIMdata[i].channel == channel)
				{
					return i;
				}
			}

			return -1;
		}

		//returns NULL for errors
		public IMDataClass GetIMData(string channel)
		{
			// Gives null rather than throwing for an unknown channel; callers must check before
			// use.
			int index = GetIMdataIndexUsingChanNum(channel);
			if (index == -1)
			{
				return null;
			}
			return listIMdata[index];
		}

		//Returns -1 for errors
		public int GetDIdataIndexUsingDInum(string channel)
		{
			for (int i = 0; i < listDIdata.Count; i++)
			{
				if (listDIdata[i].channel == channel)
				{
					return i;
				}
			}

			return -1;
		}

		//returns NULL for errors
		public DIDataClass GetDIData(string channel)
		{
			int index = GetDIdataIndexUsingDInum(channel);
			if (index == -1)
			{
				return null;
			}
			return listDIdata[index];
		}

		//Returns -1 for errors
		public int GetTotDataIndexUsingTotNum(string channel)
		{
			for (int i = 0; i < listTotData.Count; i++)
			{
				if (listTotData[i].channel == channel)
				{
					return i;
				}
			}

			return -1;
		}

		//returns NULL for errors
		public TotDataClass GetTotData(string channel)
		{
			int index = GetTotDataIndexUsingTotNum(channel);
			if (index == -1)
			{
				return null;
			}
			return listTotData[index];
		}

		//Returns -1 for errors
		public int GetAODataIndexUsingChannelString(string channel)
		{
			for (int i = 0; i < listAOData.Count; i++)
			{
				if (listAOData[i].channel == channel)
				{
					return i;
				}
			}

			return -1;
		}

		//Returns -1 for errors
		public int GetSPdataIndexUsingSPnum(string channel)
		{
			for (int i = 0; i < listSPdata.Count; i++)
			{
				if (listSPdata[i].channel == channel)
				{
					return i;
				}
			}

			return -1;
		}

		//Returns -1 for errors
		public int GetRelayDataIndexUsingChannelString(string channel)
		{
			for (int i = 0; i < listRelayData.Count; i++)
			{
				if (listRelayData[i].channel == channel)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the local index of channel, first copying it from configDataToCopy when it is
		/// missing here. The channel must exist in configDataToCopy, or the -1 lookup there is used
		/// as an index and throws. A newly added entry is always last, so its index is Count - 1.
		/// </summary>
		public int GetIndexOfChannel_AddIfItDoesntExist(string channel, Device configDataToCopy)
		{
			int index = GetIMdataIndexUsingChanNum(channel);
			if (index == -1)
			{
				var im = configDataToCopy.listIMdata[configDataToCopy.GetIMdataIndexUsingChanNum(channel)];
				listIMdata.Add(new IMDataClass(im, this));
				index = listIMdata.Count - 1;
			}

			return index;
		}

		public int GetIndexOfAO_AddIfItDoesntExist(string channel, Device configDataToCopy)
		{
			int index = GetAODataIndexUsingChannelString(channel);
			if (index == -1)
			{
				var ao = configDataToCopy.listAOData[configDataToCopy.GetAODataIndexUsingChannelString(channel)];
				listAOData.Add(new AODataClass(ao, this));
				index = listAOData.Count - 1;
			}

			return index;
		}

		public int GetIndexOfRelay_AddIfItDoesntExist(string channel, Device configDataToCopy)
		{
			int index = GetRelayDataIndexUsingChannelString(channel);
			if (index == -1)
			{
				var ao = configDataToCopy.listRelayData[configDataToCopy.GetRelayDataIndexUsingChannelString(channel)];
				listRelayData.Add(new Relay(ao, this));
				index = listRelayData.Count - 1;
			}

			return index;
		}

		/// <summary>
		/// Scans eight register numbers from relaySource_SP_ORs_Start upward and returns the first
		/// one no relay uses as dataSourceReg, or -1 when all eight are taken. Example: if relays
		/// use start and start + 1, the result is start + 2.
		/// </summary>
		public int GetTheFirstFreeSetpointMaskRegister()
		{
			int start = RegMap_Zen16.relaySource_SP_ORs_Start;
			for (int i = start; i < start + 8; i++)
			{
				//Look for a setpoint mask which is free to use
				bool found = true;
				for (int j = 0; j < listRelayData.Count; j++)
				{
					if (listRelayData[j].dataSourceReg.value == i)
					{
						found = false;
						break;
					}
				}

				if (found)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Maps the same eight-register window to 0..7, e.g. start + 3 gives 3; anything outside
		/// gives -1.
		/// </summary>
		public int GetSetpointMaskIndexFromRegisterNumber(int regNum)
		{
			int start = RegMap_Zen16.relaySource_SP_ORs_Start;
			int end = start + 7;

			if ((regNum < start) || (regNum > end))
			{
				return -1;
			}
			else
			{
				return regNum - start;
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// Builds the tab list in display order: OVERVIEW first and ABOUT last, with the rest added
		/// only when the device has matching data or plugin. RTU-family Zens skip the
		/// retransmission, setpoint, relay, logging and data viewer tabs entirely.
		/// </summary>
		public List<Tab> GetZenTabs()
		{
			List<Tab> tabs = new List<Tab>();

			//Always there
			tabs.Add(Tab.OVERVIEW);

			//Having this here means that pot size calculations are done for all views of Ports
			//page, even if still neccessary.
			//Inefficient but it doesn't need optimising really.
			if (!Statix.isSimMode && (serialPortNumInUse == 3))
			{
				// The PORTS tab appears only on real hardware connected through serial port 3.
				tabs.Add(Tab.PORTS);
			}

			// Plugin tabs are exclusive: modem, else WiFi, else XPortPro on port 1, the last only
			// when connected through port 3.
			if (baseMacro == BaseMacro.MODEM)
			{
				tabs.Add(Tab.MODEM);
			}
			else if (baseMacro == BaseMacro.WIFI)
			{
				tabs.Add(Tab.WIFI);
			}
			else if (hasXPortPro && serialPortNumInUse == 3)
			{
				tabs.Add(Tab.XPORT_PRO);
			}

			//5 Modules factories are AOs and RELAYs in 1.4.2< determines existence of DIs and Totalizers
			//In 1.4.3> 0 Modules factories are AOs and relays
			if (listIMdata.Count > 0)
			{
				// Channel tabs depend only on list counts, so a list that is never filled hides
				// its tab.
				tabs.Add(Tab.INPUTS);
			}
			if (listDIdata.Count > 0)
			{
				tabs.Add(Tab.DI);
			}
			if (listTotData.Count > 0)
			{
				tabs.Add(Tab.TOT);
			}

			if (!isZenFamilyRTU)
			{
				if (listAOData.Count > 0)
				{
					tabs.Add(Tab.RETRANS);
				}
				if (listSPdata.Count > 0)
				{
					tabs.Add(Tab.SETPOINTS);
				}

				if (isZenVersionAtLeast806)
				{
					if (listRelayData.Count > 0)
					{
						tabs.Add(Tab.RELAYS);
					}
				}

				// Logging and the data viewer are hidden only for the REMOTEIO_CONTROL custom
				// macro, and even then remIOData.application values 3 and 4 bring them back.
				if (
					(customMacroType != CustomMacro.REMOTEIO_CONTROL) ||
					(remIOData.application == 3) || (remIOData.application == 4))
				{
					tabs.Add(Tab.LOGGING);
					tabs.Add(Tab.DATAVIEWER);
				}
			}

			// PLUGINS shows only when none of these hold: an RTU-family Zen whose port 1 is not
			// BRIDGED, a maxi Zen (tested on Statix.device), or firmware older than 0.8.6.
			var isPort1XPort = (isZenFamilyRTU && (port1Type != PType.BRIDGED));

			bool isPort1XPortPro = (isPort1XPort || Statix.device.isZenMaxi || !isZenVersionAtLeast806);
			if (!isPort1XPortPro)
			{
				tabs.Add(Tab.PLUGINS);
			}

			tabs.Add(Tab.ABOUT);

			return tabs;
		}

		/// <summary>
		/// Looks up decimal places by channel for inputs, DIs and totalisers; unknown channels and
		/// any other channel type give 0.
		/// </summary>
		public int GetDPFromChannel(ChannelProperties channelProp)
		{
			int ret = 0;
			int num;

			switch (channelProp.chanType)
			{
				case Helpers.CHANNEL_TYPE.INPUT:
					num = GetIMdataIndexUsingChanNum(channelProp.channel);
					if (num != -1)
					{
						ret = listIMdata[num].decimalPlaces;
					}
					break;
				case Helpers.CHANNEL_TYPE.DIGITAL_INPUT:
					num = GetDIdataIndexUsingDInum(channelProp.channel);
					if (num != -1)
					{
						ret = listDIdata[num].decimalPlaces;
					}
					break;
				case Helpers.CHANNEL_TYPE.TOTALIZER:
					num = GetTotDataIndexUsingTotNum(channelProp.channel);
					if (num != -1)
					{
						ret = listTotData[num].decimalPlaces;
					}
					break;
			}

			return ret;
		}

		/// <summary>
		/// The active plugin's data holder, chosen by baseMacro; null without a plugin, as latitude
		/// and longitude below also return.
		/// </summary>
		public PluginBase pluginBase
		{
			get
			{
				switch (baseMacro)
				{
					case BaseMacro.MODEM:
						return modemData;
					case BaseMacro.WIFI:
						return wifiData;
					case BaseMacro.XPORT_PRO:
						return xppData;
					default:
						return null;
				}
			}
		}

		public DeviceProperty<string> latitude
		{
			get
			{
				switch (baseMacro)
				{
					case BaseMacro.MODEM:
						return modemData.latitude;
					case BaseMacro.WIFI:
						return wifiData.latitude;
					case BaseMacro.XPORT_PRO:
						return xppData.latitude;
					default:
						return null;
				}
			}
		}

		public DeviceProperty<string> longitude
		{
			get
			{
				switch (baseMacro)
				{
					case BaseMacro.MODEM:
						return modemData.longitude;
					case BaseMacro.WIFI:
						return wifiData.longitude;
					case BaseMacro.XPORT_PRO:
						return xppData.longitude;
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// As and when this list is added to, do so in these functions
		/// </summary>
		#region Off/On/Clear

		public void SetAllWriteFlags()
		{
			// Raises every section-level write flag and marks each input's scale/offset as
			// altered, so the next write sends everything.
			var cd_this = this;
			cd_this.pluginAltered = cd_this.xportDataAltered = cd_this.genPortDataAltered = cd_this.analogOutputAltered = cd_this.loggingChannelsAltered = cd_this.loggingSettingsAltered = true;

			foreach (var im in listIMdata)
			{
				im.scaleOffsetConfigAltered = true;
			}
		}

		/// <summary>
		/// Clears only the section-level flags; the per-input scaleOffsetConfigAltered flags raised
		/// by SetAllWriteFlags are left as they are.
		/// </summary>
		public void UnsetAllWriteFlags()
		{
			var cd_this = this;
			cd_this.pluginAltered = cd_this.xportDataAltered = cd_this.genPortDataAltered = cd_this.analogOutputAltered = cd_this.loggingChannelsAltered = cd_this.loggingSettingsAltered = false;
		}

		/// <summary>
		/// Marks every read section done; FullRead_Zen calls it after a complete pass so later
		/// reads skip all sections.
		/// </summary>
		public void SetAllReadFlags()
		{
			var cd_this = this;
			cd_this.wifiData.hasBeenRead = cd_this.modemData.hasBeenRead = cd_this.remIOData.hasBeenRead = cd_this.allChannelDecimalsHaveBeenRead = cd_this.allEngUnitsHaveBeenRead = cd_this.allNamesHaveBeenRead = cd_this.everythingHasBeenRead = true;
			xppData.hasBeenRead = true;
		}

		/// <summary>
		/// Sets all values in the channel mods which have a flag saying there's a pending value
		/// </summary>
		public bool SetPendingValues()
		{
			// Sends pending values in the order inputs, DIs, totalisers and stops at the first
			// failed write. Each flag is cleared before its write, so a failed value is not sent
			// again by a later call, and values after it stay pending.
			foreach (var im in listIMdata)
			{
				if (im.setValuePending)
				{
					im.setValuePending = false;
					bool result = Config_ReadWrites.ResetIMval(im.channelAsInt, im.setValue);
					if (result == false)
					{
						return false;
					}
				}
			}

			foreach (var di in listDIdata)
			{
				if (di.setValuePending)
				{
					di.setValuePending = false;
					bool result = Config_ReadWrites.ResetCounter(di.channelAsInt, di.setValue);
					if (result == false)
					{
						return false;
					}
				}
			}

			foreach (var tot in listTotData)
			{
				if (tot.setValuePending)
				{
					tot.setValuePending = false;
					bool result = Config_ReadWrites.ResetTotalizer(tot.channelAsInt, tot.setValue);
					if (result == false)
					{
						return false;
					}
				}
			}

			return true;
		}

		#endregion

		/// <summary>
		/// In simulation returns true at once without setting any flag. Otherwise reads every
		/// channel name here, skipping null AO and relay names, then copies names into
		/// configData_CopyDest by channel string. A failed read returns false before the copy
		/// starts, leaving configData_CopyDest unchanged.
		/// </summary>
		public bool ReadAllNames(ref Device configData_CopyDest)
		{
			if (Statix.isSimMode)
			{
				return true;
			}

			foreach (var im in listIMdata)
			{
				if (im.name.ReadValue() == false)
				{
					return false;
				}
			}

			foreach (var ar in listAOData)
			{
				if (ar.name != null)
				{
					if (ar.name.ReadValue() == false)
					{
						return false;
					}
				}
			}

			foreach (var rel in listRelayData)
			{
				if (rel.name != null)
				{
					if (rel.name.ReadValue() == false)
					{
						return false;
					}
				}
			}

			foreach (var di in listDIdata)
			{
				if (di.name.ReadValue() == false)
				{
					return false;
				}
			}

			foreach (var tot in listTotData)
			{
				if (tot.name.ReadValue() == false)
				{
					return false;
				}
			}

			foreach (var sp in listSPdata)
			{
				if (sp.name.ReadValue() == false)
				{
					return false;
				}
			}

			// Copy step: only channels present in both devices receive a name; entries that exist
			// only in configData_CopyDest keep theirs.
			int index;

			foreach (var im in configData_CopyDest.listIMdata)
			{
				index = GetIMdataIndexUsingChanNum(im.channel);
				if (index != -1)
				{
					im.name.value = listIMdata[index].name.value;
				}
			}

			foreach (var ao in configData_CopyDest.listAOData)
			{
				index = GetAODataIndexUsingChannelString(ao.channel);
				if (index != -1)
				{
					ao.name.value = listAOData[index].name.value;
				}
			}

			foreach (var rel in configData_CopyDest.listRelayData)
			{
				index = GetRelayDataIndexUsingChannelString(rel.channel);
				if (index != -1)
				{
					rel.name.value = listRelayData[index].name.value;
				}
			}

			foreach (var di in configData_CopyDest.listDIdata)
			{
				index = GetDIdataIndexUsingDInum(di.channel);
				if (index != -1)
				{
					di.name.value = listDIdata[index].name.value;
				}
			}

			foreach (var tot in configData_CopyDest.listTotData)
			{
				index = GetTotDataIndexUsingTotNum(tot.channel);
				if (index != -1)
				{
					tot.name.value = listTotData[index].name.value;
				}
			}

			foreach (var sp in configData_CopyDest.listSPdata)
			{
				index = GetSPdataIndexUsingSPnum(sp.channel);
				if (index != -1)
				{
					sp.name.value = listSPdata[index].name.value;
				}
			}

			// Both instances are marked, so neither will read names again.
			allNamesHaveBeenRead = configData_CopyDest.allNamesHaveBeenRead = true;
			return true;
		}

		/// <summary>
		/// Same read-then-copy pattern as ReadAllNames but without setpoints; in simulation inputs
		/// get "degC" and other channels an empty string instead of a read. A failed read returns
		/// before any copying.
		/// </summary>
		public bool ReadAllEngUnits(ref Device configData_CopyDest)
		{
			foreach (var im in listIMdata)
			{
				if (Statix.isSimMode)
				{
					im.engUnits.value = "degC";
				}
				else if (im.engUnits.ReadValue() == false)
				{
					return false;
				}
			}

			foreach (var ar in listAOData)
			{
				if (Statix.isSimMode)
				{
					ar.engUnits.value = "";
				}
				else if (ar.engUnits != null)
				{
					if (ar.engUnits.ReadValue() == false)
					{
						return false;
					}
				}
			}

			foreach (var rel in listRelayData)
			{
				if (Statix.isSimMode)
				{
					rel.engUnits.value = "";
				}
				else if (rel.engUnits != null)
				{
					if (rel.engUnits.ReadValue() == false)
					{
						return false;
					}
				}
			}

			foreach (var di in listDIdata)
			{
				if (Statix.isSimMode)
				{
					di.engUnits.value = "";
				}
				else if (di.engUnits.ReadValue() == false)
				{
					return false;
				}
			}

			foreach (var tot in listTotData)
			{
				if (Statix.isSimMode)
				{
					tot.engUnits.value = "";
				}
				else if (tot.engUnits.ReadValue() == false)
				{
					return false;
				}
			}

			int index;
			foreach (var im in configData_CopyDest.listIMdata)
			{
				index = GetIMdataIndexUsingChanNum(im.channel);
				if (index != -1)
				{
					im.engUnits.value = listIMdata[index].engUnits.value;
				}
			}
			foreach (var ao in configData_CopyDest.listAOData)
			{
				index = GetAODataIndexUsingChannelString(ao.channel);
				if (index != -1)
				{
					ao.engUnits.value = listAOData[index].engUnits.value;
				}
			}
			foreach (var rel in configData_CopyDest.listRelayData)
			{
				index = GetRelayDataIndexUsingChannelString(rel.channel);
				if (index != -1)
				{
					rel.engUnits.value = listRelayData[index].engUnits.value;
				}
			}
			foreach (var di in configData_CopyDest.listDIdata)
			{
				index = GetDIdataIndexUsingDInum(di.channel);
				if (index != -1)
				{
					di.engUnits.value = listDIdata[index].engUnits.value;
				}
			}
			foreach (var tot in configData_CopyDest.listTotData)
			{
				index = GetTotDataIndexUsingTotNum(tot.channel);
				if (index != -1)
				{
					tot.engUnits.value = listTotData[index].engUnits.value;
				}
			}

			allEngUnitsHaveBeenRead = configData_CopyDest.allEngUnitsHaveBeenRead = true;
			return true;
		}

		/// <summary>
		/// Reads the shared relay-state register once. Module relays then each read their own two
		/// registers as a signed 32-bit value that counts as on only when it equals 1; other relays
		/// take bit (channel number - 1) of the shared register. Stops at the first failed read,
		/// with earlier relays already updated.
		/// </summary>
		public bool ReadAllCurVal_Relays()
		{
			ushort[] regBlock = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref regBlock, 8513, 1))
			{
				return false;
			}

			foreach (var rel in listRelayData)
			{
				if (rel.isModule)
				{
					// Two registers per channel counted from 642, so channel 3 reads 648 and 649.
					var reg = 642 + rel.channelAsInt * 2;
					ushort[] curState = null;
					if (!TcpRtuWrap.ReadRegisterBlock(ref curState, reg, 2))
					{
						return false;
					}

					var val = MyConvert.TwoU16s_to_S32(curState);
					rel.currentState = (val == 1);
				}
				else
				{
					// Bits are zero-based, so channel number 1 is bit 0 and channel number 4 is
					// bit 3.
					rel.currentState = Helper.IsBitSet(rel.channelAsInt - 1, regBlock[0]);
				}
			}

			return true;
		}

		/// <summary>
		/// Returns the fixed text shown for the AO fail level; for 4-20 mA the level depends on
		/// device type, tested as MERLIN, SENTRY, headmount, XU4, then other transmitters. Any mode
		/// or type not covered gives an empty string.
		/// </summary>
		public string GetFailStateDisplayString(AOMode aoMode, bool isFailHigh)   //Used for AO ports
		{
			switch (aoMode)
			{
				case AOMode.mA_0to20: return isFailHigh ? "High (21.1mA)" : "Low (0mA)";
				case AOMode.mA_4to20:
					{
						if (deviceType == DType.MERLIN)
						{
							return isFailHigh ? "High (20.5mA)" : "Low (3.5mA)";
						}
						else if (deviceType == DType.SENTRY)
						{
							return isFailHigh ? "High (21.1mA)" : "Low (3.5mA)";
						}
						else if (isHeadmount)
						{
							return isFailHigh ? "High (21mA)" : "Low (3.8mA)";
						}
						else if (deviceType == DType.XU4)
						{
							return isFailHigh ? "High (22mA)" : "Low (3.75mA)";
						}
						else if (isTransmitter)
						{
							return isFailHigh ? "High (21mA)" : "Low (3.7mA)";
						}
						// A 4-20 mA output on a type matched by none of the tests leaves the
						// switch here and ends with the empty string.
						break;
					}
				case AOMode.V_0to10: return isFailHigh ? "High (10.2V)" : "Low (0V)";
				case AOMode.V_neg10to10: return isFailHigh ? "High (10.2V)" : "Low (-10.2V)";
			}

			return "";
		}

		/// <summary>
		/// Writes only port settings or station IDs that differ from configData_Reference, port by
		/// port in listPorts order, and stops at the first failed write. The reference must hold a
		/// port for every port number used here.
		/// </summary>
		public bool WritePortSetup(Device configData_Reference)
		{
			//Probably should go in default port order
			foreach (var port in listPorts)
			{
				var other = configData_Reference.GetPortUsingNum(port.portNum);

				if (port.GetSettingsByte() != other.GetSettingsByte())
				{
					if (!port.WritePortSettings())
					{
						return false;
					}
				}

				if (port.stationID != other.stationID)
				{
					if (!port.WriteStationIDForPort())
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Sets a bridge in one direction between ports 2 and 3
		/// </summary>
		public bool SetBridge(bool isRTU)
		{
			// The sending port is 2 for RTU and 1 otherwise; it goes to BRIDGE3 at 115200 baud
			// before port 3 is switched.
			var sendPort = isRTU ? this.GetPortUsingNum(2) : this.GetPortUsingNum(1);
			if (!sendPort.WritePortMode(Port.Mode.BRIDGE3))
			{
				return false;
			}

			if (!sendPort.WritePortBaud(Port.Baud._115200))
			{
				return false;
			}

			//RTU bridge here also requires setting of the baud rate, so that the request and the reply don't chime
			var reqPort = this.GetPortUsingNum(3);

			//If modbus TCP, we need to set the BRIDGE mode. If it's RTU we need to set the BRIDGE mode for baud timeouts
			int modeVal = (int)Port.Mode.BRIDGE3;
			// Relies on the Port.Mode value right after BRIDGE3 being the variant port 3 needs for
			// RTU bridging.
			if (isRTU)
			{
				modeVal++;
			}

			if (!reqPort.WritePortMode((Port.Mode)modeVal))
			{
				return false;
			}

			return true;
		}

		//Directly access the SerialPort objects and send remove bridge command, then write to port mode the desired port mode.
		public bool UndoBridge(bool isRTU)
		{
			// Waits 50 ms before and after sending the stop bytes, then puts the sending port (2
			// for RTU, 1 otherwise) back into Modbus RTU master mode.
			Thread.Sleep(50);
			RTUfunctions.WriteRawASCII(new byte[] {0x10, 0x04});  //stop bridging

			Thread.Sleep(50);
			//Call port 2 (USB) by default
			var port = isRTU ? this.GetPortUsingNum(2) : this.GetPortUsingNum(1);
			return port.WritePortMode(Port.Mode.MB_RTU_MASTER);
		}

		/// <summary>
		/// Allows you to iterate from a setpoint to the other one which has it's properties initialised from the device (not the alt values)
		/// </summary>
		public SPDataClass GetOtherDualModeChannel(SPDataClass spData)
		{
			// For a dual-mode setpoint returns the entry that follows it in listSPdata; non-dual
			// setpoints, unknown channels and the last entry give null.
			if (!spData.isDualMode)
			{
				return null;
			}

			for (int i = 0; i < listSPdata.Count; i++)
			{
				if ((listSPdata[i].channel == spData.channel) && (i + 1 < listSPdata.Count))
				{
					return listSPdata[i + 1];
				}
			}

			return null;
		}

		/// <summary>
		/// Rebuilds each channel's property list, then clears and refills the three plugin holders'
		/// lists so repeated calls do not pile up entries.
		/// </summary>
		public void PopulateAllDeviceProperties()
		{
			foreach (var im in listIMdata)
			{
				im.PopulateAllProperties_BaseChannel();
			}
			foreach (var di in listDIdata)
			{
				di.PopulateAllProperties_BaseChannel();
			}
			foreach (var tot in listTotData)
			{
				tot.PopulateAllProperties_BaseChannel();
			}
			foreach (var sp in listSPdata)
			{
				sp.PopulateAllProperties_BaseChannel();
			}
			foreach (var ao in listAOData)
			{
				ao.PopulateAllProperties_AO_Relay();
			}
			foreach (var rel in listRelayData)
			{
				rel.PopulateAllProperties_AO_Relay();
			}

			if (modemData != null)
			{
				modemData.allProperties.Clear();
				modemData.PopulateAllProperties_PluginBase();
			}
			if (wifiData != null)
			{
				wifiData.allProperties.Clear();
				wifiData.PopulateAllProperties_WiFiXPortPro();
			}
			if (xppData != null)
			{
				xppData.allProperties.Clear();
				xppData.PopulateAllProperties_WiFiXPortPro();
			}
		}

		#region Device Type Checks

		/// <summary>
		/// Transmitters are JAVELIN, XU2, XU4 and both headmount types; GetFailStateDisplayString
		/// tests headmount and XU4 before this broader check.
		/// </summary>
		public bool isTransmitter
		{
			get { return ((deviceType == DType.JAVELIN) || (deviceType == DType.XU2) || (deviceType == DType.XU4) || isHeadmount); }
		}

		public bool isHeadmount
		{
			get { return ((deviceType == DType.HEADMOUNT) || (deviceType == DType.HEADMOUNT_ISO)); }
		}
	
		public bool isMerlinSentry
		{
			get { return ((deviceType == DType.MERLIN) || (deviceType == DType.SENTRY)); }
		}

		public bool isNimbusIoTBridge
		{
			get { return ((deviceType == DType.IOT_BRIDGE) || (deviceType == DType.NIMBUS)); }
		}

		/// <summary>
		/// P2P and WG together make isZigbee; only P2P_INPUT and WG_REMOTE_ANALOG count as ZigBee
		/// inputs.
		/// </summary>
		public bool isP2P
		{
			get { return ((deviceType == DType.P2P_INPUT) || (deviceType == DType.P2P_OUTPUT) || (deviceType == DType.P2P_REPEATER)); }
		}

		public bool isWG
		{
			get { return ((deviceType == DType.WG_REMOTE) || (deviceType == DType.WG_BASE) || (deviceType == DType.WG_REMOTE_ANALOG)); }
		}

		public bool isZigbee
		{
			get { return (isP2P || isWG); }
		}

		public bool isZigbeeInput
		{
			get { return ((deviceType == DType.P2P_INPUT) || (deviceType == DType.WG_REMOTE_ANALOG)); }
		}

		public bool isWorkBenchDevice
		{
			get { return (isZen || isWG); }
		}

		public bool isZen
		{
			get { return ProductInfo.IsZen(deviceType); }
		}

		public bool isZenMaxi
		{
			get { return ProductInfo.IsZenMaxi(deviceType); }
		}

		public bool isZenMini
		{
			get { return ProductInfo.IsZenMini(deviceType); }
		}

		public bool isZenOrZigBeeInput
		{
			get { return (isZen || isZigbeeInput); }
		}

		public bool isZenOrZigBeeInputOrTransmitter
		{
			get { return (isZenOrZigBeeInput || isTransmitter); }
		}

		public bool isZenFamilyRTU
		{
			get { return ProductInfo.IsZenFamilyRTU(deviceType); }
		}

		/// <summary>
		/// True only when port 1 exists and is typed XPORT_PRO; GetZenTabs uses it to add the
		/// XPortPro tab.
		/// </summary>
		public bool hasXPortPro
		{
			get
			{
				Port portUSB = GetPortUsingNum(1);
				return ((portUSB != null) && (portUSB.type == PType.XPORT_PRO));
			}
		}

		public bool isSentryOrMerlinV2Plus
		{
			get
			{
				return (deviceType == DType.SENTRY || isMerlinV2Plus);
			}
		}

		/// <summary>
		/// Non-MERLIN types return false before any parsing. Otherwise merlinDisplayFirmware is
		/// parsed as a decimal, so "3.4" gives true and "01.26" gives false; a string that does not
		/// parse throws, as there is no catch here.
		/// </summary>
		public bool isMerlinV2Plus
		{
			get
			{
				if ((deviceType != DType.MERLIN))
				{
					return false;
				}

				decimal dis = Convert.ToDecimal(merlinDisplayFirmware);
				return (dis >= 2);
			}
		}

		public bool isZenVersionAtLeast806
		{
			get
			{
				// Expects "major.minor.release"; fewer than three parts returns false. Example:
				// "0.8.6" is true, "0.8.5" false, "2.0.0" true because major is above 0, and
				// "0.9.0" true through minor above 8. A non-numeric part returns false through the
				// catch.
				var entries = firmware.Split('.');
				if (entries.Length < 3)
				{
					//This is the case for all Merlin and Sentry products
					return false;
				}

				try
				{
					var major = Convert.ToInt32(entries[0]);
					var minor = Convert.ToInt32(entries[1]);
					var release = Convert.ToInt32(entries[2]);

					return ((major > 0) || (minor > 8) || ((minor == 8) && (release >= 6)));
				}
				catch
				{
					return false;
				}
			}
		}

		#endregion

		/// <summary>
		/// Plain headmount units count as the new case from serial year 17, week 5 onward; the
		/// isolated variant from year 17, week 35.
		/// </summary>
		public bool isHeadMountNewCase
		{
			get
			{
				if (deviceType == DType.HEADMOUNT)
				{
					return IsTransmitterSerialGreaterOrEqualTo(17, 5, 0);
				}
				else if (deviceType == DType.HEADMOUNT_ISO)
				{
					return IsTransmitterSerialGreaterOrEqualTo(17, 35, 0);
				}
				return false;
			}
		}

		/// <summary>
		/// Splits the serial from the right: the last four digits are the batch, the two before
		/// them the year, everything left the week. Example: "5170012" gives batch 12, year 17,
		/// week 5, so the test (17, 5, 0) is true. Serials of six or fewer characters, or with
		/// non-digit parts, return false through the catch.
		/// </summary>
		private bool IsTransmitterSerialGreaterOrEqualTo(int testYear, int testWeek, int testWeekBatch)
		{
			try
			{
				var batch = Convert.ToInt32(this.serial.Substring(serial.Length - 4, 4));
				var year = Convert.ToInt32(this.serial.Substring(serial.Length - 6, 2));
				var weekStr = this.serial.Substring(0, serial.Length - 6);

				var week = Convert.ToInt32(weekStr);
				return ((year > testYear) || ((year == testYear) && (week > testWeek)) || ((year == testYear) && (week == testWeek) && (batch >= testWeekBatch)));
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// On read, this function determines if the device has changed since last read (ie disconnected etc.)
		/// </summary>
		/// <returns>returns true if there has been no change</returns>
		public bool InitialRead(ref String err)
		{
			// Chooses the read path by family: Zen through InitialRead_Zen; Merlin/Sentry read
			// everything and then reject old firmware; ZigBee reads general data, then setpoints
			// and inputs by type; transmitters read input, AO, firmware and serial. Types matching
			// none return true without reading, and failures return false, usually with err
			// filled.
			if (isZen)
			{
				if (!InitialRead_Zen(ref err))
				{
					return false;
				}
			}
			else if (isMerlinSentry)
			{
				if (!ReadAllConfigData_MerlinAndSentry(ref err))
				{
					if (err == "")
					{
						err = "Error reading " + modelName + " configuration";
					}

					return false;
				}

				// Both firmware strings must parse as decimals, with input firmware above 0.09 and
				// display firmware at least 1.21. Example: display "01.20" is 1.20 and rejected
				// while "01.21" passes; a parse failure gets the same message.
				try
				{
					decimal fw = Convert.ToDecimal(this.firmware);
					decimal displayFw = Convert.ToDecimal(this.merlinDisplayFirmware);

					if ((fw <= 0.09M) || (displayFw < 1.21M))
					{
						err = "The device's firmware version is not compatible with this software";
						return false;
					}
				}
				catch
				{
					err = "The device's firmware version is not compatible with this software";
					return false;
				}
			}
			else if (isZigbee)
			{
				// The five-second timeout stays set on the shared TcpRtuWrap after this method
				// returns.
				TcpRtuWrap.timeout = 5000;

				if (!ReadGenericConfigData_Zigbee(ref err))
				{
					if (err == "")
					{
						err = "Error reading configuration";
					}

					return false;
				}

				// Setpoints are read only for P2P_INPUT, WG_BASE and WG_REMOTE_ANALOG;
				// ReadSetpoints_Zigbee leaves TcpRtuWrap.stationID at the last station it used.
				if ((deviceType == DType.P2P_INPUT) ||
					(deviceType == DType.WG_BASE) ||
					(deviceType == DType.WG_REMOTE_ANALOG))
				{
					if (!ReadSetpoints_Zigbee(ref err))
					{
						if (err == "")
						{
							err = "Error reading configuration";
						}

						return false;
					}
				}

				// Input types get one isolated channel at station 1; P2P_INPUT gets a second, with
				// channel 1 moved to station 9 and channel 2 at station 1. Each channel is then
				// read, stopping at the first failure.
				if ((deviceType == DType.P2P_INPUT) || (deviceType == DType.WG_REMOTE_ANALOG))
				{
					listIMdata.Clear();
					//Need input modules to determine max/min values!!
					listIMdata.Add(new IMDataClass(1, IMtype.IN_ISO, this));
					listIMdata[0].stationID = 1;

					//Override if it's the Z4-min-P2P
					if (deviceType == DType.P2P_INPUT)
					{
						listIMdata.Add(new IMDataClass(2, IMtype.IN_ISO, this));
						listIMdata[0].stationID = 9;
						listIMdata[1].stationID = 1;
					}

					foreach (IMDataClass im in listIMdata)
					{
						if (!im.ReadInputs_ZigbeeAndTransmitters(ref err))
						{
							if (err == "")
							{
								err = "Error reading configuration";
							}
							return false;
						}
					}
				}

				// The P2P output reads a failure-delay field and stores it on Statix.device rather
				// than through this.
				if (deviceType == DType.P2P_OUTPUT)
				{
					//Read Potential Zigbee Failure Options
					ushort[] buffer = null;
					if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 15, 1)) //Modbus Zigbee Failure Options
					{
						err = "Error reading configuration";
						return false;
					}
					
					// The mask 112 keeps bits 4 to 6 and the shift turns them into 0..7; e.g. a
					// register value of 0x0030 gives 3 and the _30m option. Values 5 to 7 match no
					// case and leave p2pO_delay unchanged.
					var testVal = buffer[0] & 112;

					switch (testVal >> 4)
					{
						case 0: Statix.device.p2pO_delay = P2PO_Delay._45s;
							break;

						case 1: Statix.device.p2pO_delay = P2PO_Delay._2m;
							break;

						case 2: Statix.device.p2pO_delay = P2PO_Delay._10m;
							break;

						case 3: Statix.device.p2pO_delay = P2PO_Delay._30m;
							break;

						case 4: Statix.device.p2pO_delay = P2PO_Delay._4h;
							break;
					}
				}
			}
			else if (Statix.device.isTransmitter)
			{
				// Rebuilds the single input channel before reading, because
				// ReadAnalogOutputConfigData_Transmitters writes into listIMdata[0].
				listIMdata.Clear();
				listIMdata.Add(new IMDataClass(1, this));

				if (!listIMdata[0].ReadInputs_ZigbeeAndTransmitters(ref err))
				{
					return false;
				}

				if (!ReadAnalogOutputConfigData_Transmitters(ref err))
				{
					return false;
				}

				int address = 15;
				ushort[] softwareVersion = null;
				if (!TcpRtuWrap.ReadRegisterBlock(ref softwareVersion, address, 1))
				{
					return false;
				}
				// The high byte becomes the major number by reading its two hex digits as decimal;
				// the low byte is kept as two hex digits. On a little-endian host 0x0215 gives
				// bytes 0x15 and 0x02, so firmware "2.15".
				byte[] softwareVersionBytes = BitConverter.GetBytes(softwareVersion[0]);
				int major = Convert.ToInt32(softwareVersionBytes[1].ToString("X2"));
				this.firmware = major + "." + softwareVersionBytes[0].ToString("X2");

				var serial = "";
				if (!GetTransmitterSerial(ref serial))
				{
					return false;
				}
				this.serial = serial;
			}

			return true;
		}

		public bool GetTransmitterSerial(ref string serial)
		{
			// Cleared first, so a failed read leaves serial empty rather than holding the caller's
			// old value.
			serial = "";

			int address = 192;
			ushort[] SNBuffer = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref SNBuffer, address, 2)) //Serial Number Low
			{
				return false;
			}

			// The second register is printed as is and the first padded to four digits: registers
			// [12, 517] give "5170012", the layout IsTransmitterSerialGreaterOrEqualTo parses.
			serial = SNBuffer[1].ToString() + SNBuffer[0].ToString("0000");

			return true;
		}

		#region Zen

		/// <summary>
		/// Reads each section whose hasBeenRead is false, in the order inputs, DIs, totalisers,
		/// AOs, setpoints, relays, then the plugin selected by baseMacro. The first failure returns
		/// false with earlier sections already updated; only a full pass calls SetAllReadFlags. err
		/// is never written.
		/// </summary>
		public bool FullRead_Zen(ref string err)
		{
			for (int i = 0; i < listIMdata.Count; i++)
			{
				IMDataClass im = listIMdata[i];
				if (!im.hasBeenRead)
				{
					if (!im.ReadInputModule())
					{
						return false;
					}
				}
			}

			for (int i = 0; i < listDIdata.Count; i++)
			{
				DIDataClass di = listDIdata[i];
				if (!di.hasBeenRead)
				{
					if (!di.ReadDI_Zen16())
					{
						return false;
					}
				}
			}

			for (int i = 0; i < listTotData.Count; i++)
			{
				TotDataClass tot = listTotData[i];
				if (!tot.hasBeenRead)
				{
					if (!tot.ReadTotConfig_Zen16())
					{
						return false;
					}
				}
			}

			foreach (var ao in listAOData)
			{
				if (!ao.hasBeenRead)
				{
					if (!ao.ReadAllProperties())
					{
						return false;
					}
				}
			}

			for (int i = 0; i < listSPdata.Count; i++)
			{
				SPDataClass sp = listSPdata[i];
				if (!sp.hasBeenRead)
				{
					if (!sp.ReadSetpoint_Zen16())
					{
						return false;
					}
				}
			}

			foreach (var rel in listRelayData)
			{
				if (!rel.hasBeenRead)
				{
					if (!rel.ReadAllProperties())
					{
						return false;
					}
				}
			}

			if (baseMacro == BaseMacro.WIFI)
			{
				if (!wifiData.hasBeenRead)
				{
					if (!wifiData.ReadAllProperties())
					{
						return false;
					}
				}
			}
			else if (baseMacro == BaseMacro.MODEM)
			{
				if (!modemData.hasBeenRead)
				{
					if (!modemData.ReadAllProperties())
					{
						return false;
					}
				}
			}
			else if (baseMacro == BaseMacro.XPORT_PRO)
			{
				if (!xppData.hasBeenRead)
				{
					if (!xppData.ReadAllProperties())
					{
						return false;
					}
				}
			}

			SetAllReadFlags();
			return true;
		}

		/// <summary>
		/// Order is fixed: ReadGenConfigData_Zen16 sets the firmware and stops on older versions,
		/// PopulateDataLists needs deviceType and creates the ports, and ReadSerialPortConfig_Zen16
		/// indexes those three ports. Module discovery then appends to the lists PopulateDataLists
		/// seeded.
		/// </summary>
		private bool InitialRead_Zen(ref string err)
		{
			ushort[] buffer = null;

			Logging.LogToFile("Inside InitialRead_Zen()");
			Logging.LogToFile("Before ReadGenConfigData_Zen16()");
			if (!ReadGenConfigData_Zen16(ref err))
			{
				return false;
			}

			PopulateDataLists();

			//Port Setup
			Logging.LogToFile("Before ReadSerialPortConfig_Zen16()");
			if (!ReadSerialPortConfig_Zen16()) //Port setting, PortType
			{
				return false;
			}

			Logging.LogToFile("Before RIO Type read");
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.rioConnected, 1)) //RIO connected state
			{
				return false;
			}

			// Bit 4 takes priority and gives ADV_SETPOINTS even when bit 0 is also set; bit 0
			// alone gives STD_SETPOINTS, neither gives NONE.
			rioType = Helper.IsBitSet(4, buffer[0])
				? RIOtype.ADV_SETPOINTS
				: Helper.IsBitSet(0, buffer[0]) ? RIOtype.STD_SETPOINTS : RIOtype.NONE;
			
			ushort[] inputPresence = null;
			ushort[] modsType = null;
			Logging.LogToFile("Reading present modules");
			// Sixteen presence words and sixteen module-type words, one per slot, read as two
			// blocks; either failure gives the same error text.
			if (!TcpRtuWrap.ReadRegisterBlock(ref inputPresence, 4591, 16) ||
				!TcpRtuWrap.ReadRegisterBlock(ref modsType, 8514, 16))
			{
				err = "Error reading present channels";
				return false;
			}

			for (var i = 0; i < 16; i++)
			{
				// A set bit 2 marks the slot empty. For a present slot the type word picks the
				// channel kind: 5 and 6 isolated and non-isolated inputs, 17 to 19 the three
				// NIMBUS input kinds, 0x40 an analog output, 0x80 a relay. Any other type leaves
				// IMisPresent true but adds no channel.
				IMisPresent[i] = !Helper.IsBitSet(2, inputPresence[i]); 
				if (IMisPresent[i]) 
				{
					var chanNum = i + 1;

					var type = (ushort)modsType[i];
					
					switch (type)
					{
					case 5:
						listIMdata.Add(new IMDataClass(chanNum, IMtype.IN_ISO, this));
						break;
					case 6:
						listIMdata.Add(new IMDataClass(chanNum, IMtype.IN_NONISO, this));
						break;
					case 17:
						listIMdata.Add(new IMDataClass(chanNum, IMtype.NIMBUS_CURRENT, this));
						break;
					case 18:
						listIMdata.Add(new IMDataClass(chanNum, IMtype.NIMBUS_VOLTAGE, this));
						break;
					case 19: 
						listIMdata.Add(new IMDataClass(chanNum, IMtype.NIMBUS_NTC, this));
						break;
					case 64: // 0x40
						listAOData.Add(new AODataClass(chanNum.ToString(), this));
						break;
					case 128: // 0x80
						listRelayData.Add(new Relay(chanNum.ToString(), this));
						break;
					}
				}				
			}

			// Overwrites arrusSetpointLogicalORs with the eight-register block read here.
			if (isZenVersionAtLeast806)
			{
				Logging.LogToFile("Reading Setpoint mask");
				if (!TcpRtuWrap.ReadRegisterBlock(ref arrusSetpointLogicalORs, RegMap_Zen16.relayModule_LogicalORs, 8))
				{
					return false;
				}
			}

			// Only IOT_BRIDGE and mini Zens read the DI polarity bit.
			if (deviceType == DType.IOT_BRIDGE || isZenMini)        // 8_IO or 4-16 w/ nimbus
			{
				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.digitalInputsGlobalState, 1)) //Digital input global state
				{
					return false;
				}
				digitalInputsActiveHigh = Helper.IsBitSet(RegMap_Zen16.digitalInputsGlobalStateBit, buffer[0]);
			}

			// Thirty-two logging source registers, each decoded into a type and channel; entries
			// that decode to NULL or channel -1 are skipped. Entries are appended, so listLogging
			// should start empty.
			ushort[] loggingSetup = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref loggingSetup, 4274, 32))
			{
				return false;
			}

			for (int i = 0; i < 32; i++)
			{
				DataLogType type = DataLogType.NULL;
				int channelNumber = -1;
				DataLogReader.DataLogHelper.GetDataLogTypeAndChannelNumberFromSourceReg(loggingSetup[i], ref type, ref channelNumber);
				if ((type != DataLogType.NULL) && (channelNumber != -1))
				{
					listLogging.Add(new DataLogTypeInfo(type, channelNumber));
				}
			}

			if (!Config_ReadWrites.IsDaylightSavingsEnabled(ref daylightSavingsEnabled))
			{
				return false;
			}

			ushort[] aoSetup = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref aoSetup, RegMap_Zen16.aoSetup, 1))
			{
				return false;
			}
			// Only the first byte BitConverter gives for the register (its low byte on a
			// little-endian host) is turned into the octal string.
			AOsetup = Helper.EncodeOctalString(BitConverter.GetBytes(aoSetup[0])[0]);

			Logging.LogToFile("InitialRead_Zen() complete");

			return true;
		}

		//Will change the serialPortInUse
		public bool ReadGenConfigData_Zen16(ref String err)
		{
			ushort[] buffer = null;
			string strBuffer = "";

			//At this point we want to check if a device is locked and consequently how it should be treated
			Logging.LogToFile("Reading lockReg");
			if (!TcpRtuWrap.ReadTextRegisters(RegMap_Zen16.lockReg, 15,
												ref strBuffer)) // Check if Device is Locked
			{
				return false;
			}

			// The lock text is split on '-': fewer than two parts means unlocked; otherwise a
			// leading 0 means unlocked and any other number locks with the second part as
			// lockString. Example: "0-xyz" is unlocked, "2-xyz" locked with "xyz", and "a-xyz"
			// unlocked through the catch.
			var lockArgs = strBuffer.Split('-');
			if (lockArgs.Length < 2)
			{
				isLocked = false;
			}
			else
			{
				try
				{
					int lockNumber = Convert.ToInt32(lockArgs[0]);

					if (lockNumber == 0)
					{
						isLocked = false;
					}
					else
					{
						isLocked = true;
						lockString = lockArgs[1];
					}
				}
				catch (Exception ex)
				{
					isLocked = false;
				}
			}

			if (!ReadConnectedPort(ref serialPortNumInUse))
			{
				return false;
			}

			string string_Buffer = "";

			if (!ReadSerialNumber(ref string_Buffer))
			{
				return false;
			}
			serial = string_Buffer;
			Logging.LogToFile("serial: " + string_Buffer);

			if (!ReadDeviceName(ref devName))
			{
				return false;
			}
			Logging.LogToFile("devName: " + devName);

			if (!ReadFirmware(ref firmware))
			{
				return false;
			}
			Logging.LogToFile("firmware: " + firmware);

			// Must follow ReadFirmware, because the check parses the firmware field just filled;
			// older firmware stops the read with a user message.
			if (!isZenVersionAtLeast806)
			{
				err = "This software is only compatible with firmware versions 2.0.0 or greater. Please download " + Statix.softwareName + " 1.2.15";
				return false;
			}

			if (!TcpRtuWrap.ReadTextRegisters(RegMap_Zen16.baseMacro, 15, ref baseMacroRawString))
			{
				return false;
			}

			if (!TcpRtuWrap.ReadTextRegisters(RegMap_Zen16.customMacro, 15, ref customMacroRawString))
			{
				return false;
			}
			
			//Version with UPS check
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.powerControlFlags, 1))
			{
				return false;
			}
			batteryPSUDetected = Helper.IsBitSet(RegMap_Zen16.bInd_PSUDetected, buffer[0]);

			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.shutdownIntv, 1))
			{
				return false;
			}
			shutdownInt = MyConvert.U16_to_S16(buffer[0]);

			if (!Config_ReadWrites.GetLoggingCapacity(ref maxSamples))
			{
				return false;
			}

			Logging.LogToFile("max samples: " + maxSamples);

			// Runs after the serial is known, because CheckDeviceErrors keys its database history
			// by serial.
			if (!CheckDeviceErrors())
			{
				return false;
			}

			// maxSamples 0 means no logging at all. Otherwise ReadLoggingSetup returning false
			// fails the whole read. A failed interval read clears hasDataLogging yet the clock is
			// still read, and an exception there, such as an invalid date from ReadTimeAndSetDiff,
			// leaves hasRTC false.
			if (maxSamples == 0)
			{
				hasDataLogging = false;
			}
			else
			{
				//loggingEnabled
				try
				{
					if (!this.ReadLoggingSetup(ref loggingEnabled))
					{
						return false;
					}
					hasDataLogging = true;
				}
				catch
				{
					hasDataLogging = false;
				}

				if (hasDataLogging)
				{
					//interval
					try
					{
						if (!this.ReadLoggingInterval(ref logInterval))
						{
							hasDataLogging = false;
						}
						Logging.LogToFile("logInterval: " + logInterval);
						hasRTC = this.ReadTimeAndSetDiff();
					}
					catch (Exception ex)
					{
						hasRTC = false;
					}
				}
			}

			return true;
		}

		public bool CheckDeviceErrors()
		{
			// Reads error status and threshold; a zero status ends there. Otherwise the database
			// history for this serial is loaded, a new entry is logged only when the last logged
			// event was a reset or the last logged code differs from the current one, and
			// repeatedError is recomputed. With an empty history the second test is false, so
			// logging then rests on LastErrorsLogIsReset alone.
			ushort[] buffer = null;
			//Check for device errors
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.errorStatus, 1))
			{
				return false;
			}
			this.errorStatus = buffer[0];

			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.errorThreshold, 1))
			{
				return false;
			}
			this.errorThreshold = buffer[0];

			//Before here errorStatus will either be 0 or since the last time the program was open
			//i.e. until resolved the same as previous errorStatus
			if (errorStatus != 0)
			{
				deviceErrors.Clear();

				List<Database.DeviceErrorCode> resets = new List<Database.DeviceErrorCode>();

				DBMethods.CheckDeviceErrorsTableExists();

				DBMethods.GetDeviceErrorsAndResets(serial, ref deviceErrors, ref resets);

				bool lastErrorLogIsReset = DBMethods.LastErrorsLogIsReset(serial, deviceErrors, resets);
				bool numOfErrorsLoggedIsAtLeastOne = (deviceErrors.Count > 0);

				//We don't want to continually add values if the errorStatus hasn't changed.
				//This scenario happens rarely, where the errorStatus is reset by WorkBench just after some of the last errors are written to file
				//but before they are marked as being read, then WorkBench is opened again creating a situation where the static variable declaring
				//that these errors are to be viewed and clears when first opened doesn't know that WorkBench has previously run
				bool lastErrorCodeDoesntMatchNewOne = (numOfErrorsLoggedIsAtLeastOne && (deviceErrors[deviceErrors.Count - 1].errorCode != errorStatus));

				if (lastErrorLogIsReset || lastErrorCodeDoesntMatchNewOne)
				{
					DateTime logTime = DateTime.Now;
					DBMethods.EnterErrorCode(serial, errorStatus, logTime, false);  //Log update to the error code

					deviceErrors.Add(new Database.DeviceErrorCode(errorStatus, logTime));
				}

				// Example: with 10 logged entries repeatedError is true whatever the codes; with
				// fewer it depends on the database helper finding three consecutive matches of
				// errorStatus.
				repeatedError = ((deviceErrors.Count >= repeatedMiscErrorThreshold) || DBMethods.CheckForConsecutiveErrorCodes(repeatedConsecutiveErrorThreshold, errorStatus, deviceErrors));
			}

			return true;
		}

		/// <summary>
		/// Fills the three ports from three register blocks (settings, station IDs, modes) by list
		/// position, so listPorts[0..2] must be ports 1 to 3. Port 1's type comes from a flag bit
		/// unless the device is NIMBUS/IOT_BRIDGE or a stamp overrides it, and IP settings are read
		/// when port 1 is an XPort on firmware 0.8.6+ or is BRIDGED. Any exception returns false.
		/// </summary>
		public bool ReadSerialPortConfig_Zen16() //Port setting, PortType
		{
			try
			{
				//Port1
				ushort[] buffer = null;
				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.portSettings, 3))
				{
					return false;
				}

				for (int i = 0; i < 3; i++)
				{
					// Only the low byte of each settings register is passed on.
					listPorts[i].AssignSettingsFromReadByte((byte)buffer[i]);
				}

				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.portStationIDs, 3))
				{
					return false;
				}
				for (int i = 0; i < 3; i++)
				{
					listPorts[i].stationID = (byte)buffer[i];
				}

				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.portModes, 3))
				{
					return false;
				}
				for (int i = 0; i < 3; i++)
				{
					try
					{
						listPorts[i].mode = (Port.Mode)buffer[i];
					}
					catch
					{
						listPorts[i].mode = Port.Mode.UNKNOWN;
					}
				}

				var port1 = GetPortUsingNum(1);
				//IoT Streams do not need to be read if, for example, the device is a Nimbus one
				if (!isNimbusIoTBridge)
				{
					if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.port1Flags, 1))
					{
						return false;
					}
					port1.type = (Helper.IsBitSet(RegMap_Zen16.bInd_Port1IsTCP, buffer[0])) ? PType.XPORT_MBTCP : PType.XPORT_ASCII;
				}

				var port2 = GetPortUsingNum(2);
				port2.type = PType.PROG; //Doesn't matter what it is really

				var port3 = GetPortUsingNum(3);
				port3.type = PType.NONE; //Doesn't matter what it is really

				//used for stamping the device
				if (_stampedPort1Type != PType.NONE)
				{
					// A stamped type wins over the value just read, so stamping decides what the
					// rest of the class sees as port 1.
					port1.type = _stampedPort1Type;
				}

				if ((isZenVersionAtLeast806 && ((ProductInfo.IsXPort(port1.type)))) || (port1.type == PType.BRIDGED))
				{
					port1.xportData = new XPortDataClass();

					if (!port1.xportData.ReadPort1IPSettings())
					{
						return false;
					}
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		// Reads decimal places of all channels
		public bool ReadAllDecimalPlaces()
		{
			// Input decimals come from one block read; DIs and totalisers are then read one by
			// one, skipping any whose hasBeenRead is already true.
			if (!ReadAllChannelDecimalPlaces())
			{
				return false;
			}

			foreach (var di in listDIdata)
			{
				if (!di.hasBeenRead)
				{
					if (Statix.isSimMode)
					{
						di.decimalPlaces = 0;
					}
					else if (!DIDataClass.ReadDI_DP(di.channelAsInt, ref di.decimalPlaces))
					{
						return false;
					}
				}
			}

			foreach (var tot in listTotData)
			{
				if (!tot.hasBeenRead)
				{
					if (Statix.isSimMode)
					{
						tot.decimalPlaces = 0;
					}
					else if (!TotDataClass.ReadTotDP(tot.channelAsInt, ref tot.decimalPlaces))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// In simulation only unread inputs get one decimal place. On hardware one 16-register
		/// block is read and every input takes buffer[channel - 1], so channel numbers must lie in
		/// 1..16. allChannelDecimalsHaveBeenRead is set either way.
		/// </summary>
		public bool ReadAllChannelDecimalPlaces()
		{
			if (Statix.isSimMode)
			{
				foreach (var im in listIMdata)
				{
					if (!im.hasBeenRead)
					{
						im.decimalPlaces = 1;
					}
				}
			}
			else
			{
				ushort[] buffer = null;
				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 8320, 16))
				{
					return false;
				}

				foreach (var im in listIMdata)
				{
					im.decimalPlaces = buffer[im.channelAsInt - 1];
				}
			}

			allChannelDecimalsHaveBeenRead = true;
			return true;
		}

		//Gets the serial number as a string, not including the product check string,
		//which is useful for discovering a device
		public static bool ReadSerialNumber(ref string serial)
		{
			// Two registers from 540 combined into an unsigned 32-bit number whose decimal text
			// becomes serial.
			ushort[] buffer = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 540, 2)) // 2 registers
			{
				return false;
			}

			serial = MyConvert.TwoU16s_to_U32(buffer).ToString();

			return true;
		}

		public bool ReadFirmware(ref string firmware)
		{
			ushort[] buffer = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.firmware, 1))
			{
				return false;
			}

			//No need for returns for the version strings, just reverts to the default of "0"
			int appVersion = 0;
			int featureVersion = 0;
			int releaseVersion = 0;

			// The firmware register holds the version as decimal digits, peeled from the right as
			// 2 release, 1 feature, then up to 2 app digits. Example 2006 becomes "2.0.6"; 806
			// becomes "0.8.6".
			string full = buffer[0].ToString();
			// A value with fewer digits leaves the higher parts at 0: register value 6 gives
			// release 6, then an empty string for feature and app, so "0.0.6".
			ExtractRightMostFirmwareComponent(2, ref releaseVersion, ref full);
			ExtractRightMostFirmwareComponent(1, ref featureVersion, ref full);
			ExtractRightMostFirmwareComponent(2, ref appVersion, ref full);

			firmware = appVersion + "." + featureVersion + "." + releaseVersion;
			return true;
		}

		/// <summary>
		/// Takes up to maxComponentDigits characters from the right of source into component and
		/// removes them from source. An empty source gives 0 and true; non-digit text makes the
		/// conversion throw, which returns false with source unchanged.
		/// </summary>
		private bool ExtractRightMostFirmwareComponent(int maxComponentDigits, ref int component, ref string source)
		{
			if (source.Length < 1)
			{
				component = 0;
				return true;
			}

			try
			{
				int readLength = (source.Length > maxComponentDigits) ? maxComponentDigits : source.Length;
				var componentStr = source.Substring(source.Length - readLength, readLength);
				component = Convert.ToInt32(componentStr);

				//How much was read
				source = (readLength < source.Length) ? source.Substring(0, source.Length - readLength) : "";
			}
			catch
			{
				return false;
			}

			return true;
		}

		#endregion

		/// <summary>
		/// Reads 15 text registers at the name address, then strips NUL characters and surrounding
		/// whitespace.
		/// </summary>
		public static bool ReadDeviceName(ref string deviceName)
		{
			if (!TcpRtuWrap.ReadTextRegisters(16822, 15, ref deviceName))
			{
				return false;
			}

			deviceName = System.Text.RegularExpressions.Regex.Replace(deviceName, @"[\u0000]", "");
			deviceName = deviceName.Trim();
			return true;
		}

		#region Write

		public bool WriteDeviceName()
		{
			// Appends a NUL terminator before writing to the same address ReadDeviceName reads.
			string toWrite = devName + '\0';
			return TcpRtuWrap.WriteTextRegisters(toWrite, 16822);
		}

		/// <summary>
		/// Needs port 1 to exist, because its type goes into the stampable product code written as
		/// text.
		/// </summary>
		public bool StampProductCode()
		{
			int address = 16802;
			string str = Statix.productInfo.GetFullStampableProductCode_Zens(this.deviceType, this.powerSupply, this.GetPortUsingNum(1).type);

			return TcpRtuWrap.WriteTextRegisters(str, address);
		}

		#endregion

		public static bool ReadConnectedPort(ref int connectedPortNum)
		{
			ushort[] buffer = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.serialPortNumInUse, 1))
			{
				return false;
			}

			connectedPortNum = buffer[0];
			return true;
		}

		/// <summary>
		/// Reads seven clock registers (seconds, minutes, hours, a slot that is not read, day,
		/// month, year) and builds a DateTime with 2000 added to the year. Register values that
		/// form no valid date make the DateTime constructor throw outside the try, so the caller
		/// must catch it.
		/// </summary>
		public bool ReadTimeAndSetDiff()
		{
			int index = RegMap_Zen16.clock; //Secs, Mins, Hours, NULL, Date, Month, Year
			ushort[] regVal = new ushort[1];

			try
			{
				if (!TcpRtuWrap.ReadRegisterBlock(ref regVal, index, 7))
				{
					return false;
				}
			}
			catch
			{
				return false;
			}

			int year = regVal[6];

			//The device stores the year without the century
			year += 2000;

			var devTime = new DateTime(year, regVal[5], regVal[4], regVal[2], regVal[1], regVal[0]);
			// Example: a device showing 12:00:30 when the PC shows 12:00:00 gives +30 seconds.
			timeDiff = devTime - DateTime.Now;
			return true;
		}

		public bool ReadLoggingSetup(ref bool loggingEnabled)
		{
			try
			{
				ushort[] buffer = null;
				// A failed read leaves buffer null, so indexing it throws and the catch returns
				// false.
				TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.loggingSetup, 1);
				// Example: if the byte encodes as "010", index 1 holds '1' and logging is on;
				// "000" or "100" mean off.
				string octalStr = Helper.EncodeOctalString((byte)buffer[0]);

				//character 1 is the relevant number, out of three
				loggingEnabled = (octalStr.Substring(1, 1) != "0");
			}
			catch (Exception ex)
			{
				return false;
			}
			return true;
		}

		public bool ReadLoggingInterval(ref uint loggingInterval)
		{
			try
			{
				ushort[] buffer = null;
				if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.loggingInterval, 2))
				{
					return false;
				}

				// Two registers combined into one unsigned 32-bit interval, stored as read.
				loggingInterval = MyConvert.TwoU16s_to_U32(buffer);
			}
			catch (Exception ex)
			{
				Logging.LogToFile("Error in ReadLoggingInterval: " + ex);
				return false;
			}

			return true;
		}

		#region Merlin


		/// <summary>
		/// Reads product ID, both firmware words, serial and brightness, decodes the hardware
		/// options, then rebuilds the single input, tare flags, analog output and setpoints in that
		/// order. Any failed read or exception returns false and leaves err for InitialRead to
		/// fill.
		/// </summary>
		public bool ReadAllConfigData_MerlinAndSentry(ref String err)
		{
			try
			{
				ushort[] productID = null;
				ushort[] displayFW = null;
				ushort[] inputFW = null;
				ushort[] SNBuffer = null;
				ushort[] RegVal = null;

				if (!TcpRtuWrap.ReadRegisterBlock(ref productID, RegMap_MerlinSentry.productID, 1)) //Product ID
				{ return false; }
				if (!TcpRtuWrap.ReadRegisterBlock(ref displayFW, RegMap_MerlinSentry.displayFirmware, 1)) //Firmware
				{ return false; }
				if (!TcpRtuWrap.ReadRegisterBlock(ref inputFW, RegMap_MerlinSentry.inputFirmware, 1)) //Input firmware
				{ return false; }
				if (!TcpRtuWrap.ReadRegisterBlock(ref SNBuffer, RegMap_MerlinSentry.serial, 2)) //Serial Number Low
				{ return false; }
				if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, RegMap_MerlinSentry.brightness, 1)) //Screen brightness
				{ return false; }

				// Display firmware prints each byte as two hex digits, e.g. 0x0121 gives "01.21".
				merlinDisplayFirmware = ((displayFW[0] & 0xFF00) >> 8).ToString("X2") + "." + (displayFW[0] & (0xFF)).ToString("X2");

				//Input firmware
				var firstStringRegister = ((inputFW[0] & 0xFF00) >> 8).ToString("00");
				// Input firmware prints each byte as at least two decimal digits, e.g. 0x0102
				// gives "01.02", so the two version strings use different bases.
				var secondStringRegister = (inputFW[0] & (0xFF)).ToString("00");
				firmware = firstStringRegister + "." + secondStringRegister;

				serial = MyConvert.TwoU16s_to_U32(SNBuffer).ToString();
				brightness = (byte)RegVal[0];

				if (!ReadHardwareMods_Merlin(merlinDisplayFirmware))
				{ return false; }

				listIMdata.Clear();
				listIMdata.Add(new IMDataClass(1, this));
				if (!listIMdata[0].ReadInput_MerlinSentry()) //Input, mode, damping, loopcheckmode, deviceType, sensorType, tcGainComp,
				{ return false; }
				// Tare flags exist on every SENTRY and on V2+ Merlins with relays; relays come
				// from ReadHardwareMods_Merlin above, so that call must come first.
				if (deviceType == DType.SENTRY || (isMerlinV2Plus && merlinSentryHardware.relays > 0))
				{
					if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, RegMap_MerlinSentry.generalSetup, 1))// tare function
					{ return false; }
					enableTare = Helper.IsBitSet(RegMap_MerlinSentry.bInd_enableTare, RegVal[0]);
					saveTareValOnReset = Helper.IsBitSet(RegMap_MerlinSentry.bInd_saveTare, RegVal[0]);
				}

				if (!ReadAO_MerlinSentry()) //DAC current and voltage
				{ return false; }
				if (!ReadSetpoints_MerlinSentry())         //sp mode
				{ return false; }
			}
			catch (Exception ex)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Decodes bit pairs of the hardware-modules register: bits 0-1 power supply, 2-3 analog
		/// output, 4-5 relays, 6-7 setpoints, 8-9 display. Example: 0x0035 sets bits 0, 2, 4 and 5,
		/// giving UV supply, mA plus voltage output, two relays, UNKNOWN setpoints and the 4x
		/// 7-segment display. A display pattern with bit 9 set leaves displayType as it was.
		/// </summary>
		public bool ReadHardwareMods_Merlin(string displayFirmware)
		{
			ushort[] RegVal = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, RegMap_MerlinSentry.hwModules, 1))
			{
				return false;
			}

			var RegBytes = BitConverter.GetBytes(RegVal[0]);
			// A BitArray built from the two bytes numbers its bits so that index i is bit i of the
			// register on a little-endian host.
			var BitCheck = new BitArray(RegBytes);

			//Backwards compatibility workaround
			if ((displayFirmware == "01.26") || (!BitCheck[1] && BitCheck[0])) // PowSuppPresent
			{
				merlinSentryHardware.powSuppType = PowSuppType.UV;
			}
			else if (BitCheck[1] && (!BitCheck[0]))
			{
				merlinSentryHardware.powSuppType = PowSuppType.LV;
			}
			else if (BitCheck[1] && BitCheck[0])
			{
				merlinSentryHardware.powSuppType = PowSuppType.HV;
			}
			else
			{
				merlinSentryHardware.powSuppType = PowSuppType.UNKNOWN;
			}

			if (!BitCheck[3] && BitCheck[2])													// AOpresent
			{
				merlinSentryHardware.aoType = AOMode.mA_4to20_and_V_0to10;
			}
			else if (BitCheck[3] && !BitCheck[2])
			{
				merlinSentryHardware.aoType = AOMode.V_0to10;
			}
			else if (BitCheck[3] && BitCheck[2])
			{
				merlinSentryHardware.aoType = AOMode.mA_4to20;
			}
			else
			{
				merlinSentryHardware.aoType = AOMode.NONE;
			}


			if (BitCheck[4] && BitCheck[5])														// Relays
			{
				merlinSentryHardware.relays = 2;
			}
			else
			{
				merlinSentryHardware.relays = 0;
			}

			if (BitCheck[6] && BitCheck[7])														// Setpoints                                                  
			{
				merlinSentryHardware.spType = SPTypes.USB_ONLY;
			}
			else if (!BitCheck[6] && BitCheck[7])  //2 cable
			{
				merlinSentryHardware.spType = SPTypes.RS485;
			}
			else
			{
				merlinSentryHardware.spType = SPTypes.UNKNOWN;
			}

			if (!BitCheck[9] && !BitCheck[8])
			{
				merlinSentryHardware.displayType = DisplayType._4x_7seg;
			}
			else if (!BitCheck[9] && BitCheck[8])
			{
				merlinSentryHardware.displayType = DisplayType.NONE;
			}

			return true;
		}

		/// <summary>
		/// Four mA registers give input zero and full as signed and output zero and full as
		/// unsigned; SENTRY reads the same four for voltage. Sentry/V2+ units also decode the DAC
		/// mode: mode0 alone 4-20 mA, mode1 alone 0-20 mA, both 0-10 V, neither NONE. Type tests
		/// use Statix.device, and listIMdata[0] must already exist.
		/// </summary>
		public bool ReadAO_MerlinSentry()
		{
			ushort[] RegVal = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, RegMap_MerlinSentry.output_mA, 4))
			{
				return false;
			}

			inputZeroAO_mA = MyConvert.U16_to_S16(RegVal[0]);
			inputFullAO_mA = MyConvert.U16_to_S16(RegVal[1]);
			outputZeroAO_mA = RegVal[2];
			outputFullAO_mA = RegVal[3];

			if (Statix.device.deviceType == DType.SENTRY)
			{
				if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, RegMap_MerlinSentry.output_mv_Sentry, 4))
				{
					return false;
				}

				inputZeroAO_mV = MyConvert.U16_to_S16(RegVal[0]);
				inputFullAO_mV = MyConvert.U16_to_S16(RegVal[1]);
				outputZeroAO_mV = RegVal[2];
				outputFullAO_mV = RegVal[3];
			}

			if (Statix.device.isSentryOrMerlinV2Plus)
			{
				if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, RegMap_MerlinSentry.DACSetup, 1))
				{
					return false;
				}

				if (!Helper.IsBitSet(RegMap_MerlinSentry.bInd_DACMode1, RegVal[0]) && Helper.IsBitSet(RegMap_MerlinSentry.bInd_DACMode0, RegVal[0]))
				{
					listIMdata[0].outputMode = AOMode.mA_4to20;
				}
				else if (Helper.IsBitSet(RegMap_MerlinSentry.bInd_DACMode1, RegVal[0]) && !Helper.IsBitSet(RegMap_MerlinSentry.bInd_DACMode0, RegVal[0]))
				{
					listIMdata[0].outputMode = AOMode.mA_0to20;
				}
				else if (Helper.IsBitSet(RegMap_MerlinSentry.bInd_DACMode1, RegVal[0]) && Helper.IsBitSet(RegMap_MerlinSentry.bInd_DACMode0, RegVal[0]))
				{
					listIMdata[0].outputMode = AOMode.V_0to10;
				}
				else
				{
					listIMdata[0].outputMode = AOMode.NONE;	
				}

				aoFailHigh = Helper.IsBitSet(RegMap_MerlinSentry.bInd_FailHigh, RegVal[0]);
			}
			return true;
		}

		/// <summary>
		/// Rebuilds two setpoints, then reads one mode word for each and a 10-register block
		/// holding five registers per setpoint: flags, on value, off value, make delay, break
		/// delay.
		/// </summary>
		public bool ReadSetpoints_MerlinSentry()
		{
			listSPdata.Clear();
			listSPdata.Add(new SPDataClass(1, this));
			listSPdata.Add(new SPDataClass(2, this));

			int address = Statix.device.deviceType == DType.MERLIN ? RegMap_MerlinSentry.spIndAux_Merlin : RegMap_MerlinSentry.spIndAux_Sentry;

			ushort[] RegVal = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, address, 2))
			{ return false; }

			for (int i = 0; i < 2; i++)
			{
				// Bit 0 picks SPmode 1 when set and SPmode 2 when clear; bits 1 to 3 give the
				// function number. Example: 0x0005 gives mode 1 and function 2. A function number
				// not below the enum's name count falls back to 0.
				listSPdata[i].spMode = (SPmode)(((RegVal[i] & 0x0001) == 1) ? 1 : 2);
				int tempInt = RegVal[i] >> 1; tempInt &= 0x0007;

				if (listSPdata[i].spMode == SPmode.CONTROL)
				{
					try
					{
						var maxValue = Enum.GetNames(typeof(SPcontrolFunction)).Length;
						if (!((tempInt >= 0) && (tempInt < maxValue)))
						{
							tempInt = 0;
						}

						listSPdata[i].spControlFunc = (SPcontrolFunction)tempInt;
					}
					catch
					{
						listSPdata[i].spControlFunc = SPcontrolFunction.ON_OFF_BELOW;
					}
				}
				else
				{
					try
					{
						var maxValue = Enum.GetNames(typeof(SPalarmFunction)).Length;
						if (!((tempInt >= 0) && (tempInt < maxValue)))
						{
							tempInt = 0;
						}

						listSPdata[i].spAlarmFunc = (SPalarmFunction)tempInt;
					}
					catch
					{
						listSPdata[i].spAlarmFunc = SPalarmFunction.ABOVE;
					}
				}
			}

			RegVal = null;
			address = RegMap_MerlinSentry.setpoints;
			int length = 5 + 5;
			if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, address, length))
			{ return false; }

			for (int i = 0; i < 2; i++)
			{
				// Flag bits: 0 between, 1 outside, 2 alternation, 3 latching, 4 fail state
				// (Sentry/V2+ only), 5 startup inhibit, 6 manual reset; a clear bit 7 forces the
				// setpoint OFF, overriding the mode word read above.
				BitArray SPsData = new BitArray(new int[] { RegVal[i * 5] });
				listSPdata[i].isBetween = SPsData[0];
				listSPdata[i].isOutside = SPsData[1];
				listSPdata[i].alternation = SPsData[2];
				listSPdata[i].latching = SPsData[3];

				if (isSentryOrMerlinV2Plus)
				{
					listSPdata[i].failState = SPsData[4];
				}

				listSPdata[i].startupInhibit = SPsData[5];
				listSPdata[i].manualReset = SPsData[6];

				if (!SPsData[7])
				{
					listSPdata[i].spMode = SPmode.OFF;
				}

				// On and off values are converted to signed; the delays stay unsigned.
				listSPdata[i].onValue = MyConvert.U16_to_S16(RegVal[i * 5 + 1]);
				listSPdata[i].offValue = MyConvert.U16_to_S16(RegVal[i * 5 + 2]);

				listSPdata[i].makeDelay = RegVal[i * 5 + 3];
				listSPdata[i].breakDelay = RegVal[i * 5 + 4];
			}

			return true;
		}



		#endregion

		/// <summary>
		/// Reads nine registers from 27: a flags word, then four two-register floats for input
		/// zero, input full, output zero and output full. The flags word's low two bits select the
		/// scaling function and bit 2 the Celsius flag. listIMdata[0] must already exist.
		/// </summary>
		public bool ReadAnalogOutputConfigData_Transmitters(ref string err)
		{
			ushort[] RegVal = null;
			int address = 27;
			int regCount = 9;
			if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal, address, regCount))
			{
				return false;
			}

			UInt16 stateOfReg27 = RegVal[0];
			int scalingFunc = stateOfReg27 & 0x0003;                     //Zero-indexed
			listIMdata[0].tempScaleIsCelcius = Helper.IsBitSet(2, stateOfReg27);

			// XU4 reads the low three bits of register 76: with scaling function 3 a value of 1
			// means -10..10 V; otherwise 0 means 4-20 mA and anything else 0-10 V. Example:
			// function 3 with value 2 gives 0-10 V. Other transmitter types are always 4-20 mA.
			if (Statix.device.deviceType == DType.XU4)
			{
				int address_76 = 76;
				ushort[] RegVal_reg76 = null;
				if (!TcpRtuWrap.ReadRegisterBlock(ref RegVal_reg76, address_76, 1))
				{
					return false;
				}

				int reg76Val = (int)RegVal_reg76[0] & 0x07;
				bool determinedMode = false;

				if (scalingFunc == 3)
				{
					if (reg76Val == 1)
					{
						listIMdata[0].outputMode = AOMode.V_neg10to10;
					}
					else
					{
						determinedMode = true;
					}
				}
				else
				{
					determinedMode = true;
				}

				if (determinedMode)
				{
					if (reg76Val == 0)
					{
						listIMdata[0].outputMode = AOMode.mA_4to20;
					}
					else
					{
						listIMdata[0].outputMode = AOMode.V_0to10;
					}
				}

			}
			else
			{
				listIMdata[0].outputMode = AOMode.mA_4to20;
			}

			// Linear scaling ignores the float registers and uses input 0..100 with an output
			// range fixed by the mode; a -10..10 V output leaves output zero and full untouched.
			if (scalingFunc == (int)RTDparams.NIVELP_MENU_SCALE_FUNCTION.Linear)
			{
				listIMdata[0].output_zeroIn = 0;
				listIMdata[0].output_fullIn = 100;

				if (listIMdata[0].outputMode == AOMode.mA_4to20)
				{
					listIMdata[0].output_zeroOut = 4;
					listIMdata[0].output_fullOut = 20;
				}
				else if (listIMdata[0].outputMode == AOMode.V_0to10)
				{
					listIMdata[0].output_zeroOut = 0;
					listIMdata[0].output_fullOut = 10;
				}
			}
			else
			{
				listIMdata[0].output_zeroIn = MyConvert.TwoU16s_to_Float(new ushort[] { RegVal[1], RegVal[2] });
				listIMdata[0].output_fullIn = MyConvert.TwoU16s_to_Float(new ushort[] { RegVal[3], RegVal[4] });
				listIMdata[0].output_zeroOut = MyConvert.TwoU16s_to_Float(new ushort[] { RegVal[5], RegVal[6] });
				listIMdata[0].output_fullOut = MyConvert.TwoU16s_to_Float(new ushort[] { RegVal[7], RegVal[8] });

				// With the Celsius flag set on TC or RTD sensors the input ends are converted from
				// Fahrenheit, so 32 and 212 become 0 and 100.
				if ((listIMdata[0].tempScaleIsCelcius) &&
					((listIMdata[0].sensorType == SensorType.TC) || (listIMdata[0].sensorType == SensorType.RTD)))
				{
					listIMdata[0].output_zeroIn = (float) MyConvert.FahrenheitToCelcius((decimal) listIMdata[0].output_zeroIn);
					listIMdata[0].output_fullIn = (float) MyConvert.FahrenheitToCelcius((decimal) listIMdata[0].output_fullIn);
				}
			}

			return true;
		}

		/// <summary>
		/// Firmware is the raw register number as text; the power region is the low seven bits of
		/// the second byte BitConverter gives (the high byte on a little-endian host); the mesh ID
		/// is eight registers from 7, copied into meshID, which must hold at least eight entries.
		/// </summary>
		public bool ReadGenericConfigData_Zigbee(ref string err)
		{
			ushort[] buffer = null;

			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 6, 1))
			{
				return false;
			}
			firmware = buffer[0].ToString();

			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 400, 1))
			{
				return false;
			}
			byte[] powerRegionByte = BitConverter.GetBytes(buffer[0]);
			var powerRegion = powerRegionByte[1] & 0x7F;
			wirelessPowerRegion = (WirelessPowerRegion)powerRegion;

			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 7, 8))
			{
				return false;
			}
			for (int i = 0; i < buffer.Length; i++)
			{
				meshID[i] = buffer[i];
			}
			
			return true;
		}

		public bool ReadSetpoints_Zigbee(ref string err)
		{
			// Rebuilds four setpoints and reads them from three stations: register 25 at stations
			// 1 and 9 gives two mode bytes each, then station 0xC9 gives the on/off floats and the
			// delay block. The station ID is left at 0xC9 for later TcpRtuWrap calls.
			ushort[] buffer = null; listSPdata.Clear();
			listSPdata.Add(new SPDataClass(1, this));
			listSPdata.Add(new SPDataClass(2, this));
			listSPdata.Add(new SPDataClass(3, this));
			listSPdata.Add(new SPDataClass(4, this));
			byte[] setpointModeBuffer = new byte[4];

			// Register 25 HiMode and LoMode
			TcpRtuWrap.stationID = 1;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 25, 1))
			{
				return false;
			}

			// Both bytes of each register go into successive slots, so setpoints 1 and 2 take
			// their mode from station 1 and setpoints 3 and 4 from station 9.
			byte[] tempBytes = BitConverter.GetBytes(buffer[0]);
			setpointModeBuffer[0] = tempBytes[0];
			setpointModeBuffer[1] = tempBytes[1];

			TcpRtuWrap.stationID = 9;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 25, 1))
			{
				return false;
			}
			tempBytes = BitConverter.GetBytes(buffer[0]);
			setpointModeBuffer[2] = tempBytes[0];
			setpointModeBuffer[3] = tempBytes[1];

			TcpRtuWrap.stationID = 0xC9;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 2032, 16))      //OnOff threshold
			{
				return false;
			}
			// Sixteen registers form eight floats taken in pairs: setpoint i gets float 2i as its
			// on value and float 2i + 1 as its off value.
			float[] tempOnOffVal = new float[8];
			for (int i = 0; i < 8; i++)
			{
				int j = i * 2;
				tempOnOffVal[i] = MyConvert.TwoU16s_to_Float(new ushort[] { buffer[j], buffer[j + 1] });
			}
			for (int i = 0; i < 4; i++)
			{
				listSPdata[i].flOnValue = tempOnOffVal[i * 2];
				listSPdata[i].flOffValue = tempOnOffVal[i * 2 + 1];
			}
			// DELAY VALUES
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, 3000, 20))      //delay values (uint16)
			{
				return false;
			}
			// SPDataClass.ReorderP2PSetpoints arranges the block as five values per setpoint (mode
			// word, on, off, make delay, break delay), read here at offset i * 5.
			ushort[] tempSPDelay = SPDataClass.ReorderP2PSetpoints(buffer);
			for (int i = 0; i < 4; i++)
			{
				// Same mode and function decoding as ReadSetpoints_MerlinSentry, applied to each
				// mode byte.
				listSPdata[i].spMode = (SPmode)(((setpointModeBuffer[i] & 0x0001) == 1) ? 1 : 2);
				int tempInt = setpointModeBuffer[i] >> 1; tempInt &= 0x0007;

				if (listSPdata[i].spMode == SPmode.CONTROL)
				{
					try
					{
						var maxValue = Enum.GetNames(typeof(SPcontrolFunction)).Length;
						if (!((tempInt >= 0) && (tempInt < maxValue)))
						{
							tempInt = 0;
						}

						listSPdata[i].spControlFunc = (SPcontrolFunction)tempInt;
					}
					catch
					{
						listSPdata[i].spControlFunc = SPcontrolFunction.ON_OFF_BELOW;
					}
				}
				else
				{
					try
					{
						var maxValue = Enum.GetNames(typeof(SPalarmFunction)).Length;
						if (!((tempInt >= 0) && (tempInt < maxValue)))
						{
							tempInt = 0;
						}

						listSPdata[i].spAlarmFunc = (SPalarmFunction)tempInt;
					}
					catch
					{
						listSPdata[i].spAlarmFunc = SPalarmFunction.ABOVE;
					}
				}

				int spModeEndIndex = i * 5;
				ushort spMode = tempSPDelay[spModeEndIndex];

				BitArray spByte = new BitArray(new int[] { spMode });
				// An ALARM setpoint whose mode word is non-zero with bit 7 clear keeps its mode
				// and takes latching, startup inhibit and manual reset from bits 3, 5 and 6.
				// Otherwise only a CONTROL setpoint with bit 7 set stays on; every other case
				// becomes OFF.
				if (listSPdata[i].spMode == SPmode.ALARM && !Helper.IsBitSet(7, spMode) && spMode != 0)
				{ 	// set startupInhibit, manualReset, latching. spMode can only be determined by setpoint mode bit(7). 
					// However, on some device, setpoint mode bit(7) returning wrong value. 
					//First check spMode value from read back, if bit(7) return wrong value, check if there is a value in mode field bit(15:8)
					listSPdata[i].startupInhibit = spByte[5];
					listSPdata[i].manualReset = spByte[6];
					listSPdata[i].latching = spByte[3];
				}
				else
				{
					if (!(listSPdata[i].spMode == SPmode.CONTROL && Helper.IsBitSet(7, spMode) && spMode != 0))
					{
						listSPdata[i].spMode = SPmode.OFF;
					}
				}

				//For Z4-Min, the the values in this register are not reliable (in the way scaling and setpoint mode fields are combined in a 16bit register)
				//need to read in from the dialog after this point.
				listSPdata[i].onValue = MyConvert.U16_to_S16(tempSPDelay[spModeEndIndex + 1]);
				listSPdata[i].offValue = MyConvert.U16_to_S16(tempSPDelay[spModeEndIndex + 2]);

				listSPdata[i].makeDelay = tempSPDelay[spModeEndIndex + 3];
				listSPdata[i].breakDelay = tempSPDelay[spModeEndIndex + 4];
			}

			// Prints each setpoint to the console after the read.
			Console.WriteLine("\n\n\n## Reading Setpoints");
			for (int i = 0; i < listSPdata.Count; i++)
			{
				listSPdata[i].PrintSetpointData();
			}

			return true;
		}

		#endregion

		#region XPORT RTU, Read Settings and Write

		/// <summary>
		/// Entered and exited from SettingPort1.cs and when an Xport on port 1 wants to be stamped from ConfigEditor.cs. Cannot be used for Zigbee because the
		///  normal port1 field is used to determine state!!!!!
		/// </summary>
		public bool WriteAlteredXPortSetup()
		{
			// Returns false without a port 1. With an XPORT_MBTCP port 1, xportData present and no
			// WiFi or XPortPro plugin, it bridges port 1 to port 3, enters the adapter's setup
			// menu, writes its settings and removes the bridge. On firmware 0.8.6+ it then writes
			// IP address, mask and gateway to device registers.
			Port port1 = GetPortUsingNum(1);
			if (port1 == null)
			{
				return false;
			}

			// Using RTU
			if (port1.xportData != null)
			{
				XPortDataClass xData = port1.xportData;

				//This if statement applies to Zens, which can only use RTU
				//Don't bother doing anything in this respect if it's RTU
				if ((Statix.device.baseMacro != BaseMacro.WIFI) && (Statix.device.baseMacro != BaseMacro.XPORT_PRO))
				{
					if (port1.type == PType.XPORT_MBTCP)
					{
						// Attempt to set to bridge mode of 115200 baud and go in bridge mode
						if (port1.ReadPortMode() && SetXPortBridging() && Connect())
						{
							// connected to the otherwise inaccesible device
							if (!Write_RTU(xData, false))
							{

								// Restores port 1 after the menu session: MB_TCP_MASTER after a
								// failed write, MB_RTU_MASTER after a successful one.
								RemovePort1To3Bridge(Port.Mode.MB_TCP_MASTER);
								return false;
							}
							else
							{
								RemovePort1To3Bridge(Port.Mode.MB_RTU_MASTER);
							}
						}
						else
						{
							// When bridging or menu entry fails, port 1 gets RTU master or slave
							// mode following xData.isMaster.
							Port.Mode pm = xData.isMaster ? Port.Mode.MB_RTU_MASTER : Port.Mode.MB_RTU_SLAVE;
							RemovePort1To3Bridge(pm);
							return false;
						}
					}
				}

			}

			//TCP fields, write methods included. If baudrate and other fields become configurable, sort it out here.
			if (isZenVersionAtLeast806)
			{
				// Each address is converted to two registers and written; a conversion or write
				// failure stops before the later fields.
				ushort[] Buffer = null;

				if (!MyConvert.IPv4StringToTwoU16s(port1.xportData.ipAdd, ref Buffer) ||
					!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.xport_IPv4_Address, 2, Buffer))
				{
					return false;
				}

				if (!MyConvert.IPv4StringToTwoU16s(port1.xportData.subnetmask, ref Buffer) ||
					!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.xport_IPv4_Mask, 2, Buffer))             //mask
				{
					return false;
				}

				if (!MyConvert.IPv4StringToTwoU16s(port1.xportData.defaultGateway, ref Buffer) ||
					!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.xport_IPv4_Gateway, 2, Buffer))         //gateway
				{
					return false;
				}
			}

			return true;
		}


		// Entered also from SettingPort1.cs and Port 3 Interfaces
		/// <summary>
		/// Bridges port 1 to port 3 with port 1 at the passed baud rate
		/// 1) Sets bridging on port 1 (still connected to HERE)
		/// 2) Sets a bridging mode of the same baud on port 3 (but acts as requesting device so needs the correct end bridge address)
		/// </summary>
		public bool SetPort1To3Bridge(Port.Baud port1Baud, int postResetPause_ms)
		{
			// Sequence: port 1 to BRIDGE3 at the given baud; reset the adapter (XPortProComms for
			// XPORT_PRO, the reset bit for other types on 0.8.6+, the RESET text write for older
			// firmware); wait postResetPause_ms; then set port 3 to BRIDGE1. Any failed step
			// returns false.
			var port1 = GetPortUsingNum(1);

			// Set the xport on port 1 to bridge itself and port 3. portBaud determines supported baud
			var port3 = GetPortUsingNum(3);
			if (!port1.WritePortMode(Port.Mode.BRIDGE3))
			{
				return false;
			}

			if (!port1.WritePortBaud(port1Baud))
			{
				return false;
			}

			System.DateTime dt = DateTime.Now;

			if (isZenVersionAtLeast806)
			{
				if (port1.type == PType.XPORT_PRO)
				{
					XPortProComms com = new XPortProComms();
					if (!com.ResetXPortPro())
					{
						return false;
					}
				}
				else
				{
					ushort[] buffer = null;
					if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.port1Flags, 1))
					{
						return false;
					}

					// Read-modify-write, so only the reset bit changes among the port 1 flags.
					int br = buffer[0];
					Helper.SetBit(RegMap_Zen16.bInd_ResetXPort, ref br);
					if (!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.port1Flags, 1, new ushort[] { (ushort)br }))
					{
						return false;
					}
				}
			}
			else
			{
				// returnOnExc is raised just for this write and lowered straight after.
				RTUfunctions.returnOnExc = true;
				TcpRtuWrap.WriteTextRegisters("RESET", RegMap_Zen16.memoryReset);
				RTUfunctions.returnOnExc = false;
			}

			// The caller-chosen pause after the reset comes before port 3 is switched.
			Thread.Sleep(postResetPause_ms);

			//Both ports need to be in bridge mode to then be configured for RTU transfer
			if (!port3.WritePortMode(Port.Mode.BRIDGE1))  //Whereas by this point both ports should be bridged, by calling this command the device is still around
			{
				return false;
			}

			return true;
		}

		#endregion

		#region XPORT Secondary Control Code (supporting only)

		/// <summary>
		/// Bridges at 9600 baud with a one-second pause, then for up to ten seconds sends "xxx"
		/// every half second until the latest chunk read holds either bridge banner, and answers
		/// with Enter. Timing out returns false.
		/// </summary>
		public bool SetXPortBridging()
		{
			// Will always work in 115200/9600/none/8/1, so unless there is a broken port scenario we shouldn't randomly lose data
			if (!SetPort1To3Bridge(Port.Baud._9600, 1000))
			{
				return false;
			}

			DateTime startTime = DateTime.Now;
			TimeSpan timeOutInterval = new TimeSpan(0, 0, 10);

			string response = "RTU Bridge";
			string response2 = "Modbus Bridge";

			// Need to send 'xxx' and look for 'RTU Bridge' or 'Modbus Bridge', send ENTER if found
			string totalString = "";
			while (DateTime.Now < startTime + timeOutInterval)
			{
				RTUfunctions.WriteRawASCII("xxx");
				Thread.Sleep(500);  //Wait for response

				// Read in bulk to look for 'Press Enter to go into setup mode'
				string receivedString = RTUfunctions.sp.ReadExisting();
				totalString += receivedString;
				if (receivedString.Contains(response) || receivedString.Contains(response2))
				{
					TimeSpan responseTime = DateTime.Now - startTime;
					SendEnter_RTU();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// In this function the serial port is accessed directly through RTUfunctions.sp in order to allow reading of a larger bulk of data then telnet can easily cope with.
		/// This limitation at least meant that the RTU parsing functions had to be ran till the file ended.
		/// </summary>
		public bool RemovePort1To3Bridge(Port.Mode portMode)
		{
			// After the stop bytes a two-second wait precedes the port writes; port 1 then gets
			// portMode and 115200 baud.
			RTUfunctions.WriteRawASCII(new byte[] { 0x10, 0x04 });  //stop bridging
			Thread.Sleep(2000);

			var p1 = GetPortUsingNum(1);
			if (!p1.WritePortMode(portMode))
			{
				return false;
			}

			if (!p1.WritePortBaud(Port.Baud._115200))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the adapter's output until a read throws, such as a serial timeout. On each quiet
		/// spell it checks the text so far: the Enter prompt triggers Enter with buffers and text
		/// cleared, and the setup banner returns true. More than ten failed reads in a row give
		/// false.
		/// </summary>
		public bool Connect()
		{
			//Connect to 'Setup Mode' on the Entire device
			int failures = 0;

			string totalString = "";
			while (true)
			{
				try
				{
					int byteRead = RTUfunctions.sp.ReadByte();
					string restString = RTUfunctions.sp.ReadExisting();
					char c = (char)byteRead;

					totalString += c + restString;
					failures = 0;
				}
				catch
				{
					// failures is reset by every successful read, so only consecutive quiet spells
					// count towards the limit.
					failures++;
					if (totalString.Contains("Press Enter to go into Setup Mode"))
					{
						RTUfunctions.sp.DiscardInBuffer();
						RTUfunctions.sp.DiscardOutBuffer();

						failures = 0;
						totalString = "";
						SendEnter_RTU();
					}

					if (totalString.Contains("Modbus/TCP to RTU Bridge Setup"))  // Timing is too fast, it hits this string by accident and carries on instead of going thru menu
					{
						return true;
					}
				}

				if (failures > 10)
				{
					break;
				}
			}

			return false;
		}

		#region RTU functions

		//Reads  Ip settings and serial settings, (routing table too if readRouting table is true)
		public bool ReadRTU(ref XPortDataClass xportData, bool readRoutingTable)
		{
			// Discards stale input and output first. IP and serial settings are read before the
			// routing table, which is read only when requested and only in master mode, the value
			// the serial read has just set on xportData.
			RTUfunctions.sp.DiscardInBuffer();
			RTUfunctions.sp.DiscardOutBuffer();

			if (!ReadWriteSettings_Gen(true, SettingType.IP, null, ref xportData))        /// IP SETTINGS
			{
				return false;
			}

			if (!ReadWriteSettings_Gen(true, SettingType.SERIAL, null, ref xportData))    /// MODE SETTINGS
			{
				return false;
			}

			if (readRoutingTable)
			{
				if (xportData.isMaster)
				{
					if (!ReadWriteSettings_Gen(true, SettingType.ROUTING, null, ref xportData)) //Routing table
					{
						return false;
					}
				}
			}

			// Exit Serial without saving
			RTUfunctions.WriteRawASCII(new byte[] { 0x51 });
			// Half a second later the reply is read and discarded; its content is not checked.
			Thread.Sleep(500);
			string receivedString = RTUfunctions.sp.ReadExisting(); //test exiting

			return true;
		}

		//Writes settings and saves
		public bool Write_RTU(XPortDataClass xportData, bool writeRoutingTable)
		{
			//Set IP settings
			if (!WriteIPSettings_RTU(xportData.ipAssignmentType, xportData.ipAdd, xportData.defaultGateway, xportData.subnetmask, xportData))
			{
				return false;
			}

			//Set Mode
			if (!WriteModeSettings_RTU(xportData.isMaster, xportData))
			{
				return false;
			}

			// Routing is written last, and only when requested and xportData.isMaster is true.
			if (writeRoutingTable)
			{
				//Set Routing Table
				if (xportData.isMaster)
				{
					if (!WriteRoutingTable_RTU(xportData.slaveIP, xportData))
					{
						return false;
					}
				}
			}

			// The closing byte differs from ReadRTU's exit-without-save byte; the reply is drained
			// and not checked.
			RTUfunctions.WriteRawASCII(new byte[] { 0x53 });
			Thread.Sleep(500);
			string receivedString = RTUfunctions.sp.ReadExisting(); //test exiting
			return true;
		}

		//Sets the attached device to Modbus slave and saves
		public bool SetToModbusSlave()
		{
			// Passes null xportData, which the write path of ReadWriteSettings_Gen never reads.
			if (!WriteModeSettings_RTU(false, null))
			{
				return false;
			}

			RTUfunctions.WriteRawASCII(new byte[] { 0x53 });
			Thread.Sleep(500);
			string receivedString = RTUfunctions.sp.ReadExisting(); //test exiting
			return true;
		}

		#region RTU_Secondary_Functions (deal with the raw reading from and writing to the serial port)

		/// <summary>
		/// This function encapuslates all the menu settings required when setting bridge mode via the RTU bridge
		/// cannot use this function if STATIC IP fields are more than one length
		/// </summary>
		private bool WriteIPSettings_RTU(IPAssignmentType ipType, string ipAdd, string defaultGateway, string subnetMask, XPortDataClass xportData)
		{
			// Builds the key sequence for the IP menu. Dynamic assignment enters 0 four times and
			// declines gateway and mask changes; static enters each octet of address, gateway and
			// mask with Enter, answering Y before gateway and mask. Both paths end by declining a
			// DHCP host name.
			List<char[]> listchWrite = new List<char[]>();

			if (ipType == IPAssignmentType.DYNAMIC)
			{
				listchWrite.Add(new char[2] { '0', '\r' });   //IP address 0.0.0.0
				listchWrite.Add(new char[2] { '0', '\r' });
				listchWrite.Add(new char[2] { '0', '\r' });
				listchWrite.Add(new char[2] { '0', '\r' });
				listchWrite.Add(new char[] { 'N' });  //do not change gateway address
				listchWrite.Add(new char[] { 'N' });  //do not change subnet mask
			}
			else
			{
				//IP Address
				FormatIPForRTUEntry(ipAdd, ref listchWrite);
				listchWrite.Add(new char[] { 'Y' });  //Change gateway address

				//Gateway Address
				FormatIPForRTUEntry(defaultGateway, ref listchWrite);
				listchWrite.Add(new char[] { 'Y' });  //Change subnet mask

				//subnet mask
				FormatIPForRTUEntry(subnetMask, ref listchWrite);
			}

			listchWrite.Add(new char[] { 'N' });      //do not change DHCP host name
			return ReadWriteSettings_Gen(false, SettingType.IP, listchWrite, ref xportData);
		}

		private bool WriteModeSettings_RTU(bool isMaster, XPortDataClass xportData)
		{
			List<char[]> listchWrite = new List<char[]>();

			//Serial configuration
			if (isMaster)
			{
				listchWrite.Add(new char[2] { '2', '\r' });   //change to device Modbus TCP Master					//1
			}
			else
			{
				listchWrite.Add(new char[2] { '1', '\r' });   //change to device Modbus TCP Slave					//1
			}

			// Three Enters keep the current protocol, flow control and port number.
			listchWrite.Add(new char[] { '\r' });   	// Leave Protocol
			listchWrite.Add(new char[] { '\r' });   	// Leave Flow Control
			listchWrite.Add(new char[] { '\r' });   	// Leave Port Number

			return ReadWriteSettings_Gen(false, SettingType.SERIAL, listchWrite, ref xportData);
		}

		/// <summary>
		/// Queues two Enters, 'A' to add, unit IDs 1 to 1, the slave IP octets, then 'E' to exit;
		/// ReadWriteSettings_Gen first deletes any existing entry 1.
		/// </summary>
		private bool WriteRoutingTable_RTU(string slaveIP, XPortDataClass xportData)
		{
			List<char[]> listchWrite = new List<char[]>();

			listchWrite.Add(new char[] { '\r' }); //Enter number of remote addresses (exit with nothing) or D (to delete)   
			listchWrite.Add(new char[] { '\r' }); //Enter number of remote addresses (exit with nothing) or D (to delete)   
			listchWrite.Add(new char[] { 'A' });  // Add Routing table entries                                             //1
			listchWrite.Add(new char[2] { '1', '\r' });   //Enter starting unit id 1 to 247 (exit with nothing)             //1
			listchWrite.Add(new char[2] { '1', '\r' });   //Enter ending unit id 18 to 247 (exit with nothing)               //1
			FormatIPForRTUEntry(slaveIP, ref listchWrite);//Full device IP
			listchWrite.Add(new char[] { 'E' });  // Exit

			return ReadWriteSettings_Gen(false, SettingType.ROUTING, listchWrite, ref xportData);
		}

		private void FormatIPForRTUEntry(string ip, ref List<char[]> listchWrite)
		{
			// IP Address
			// Get individual entries
			string[] entries = ip.Split('.');
			for (int i = 0; i < entries.Length; i++)
			{
				char[] chentry = new char[entries[i].Length + 1];
				for (int j = 0; j < entries[i].Length; j++)
				{
					chentry[j] = entries[i][j];
				}
				chentry[chentry.Length - 1] = '\r';
				listchWrite.Add(chentry);
			}
		}

		/// <summary>
		/// Runs through xport menu settings for any of the 3 groups, each of which has their own variance.
		/// </summary>
		/// <param name="isRead">
		/// isRead allows it to work in both read and write modes
		/// </param>
		/// <returns>returns false if the menu could not be read back</returns>
		private bool ReadWriteSettings_Gen(bool isRead, SettingType settType, List<char[]> listchWrite, ref XPortDataClass xportData)
		{
			// Enters the menu chosen by settType ('1' IP, '2' serial, '5' routing), then loops
			// reading output. Each read exception marks a quiet spell: once the title "Modbus/TCP
			// to RTU Bridge Setup" has appeared the session is over and a read parses the text;
			// otherwise a read sends one Enter per quiet spell and a write sends the next queued
			// entry. More than ten quiet spells in a row give false.
			int listcharIndex = 0;
			bool writeTriggered = false; bool cutLateReturns = false;
			char settingEntrycommand = '1';
			if (settType == SettingType.IP)
				settingEntrycommand = '1';
			else if (settType == SettingType.SERIAL)
				settingEntrycommand = '2';
			else if (settType == SettingType.ROUTING)
				settingEntrycommand = '5';

			//Enter Seetings Menu
			RTUfunctions.WriteRawASCII(new byte[] { (byte)settingEntrycommand });
			Thread.Sleep(500);

			// Read back case
			int failures = 0;
			string totalString = "";
			while (true)
			{
				try
				{
					// ReadByte waits for the first byte and ReadExisting drains the rest; success
					// resets failures and re-arms the single Enter for reads.
					char myRead = (char)RTUfunctions.sp.ReadByte();
					string restRead = RTUfunctions.sp.ReadExisting();

					totalString += myRead + restRead;
					failures = 0;
					writeTriggered = false;
				}
				catch (Exception) //We're looking for an exception to indicate the entire message has been read back, so exceptions are normal
				{
					// Once the password prompt text has appeared, each quiet spell adds an extra
					// one-second pause.
					failures++;
					if (totalString.Contains("Change telnet config password"))
					{
						Thread.Sleep(1000);
					}

					if (totalString.Contains("Modbus/TCP to RTU Bridge Setup"))
					{
						if (isRead)
						{
							// Parses the whole accumulated text split into lines, with the parser
							// chosen by settType.
							string[] response = totalString.Split('\n');
							if (settType == SettingType.IP)
							{
								return ProcessReadResponse_IP(response, ref xportData);
							}
							else if (settType == SettingType.SERIAL)
							{
								return ProcessReadResponse_Serial(response, ref xportData);
							}
							else if (settType == SettingType.ROUTING)
							{
								return ProcessReadResponse_Routing(response, ref xportData);
							}
						}

						return true;
					}
					else
					{
						if (isRead)
						{
							if (!writeTriggered)
							{
								SendEnter_RTU();
								writeTriggered = true;
							}
						}
						else
						{
							// Write mode
							if (listcharIndex < listchWrite.Count) //Only want to write once each time we need a write
							{
								//SPECIAL CASE FOR ROUTING TABLE WRITING:
								//Before writing new IPs, firstly have to delete the entries in the table....
								if ((!isRead) && (!cutLateReturns) && (settType == SettingType.ROUTING))
								{
									// Routing writes first look for an existing entry "1):" while
									// fewer than three entries have been sent; if found, 'D' is
									// sent, then '1' after the next quiet spell, and the inner
									// loop ends on the quiet spell after that. cutLateReturns
									// makes this happen at most once, and the text buffer is
									// cleared.
									string[] response = totalString.Split('\n'); int k;
									for (k = 0; k < response.Length; k++) //Find remote address one
									{
										if (response[k].Contains("1):") && (listcharIndex < 3))
										{
											RTUfunctions.WriteRawASCII(new byte[] { (byte)'D' });

											// till read exception thrown, this is the next response
											while (true)
											{
												try
												{
													char myRead = (char)RTUfunctions.sp.ReadByte();
													string restRead = RTUfunctions.sp.ReadExisting();
												}
												catch (System.TimeoutException e) //We're looking for an exception to indicate the entire message has been read back, so exceptions are normal
												{
													if (cutLateReturns)
													{
														break;
													}
													else
													{
														RTUfunctions.WriteRawASCII(new byte[] { (byte)'1' });
														cutLateReturns = true;
													}
												}
											}

											totalString = "";
											break;
										}
									}
								}

								// Converts the queued characters to bytes one for one, sends them
								// and moves to the next entry, so each entry is sent once.
								byte[] chtemp = new byte[listchWrite[listcharIndex].Length];
								int i;
								for (i = 0; i < listchWrite[listcharIndex].Length; i++)
								{
									chtemp[i] = (byte)listchWrite[listcharIndex][i];
								}

								string hm = new string(listchWrite[listcharIndex]);

								RTUfunctions.WriteRawASCII(chtemp);
								listcharIndex++;
							}
						}
					}
				}

				if (failures > 10) // Retries if arry read fails, since arrray must be fully read to proceed with readback
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Scans the lines: one starting with "IP Address" sets dynamic for an all-zero address or
		/// static with that address; the gateway line sets the gateway; the netmask comes from the
		/// line after "Set Netmask". Any exception, including "Set Netmask" on the last line,
		/// returns false.
		/// </summary>
		private bool ProcessReadResponse_IP(string[] response, ref XPortDataClass xportData)
		{
			try
			{
				for (int i = 0; i < response.Length; i++)
				{
					string line = response[i];
					//Read IP settings////////////////////////////////////////
					if (line.Contains("IP Address") && (line.Substring(0, 10) == "IP Address"))
					{
						string ip = GetIPFromLine_RTU(line);
						if (ip == "0.0.0.0" || ip == "000.000.000.000")
						{
							xportData.ipAssignmentType = IPAssignmentType.DYNAMIC;
						}
						else
						{
							xportData.ipAssignmentType = IPAssignmentType.STATIC;
							xportData.ipAdd = ip;
						}
					}
					else if (line.Contains("Gateway IP Address :"))
					{
						xportData.defaultGateway = GetIPFromLine_RTU(line);
					}
					else if (line.Contains("Set Netmask"))
					{
						string line2 = response[i + 1];
						xportData.subnetmask = GetIPFromLine_RTU(line2);
					}
				}

				return true;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		private bool ProcessReadResponse_Serial(string[] response, ref XPortDataClass xportData)
		{
			try
			{
				for (int i = 0; i < response.Length; i++)
				{
					string line = response[i];
					//Read Serial settings///////////////////////////////////
					if (line.Contains("Attached Device"))
					{
						// Only the first "Attached Device" line counts; "(2)" on it means master,
						// anything else slave.
						xportData.isMaster = (line.Contains("(2)")) ? true : false;
						break;
					}
				}

				return true;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		private bool ProcessReadResponse_Routing(string[] response, ref XPortDataClass xportData)
		{
			try
			{
				for (int i = 0; i < response.Length; i++)
				{
					string line = response[i];

					//Read Routing table slave IP/////////////////////////////
					if (line.Contains("001-001:"))
					{
						string s = line;

						//This is required as the slave IP field may not be specified and we are looking for a string
						//which would be of length 33 and here will not be because the left colon entry will be absent.
						string[] leftright = s.Split(':');
						if (leftright.Length > 2)
						{
							//Concern here of adding extra 0s before the value
							string right = leftright[leftright.Length - 1].Trim();
							string[] entries = right.Split('.');

							string theIP = "";

							for (int j = 0; j < entries.Length; j++)
							{
								//Therefore there is potential for parsing bugs
								int num = Int32.Parse(entries[j]);
								theIP += num.ToString();
								if (j != entries.Length - 1)
									theIP += ".";
							}

							xportData.slaveIP = theIP;
						}

						break;
					}
				}
				return true;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		public string GetIPFromLine_RTU(string line)
		{
			string s = "";

			try
			{
				string[] entries = line.Split('(');

				for (int i = 0; i < entries.Length; i++)
				{
					if (i != 0)
					{
						string[] entries2 = entries[i].Split(')');
						int num = Int32.Parse(entries2[0]);
						s += num.ToString();
						if (i != entries.Length - 1)
							s += ".";
					}
				}
				return s.Trim();
			}
			catch
			{
				return "";
			}

		}

		/// <summary>
		/// The carriage-return byte serves as Enter in every menu session.
		/// </summary>
		private void SendEnter_RTU()
		{
			RTUfunctions.WriteRawASCII(new byte[] { 0x0d });
		}

		#endregion

		#endregion

		#region XPORT Telnet (not currently used)

		public void Read_Telnet()
		{
		}

		public void Write_Telnet()
		{
		}

		// Telnet secondary: Within Telnet connection
		private void WriteIPSettings(TelnetConnection tc, IPAssignmentType ipType, string ipAdd, string defaultGateway, string subnetmask)
		{
			// Telnet form of the IP key sequence: '1' opens the menu, then the same octet, Y/N and
			// host-name answers as WriteIPSettings_RTU. Static mode indexes four parts of each
			// address, so each must split into at least four.
			String[] ip = ipAdd.Split('.');
			String[] gtway = defaultGateway.Split('.');
			String[] tempsubmask = subnetmask.Split('.');

			tc.Write("1");
			if (ipType == IPAssignmentType.DYNAMIC)
			{
				tc.Write("0");
				tc.SendEnter();
				tc.Write("0");
				tc.SendEnter();
				tc.Write("0");
				tc.SendEnter();
				tc.Write("0");
				tc.SendEnter();
				tc.Write("N");  //do not change gateway address
				tc.Write("N");  //do not change subnet mask
			}
			else
			{
				tc.Write(ip[0]);
				tc.SendEnter();
				tc.Write(ip[1]);
				tc.SendEnter();
				tc.Write(ip[2]);
				tc.SendEnter();
				tc.Write(ip[3]);
				tc.SendEnter();
				tc.Write("Y");
				tc.Write(gtway[0]);
				tc.SendEnter();
				tc.Write(gtway[1]);
				tc.SendEnter();
				tc.Write(gtway[2]);
				tc.SendEnter();
				tc.Write(gtway[3]);
				tc.SendEnter();
				tc.Write("Y");
				tc.Write(tempsubmask[0]);
				tc.SendEnter();
				tc.Write(tempsubmask[1]);
				tc.SendEnter();
				tc.Write(tempsubmask[2]);
				tc.SendEnter();
				tc.Write(tempsubmask[3]);
				tc.SendEnter();
			}
			tc.Write("N");  //do not change DHCP host name
		}

		private void WriteModeSettings(TelnetConnection tc, bool isMaster)
		{
			// Opens menu '2', picks '2' for master or '1' for slave, then sends four Enters.
			tc.Write("2");
			if (isMaster) tc.Write("2");
			else tc.Write("1");
			tc.SendEnter();
			tc.SendEnter();
			tc.SendEnter();
			tc.SendEnter();
		}

		//Slave IP is the full IP of the device
		private void WriteRoutingTable(TelnetConnection tc, string slaveIP)
		{
			// Opens menu '5', reads the reply and deletes entry 1 if it is listed, then adds unit
			// IDs 2 to 2 with the slave IP octets and exits; WriteRoutingTable_RTU uses unit IDs 1
			// to 1 instead.
			tc.Write("5");
			tc.SendEnter();
			tc.SendEnter();
			string response = tc.Read();
			string[] res = response.Split('\n');
			for (int i = 0; i < res.Length; i++)
			{
				if (res[i].Contains("1):"))
				{
					tc.Write("D");
					tc.Write("1");
					break;
				}
			}
			tc.Write("A");

			tc.Write("2");     //first address
			tc.SendEnter();
			tc.Write("2");     //last address
			tc.SendEnter();

			String[] ip = slaveIP.Split('.');

			tc.Write(ip[0]);
			tc.SendEnter();
			tc.Write(ip[1]);
			tc.SendEnter();
			tc.Write(ip[2]);
			tc.SendEnter();
			tc.Write(ip[3]);
			tc.SendEnter();

			tc.Write("E");     // exit
		}

		/// <summary>
		/// Same deletion as WriteRoutingTable, followed by exit without adding anything.
		/// </summary>
		private void ClearRoutingTable(TelnetConnection tc)
		{
			tc.Write("5");
			tc.SendEnter();
			tc.SendEnter();
			string response = tc.Read();
			string[] res = response.Split('\n');
			for (int i = 0; i < res.Length; i++)
			{
				if (res[i].Contains("1):"))
				{
					tc.Write("D");
					tc.Write("1");
					break;
				}
			}

			tc.Write("E");     // exit
		}

		public string GetIPFromLine(string line)
		{
			string result = "";

			string[] entries = line.Split('.');
			for (int i = 0; i < entries.Length - 3; i++)
			{
				int val;
				var success = Int32.TryParse(entries[i], out val);
				if (success)
				{
					result = entries[i] + "." + entries[i + 1] + "." + entries[i + 2] + "." + entries[i + 3];
					break;
				}
			}

			return result.Trim();
		}
		#endregion

		#region Enumarations
		/// <summary>
		/// Selects both the menu key and the response parser in ReadWriteSettings_Gen.
		/// </summary>
		private enum SettingType
		{
			IP = 0,
			SERIAL = 1,
			ROUTING = 2
		}
		#endregion

		#endregion

		/// <summary>
		/// Plain wrapper over _serial.
		/// </summary>
		public string serial
		{
			get
			{
				return _serial;
			}
			set
			{
				_serial = value;
			}
		}

		#region Plugin

		/// <summary>
		/// Builds a label such as "WiFi: ModbusTCP Server: V1.2": the plugin kind, then either the
		/// Modbus server text (WiFi or XPortPro with no custom macro) or the symbol of the first
		/// matching cloud provider, then the base macro version. Without a plugin it is empty; a
		/// version that cannot be extracted prints as V-1.
		/// </summary>
		public string pluginString
		{
			get
			{
				string pluginString = "";
				if (this.baseMacro == BaseMacro.NONE)
				{
					return pluginString;
				}

				switch (this.baseMacro)
				{
					case BaseMacro.WIFI:
						pluginString = "WiFi";
						break;
					case BaseMacro.MODEM:
						pluginString = "Modem";
						break;
					case BaseMacro.XPORT_PRO:
						pluginString = "Ethernet";
						break;
				}

				if ((this.customMacroType == CustomMacro.NONE) &&
					((this.baseMacro == BaseMacro.WIFI) || (this.baseMacro == BaseMacro.XPORT_PRO)))
				{
					pluginString = pluginString + ": ModbusTCP Server";
				}
				else
				{
					foreach (var cp in Statix.cloudProviders)
					{
						if (this.customMacroType == cp.customMacro)
						{
							pluginString = pluginString + ": " + cp.baseCloudSymbol;
							break;
						}
					}
				}

				pluginString = pluginString + ": V" + this.baseMacroVersion.ToString();
				return pluginString;
			}
		}

		public bool hasPlugin
		{
			get { return this.baseMacro != BaseMacro.NONE; }
		}

		/// <summary>
		/// Each string counts as empty when blank or "undefined" in any letter case, the value the
		/// Zen simulation assigns.
		/// </summary>
		public bool macrosAreEmpty
		{
			get
			{
				return ((this.baseMacroIsEmpty) && (this.customMacroIsEmpty));
			}
		}

		public bool baseMacroIsEmpty
		{
			get
			{
				return ((this.baseMacroRawString == "") || (this.baseMacroRawString.ToLower() == "undefined"));
			}
		}

		public bool customMacroIsEmpty
		{
			get
			{
				return ((this.customMacroRawString == "") || (this.customMacroRawString.ToLower() == "undefined"));
			}
		}

		/// <summary>
		/// Gives -1 when no version can be extracted from baseMacroRawString.
		/// </summary>
		public decimal baseMacroVersion
		{
			get
			{
				decimal val = -1;

				if (!Define.MacroWriter.MacroWriter.ExtractVersionFromMacroString(this.baseMacroRawString, ref val))
				{
					return -1;
				}

				return val;
			}
		}

		/// <summary>
		/// Searches the plugin directory on every access, so each get repeats the lookup; -1 when
		/// no version is found.
		/// </summary>
		public decimal latestBaseMacroVersionFromDirectory
		{
			get
			{
				string macroString = "";
				string macroPath = "";

				PluginComms.GetLatestVersionOfBaseMacroFromDir(baseMacro, this.customMacroType, ref macroString, ref macroPath);

				decimal val = -1;
				if (!Define.MacroWriter.MacroWriter.ExtractVersionFromMacroString(macroString, ref val))
				{
					return -1;
				}

				return val;
			}
		}

		/// <summary>
		/// Example: installed 1.2 with latest 1.3 gives true. A failed directory lookup gives -1
		/// and so false, while an unreadable installed version (-1) against any found version gives
		/// true.
		/// </summary>
		public bool baseMacroIsOutOfDate
		{
			get { return (baseMacroVersion < latestBaseMacroVersionFromDirectory); }
		}

		/// <summary>
		/// Boot-loader markers are tested first (WiFi, modem, XPortPro), then each cloud provider's
		/// WiFi, modem and XPortPro prefixes; the first match wins and no match gives NONE.
		/// </summary>
		public BaseMacro baseMacro
		{
			get
			{
				//If it has the general WiFi boot loader string, then it's a WiFi
				if (this.baseMacroRawString.Contains(Statix.stMacroMatch_WifiBootLoader))
				{
					return BaseMacro.WIFI;
				}
				if (this.baseMacroRawString.Contains(Statix.stMacroMatch_TelitBootLoader))
				{
					return BaseMacro.MODEM;
				}
				else if (this.baseMacroRawString.Contains(Statix.stMacroMatch_XPortProBootLoader))
				{
					return BaseMacro.XPORT_PRO;
				}

				foreach (var item in Statix.cloudProviders)
				{
					if (this.baseMacroRawString.Contains(Statix.baseCloud_WiFiPrefix + item.baseCloudSymbol + Statix.baseCloud_Suffix))
					{
						return BaseMacro.WIFI;
					}
					else if (this.baseMacroRawString.Contains(Statix.baseCloud_ModemPrefix + item.baseCloudSymbol + Statix.baseCloud_Suffix))
					{
						return BaseMacro.MODEM;
					}
					else if (this.baseMacroRawString.Contains(Statix.baseCloud_XPPPrefix + item.baseCloudSymbol + Statix.baseCloud_Suffix))
					{
						return BaseMacro.XPORT_PRO;
					}
				}

				return BaseMacro.NONE;
			}
		}

		public CustomMacro customMacroType
		{
			get
			{
				// Custom-macro markers in customMacroRawString are tested first; after them the
				// cloud provider is found from baseMacroRawString, not the custom string, and its
				// customMacro value is returned.
				if (this.customMacroRawString.Contains(Statix.stMacroMatch_WifiXively) ||
					this.customMacroRawString.Contains(Statix.stMacroMatch_TelitXively) ||
					this.customMacroRawString.Contains(Statix.stMacroMatch_XPortProXively))
				{
					return CustomMacro.XIVELY;
				}

				if (this.customMacroRawString.Contains(Statix.stMacroMatch_TelitCustom))
				{
					return CustomMacro.CUSTOM_CLOUD;
				}

				if (this.customMacroRawString.Contains(Statix.stMacroMatch_RemIOControl))
				{
					return CustomMacro.REMOTEIO_CONTROL;
				}

				foreach (var item in Statix.cloudProviders)
				{
					if (this.baseMacroRawString.Contains(Statix.baseCloud_WiFiPrefix + item.baseCloudSymbol + Statix.baseCloud_Suffix) ||
						this.baseMacroRawString.Contains(Statix.baseCloud_ModemPrefix + item.baseCloudSymbol + Statix.baseCloud_Suffix) ||
						this.baseMacroRawString.Contains(Statix.baseCloud_XPPPrefix + item.baseCloudSymbol + Statix.baseCloud_Suffix))
					{
						return item.customMacro;
					}
				}

				return CustomMacro.NONE;
			}
		}


		/// <summary>
		/// Clears both macro strings, then loads the latest base macro for the given plugin into
		/// baseMacroRawString; the custom string stays empty, so customMacroType then depends on
		/// the base string alone.
		/// </summary>
		public void AssignMacroStringsFromPlugin(BaseMacro baseMacro, CustomMacro customMacro)
		{
			this.baseMacroRawString = this.customMacroRawString = "";

			string pathToLatest = "";
			PluginComms.GetLatestVersionOfBaseMacroFromDir(baseMacro, customMacro, ref baseMacroRawString, ref pathToLatest);
		}

		public bool customMacroIsACloud
		{
			get
			{
				return (customMacroIsNonXivelyCloud || customMacroType == CustomMacro.XIVELY);
			}
		}

		public bool customMacroIsNonXivelyCloud
		{
			get
			{
				return ((this.customMacroType == CustomMacro.DEVICEWISE) ||
						(this.customMacroType == CustomMacro.THING_WORX) ||
						(this.customMacroType == CustomMacro.IOT_STREAM) ||
						(this.customMacroType == CustomMacro.AWS) ||
						(this.customMacroType == CustomMacro.WATSON) ||
						(this.customMacroType == CustomMacro.AZURE) ||
						(this.customMacroType == CustomMacro.CAYENNE));
			}
		}

		#endregion

		/// <summary>
		/// Formats the words in pairs, each as at least two hex digits, joined by dashes: {1, 2, 3,
		/// 4} gives "0102-0304". The array length must be even, since each step reads arr[i + 1].
		/// </summary>
		public static string GetMeshIDString(ushort[] arr)
		{
			string strMeshID = "";

			for (int i = 0; i < arr.Length; i+=2)
			{
				strMeshID += arr[i].ToString("X2");
				strMeshID += arr[i + 1].ToString("X2");

				if (i != arr.Length - 2)  //The last index is arr.Length-1 we don't need a dash at the end
				{
					strMeshID += "-";
				}
			}

			return strMeshID;
		}

		/// <summary>
		/// Same format that GetSerialNumberFromDevice produces for P2P units, which
		/// TestConnectionIsStillActive relies on when comparing the two.
		/// </summary>
		public string meshIDString
		{
			get
			{
				return Device.GetMeshIDString(meshID);
			}
		}
	}
}
