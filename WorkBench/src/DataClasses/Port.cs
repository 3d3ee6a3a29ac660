using Define.ModbusMaster;
using WorkBench.RegMaps;
using PType = Define.ProductInfo.PortType;

namespace WorkBench.DataClasses
{
	/// <summary>
	/// One of a Zen's three ports (1 = port 1 / XPort, 2 = USB, 3 = RS485). Each port has one
	/// register in each of the settings, station ID and mode blocks of RegMap_Zen16.
	/// </summary>
	public class Port
	{
		/// <summary>
		/// Port mode register codes. The code after BRIDGE3 is the RTU bridge request mode
		/// (Device.SetBridge writes BRIDGE3 + 1).
		/// </summary>
		public enum Mode { UNKNOWN, MB_RTU_SLAVE, MB_RTU_MASTER, MB_TCP_MASTER, MACRO, BRIDGE1, BRIDGE3 }

		/// <summary>
		/// Baud codes, bits 0-2 of the settings byte.
		/// </summary>
		public enum Baud { _9600, _19200, _38400, _57600, _115200, _1200, _2400, _4800 }

		public int portNum = 0;
		public PType type = PType.NONE;
		public Mode mode = Mode.UNKNOWN;
		public byte stationID = 1;
		public XPortDataClass xportData = null;

		//Settings byte: bits 0-2 baud, bit 3 set for 7 data bits, bits 4-5 parity (0 none, 1 odd, 2 even), bits 6-7 transmit delay code
		public Baud baud = Baud._9600;
		public bool sevenDataBits = false;
		public int parity = 0;
		public int txDelay = 0;

		public Port()
		{
		}

		public Port(int portNum)
		{
			this.portNum = portNum;
		}

		public Port(Port source)
		{
			portNum = source.portNum;
			type = source.type;
			mode = source.mode;
			stationID = source.stationID;
			AssignSettingsFromReadByte(source.GetSettingsByte());
			if (source.xportData != null)
			{
				xportData = new XPortDataClass(source.xportData);
			}
		}

		#region Settings byte

		public void AssignSettingsFromReadByte(byte settings)
		{
			baud = (Baud)(settings & 0x07);
			sevenDataBits = (settings & 0x08) != 0;
			parity = (settings >> 4) & 0x03;
			txDelay = (settings >> 6) & 0x03;
		}

		public byte GetSettingsByte()
		{
			return (byte)((int)baud | (sevenDataBits ? 0x08 : 0) | (parity << 4) | (txDelay << 6));
		}

		#endregion

		#region Reads and writes

		public bool WritePortSettings()
		{
			return WriteReg(RegMap_Zen16.portSettings, GetSettingsByte());
		}

		public bool WritePortSettings(byte settings)
		{
			if (!WriteReg(RegMap_Zen16.portSettings, settings))
			{
				return false;
			}
			AssignSettingsFromReadByte(settings);
			return true;
		}

		public bool WriteStationIDForPort()
		{
			return WriteReg(RegMap_Zen16.portStationIDs, stationID);
		}

		public bool WriteStationIDForPort(byte id)
		{
			if (!WriteReg(RegMap_Zen16.portStationIDs, id))
			{
				return false;
			}
			stationID = id;
			return true;
		}

		public bool WritePortMode(Mode newMode)
		{
			if (!WriteReg(RegMap_Zen16.portModes, (ushort)newMode))
			{
				return false;
			}
			mode = newMode;
			return true;
		}

		/// <summary>
		/// Read-modify-write of the settings register, so only the baud bits change.
		/// </summary>
		public bool WritePortBaud(Baud newBaud)
		{
			ushort[] buffer = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.portSettings + portNum - 1, 1))
			{
				return false;
			}
			AssignSettingsFromReadByte((byte)buffer[0]);
			baud = newBaud;
			return WritePortSettings();
		}

		public bool ReadPortMode()
		{
			ushort[] buffer = null;
			if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.portModes + portNum - 1, 1))
			{
				return false;
			}
			mode = (Mode)buffer[0];
			return true;
		}

		private bool WriteReg(int blockStart, ushort value)
		{
			return TcpRtuWrap.WriteRegisterBlock(blockStart + portNum - 1, 1, new ushort[] { value });
		}

		#endregion

		#region Strings (certificate)

		public string GetTypeAsString()
		{
			switch (type)
			{
				case PType.PROG: return "USB";
				case PType.NONE: return "None";
				case PType.BRIDGED: return "Bridged";
				case PType.WIFI_GECKO: return "WiFi";
				case PType.XPORT_ASCII:
				case PType.XPORT_MBTCP:
				case PType.XPORT_EIP:
				case PType.XPORT_PRO: return "Ethernet";
				default: return type.ToString();
			}
		}

		public string GetModeAsString()
		{
			switch (mode)
			{
				case Mode.MB_RTU_SLAVE: return "Modbus RTU Slave";
				case Mode.MB_RTU_MASTER: return "Modbus RTU Master";
				case Mode.MB_TCP_MASTER: return "Modbus TCP Master";
				case Mode.MACRO: return "Macro";
				case Mode.BRIDGE1: return "Bridge to Port 1";
				case Mode.BRIDGE3: return "Bridge to Port 3";
				default: return "Unknown";
			}
		}

		public string GetBaudAsString()
		{
			return baud.ToString().Substring(1);
		}

		public string GetDataBitsAsString()
		{
			return sevenDataBits ? "7" : "8";
		}

		public string GetParityAsString()
		{
			switch (parity)
			{
				case 1: return "Odd";
				case 2: return "Even";
				default: return "None";
			}
		}

		public string GetTxDelayAsString()
		{
			return new int[] { 0, 10, 50, 100 }[txDelay] + " ms";
		}

		#endregion
	}
}
