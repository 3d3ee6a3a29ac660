/*
 * Holds static helpers for channel data held by two `Device` objects. The `GetMostRecent...`
 * lookups search the alternate device first and fall back to the initial one, so any channel
 * present in the alternate device overrides the initial one. The copy helpers move configuration
 * from one data object onto another: the shared property list plus a few plain fields. Two label
 * functions turn sensor type and range enums into display text, and they return an empty string
 * for any value they do not list.
 */
using System;
using System.Windows.Forms;

namespace WorkBench.DataClasses
{
	class DataClassHelper
	{
		/// <summary>
		/// Any exception, such as a null device or an index the list rejects when the initial
		/// device also returns -1, is caught and turned into a null result.
		/// </summary>
		public static IMDataClass GetMostRecentIMdata(string channel, Device configDataInit, Device configDataAlt)
		{
			try
			{
				// An index of -1 means the channel is absent from the alternate device, which
				// sends the search to the initial device.
				int i = configDataAlt.GetIMdataIndexUsingChanNum(channel);
				if (i != -1) return configDataAlt.listIMdata[i];
				else
				{
					int i2 = configDataInit.GetIMdataIndexUsingChanNum(channel);
					return configDataInit.listIMdata[i2];
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Follows the same alternate-then-initial order as the IM lookup, with the same null
		/// result when anything throws.
		/// </summary>
		public static AODataClass GetMostRecentAOData(string channel, Device configDataInit, Device configDataAlt)
		{
			try
			{
				int i = configDataAlt.GetAODataIndexUsingChannelString(channel);
				if (i != -1) return configDataAlt.listAOData[i];
				else
				{
					int i2 = configDataInit.GetAODataIndexUsingChannelString(channel);
					return configDataInit.listAOData[i2];
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Relay lookup, using the same fallback order and null-on-exception rule.
		/// </summary>
		public static Relay GetMostRecentRelayData(string channel, Device configDataInit, Device configDataAlt)
		{
			try
			{
				int i = configDataAlt.GetRelayDataIndexUsingChannelString(channel);
				if (i != -1) return configDataAlt.listRelayData[i];
				else
				{
					int i2 = configDataInit.GetRelayDataIndexUsingChannelString(channel);
					return configDataInit.listRelayData[i2];
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The channel string is passed as the setpoint number. The fallback order matches the
		/// other lookups.
		/// </summary>
		public static SPDataClass GetMostRecentSPdata(string channel, Device configDataInit, Device configDataAlt)
		{
			try
			{
				int i = configDataAlt.GetSPdataIndexUsingSPnum(channel);
				if (i != -1) return configDataAlt.listSPdata[i];
				else
				{
					int i2 = configDataInit.GetSPdataIndexUsingSPnum(channel);
					return configDataInit.listSPdata[i2];
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		#region copy config data

		/// <summary>
		/// Application and link type are plain fields outside `allProperties`, so they are copied
		/// by hand alongside the property values.
		/// </summary>
		public static void CopyConfigData_RemIO(RemIOData remIOData_Source, ref RemIOData remIOData_Dest)
		{
			remIOData_Dest.hasBeenRead = remIOData_Source.hasBeenRead;
			remIOData_Dest.application = remIOData_Source.application;
			remIOData_Dest.linkType = remIOData_Source.linkType;
			remIOData_Dest.CopyConfigData(remIOData_Source.allProperties);
		}

		public static void CopyConfigData_Modem(ModemData modemData_Source, ref ModemData modemData_Dest)
		{
			modemData_Dest.CopyConfigData(modemData_Source.allProperties);
			// A `ref` argument must match the parameter type exactly, so the destination is first
			// held in a `PluginBase` local. The helper writes fields on the same object, so
			// `modemData_Dest` sees the changes.
			PluginBase pb = (PluginBase)modemData_Dest;
			DataClassHelper.CopyData_PluginBase((PluginBase)modemData_Source, ref pb);
		}

		public static void CopyConfigData_Wifi(WifiData wifiData_Source, ref WifiData wifiData_Dest)
		{
			// The WiFi mode lies outside the property list, so it is copied separately before the
			// shared copy.
			wifiData_Dest.wifiMode = wifiData_Source.wifiMode;
			wifiData_Dest.CopyConfigData(wifiData_Source.allProperties);
			PluginBase pb = (PluginBase)wifiData_Dest;
			DataClassHelper.CopyData_PluginBase((PluginBase)wifiData_Source, ref pb);
		}

		public static void CopyConfigData_XportPro(XPortProData xppData_Source, ref XPortProData xppData_Dest)
		{
			xppData_Dest.CopyConfigData(xppData_Source.allProperties);
			PluginBase pb = (PluginBase)xppData_Dest;
			DataClassHelper.CopyData_PluginBase((PluginBase)xppData_Source, ref pb);
		}

		/// <summary>
		/// Copies the read flag, the custom app and the dynamic DNS settings onto the destination
		/// object's fields.
		/// </summary>
		private static void CopyData_PluginBase(PluginBase genData_Source, ref PluginBase genData_Dest)
		{
			genData_Dest.hasBeenRead = genData_Source.hasBeenRead;

			genData_Dest.customApp = genData_Source.customApp;

			genData_Dest.dynDNSEnabled = genData_Source.dynDNSEnabled;
			genData_Dest.dynDNSUserName = genData_Source.dynDNSUserName;
			genData_Dest.dynDNSPassword = genData_Source.dynDNSPassword;
		}

		/// <summary>
		/// Copies only the four IP addressing fields.
		/// </summary>
		public static void CopyXPortData(XPortDataClass xportSource, ref XPortDataClass xportDest)
		{
			xportDest.ipAssignmentType = xportSource.ipAssignmentType;
			xportDest.ipAdd = xportSource.ipAdd;
			xportDest.subnetmask = xportSource.subnetmask;
			xportDest.defaultGateway = xportSource.defaultGateway;
		}

		#endregion

		/// <summary>
		/// Voltage input shows "mV" only for the 0-200 mV range. Every other range of that type
		/// shows "V".
		/// </summary>
		public static string GetSensorTypeText_IM(SensorType sensorType, SensorRange sensorRange)
		{
			string s = "";

			switch (sensorType)
			{
				case SensorType.TC:
					s = "Thermocouple";
					break;
				case SensorType.RTD:
					s = "RTD";
					break;
				case SensorType.mA:
					s = "mA";
					break;
				case SensorType.V:
					// For example, `SensorType.V` with `SensorRange.V_0to10` yields "V".
					s = (sensorRange == SensorRange.mV_0to200) ? "mV" : "V";
					break;
				case SensorType.PULSE:
					s = "Digital Pulse";
					break;
				case SensorType.POT:
					s = "Potentiometer";
					break;
				case SensorType.Current:
					s = "Define Current Sensor";
					break;
				case SensorType.Atten:
					s = "Define Attenuator";
					break;
			}

			return s;
		}

		/// <summary>
		/// Several ranges share one label. Pt100 at 1 and 2 decimal places both show "Pt100", the
		/// flow-rate mA and V ranges match their plain versions, and current sensors show only
		/// "ACCS-010" or "ACCS-420" whatever their rating.
		/// </summary>
		public static string GetSensorRangeValText_IM(SensorRange sensorRange)
		{
			string s = "";

			switch (sensorRange)
			{
				case SensorRange.J:
					s = "J Type";
					break;
				case SensorRange.K:
					s = "K Type";
					break;
				case SensorRange.R:
					s = "R Type";
					break;
				case SensorRange.S:
					s = "S Type";
					break;
				case SensorRange.T:
					s = "T Type";
					break;
				case SensorRange.B:
					s = "B Type";
					break;
				case SensorRange.N:
					s = "N Type";
					break;
				case SensorRange.E:
					s = "E Type";
					break;
				case SensorRange.PT100_1dp:
					s = "Pt100";
					break;
				case SensorRange.PT100_1dp_DIN:
					s = "Pt100 DIN";
					break;
				case SensorRange.PT100_1dp_JIS:
					s = "Pt100 JIS";
					break;
				case SensorRange.PT100_1dp_CN10:
					s = "CN10";
					break;
				case SensorRange.PT1000_1dp:
					s = "Pt1000";
					break;
				case SensorRange.PT1000_1dp_DIN:
					s = "Pt1000 DIN";
					break;
				case SensorRange.PT1000_1dp_JIS:
					s = "Pt1000 JIS";
					break;
				case SensorRange.PT100_2dp:
					s = "Pt100";
					break;
				case SensorRange.PT1000_2dp:
					s = "Pt1000";
					break;
				case SensorRange.mA_0to20:
					s = "0-20mA";
					break;
				case SensorRange.mA_4to20:
					s = "4-20mA";
					break;
				case SensorRange.mA_0to20_flowRate:
					s = "0-20mA";
					break;
				case SensorRange.mA_4to20_flowRate:
					s = "4-20mA";
					break;
				case SensorRange.V_0to1:
					// This label and the 200 mV one below depend on the global `Statix.device`, so
					// output changes with whichever device is current.
					s = (Statix.device.isMerlinSentry) ? "-200mV to 1V" : "0-1V";
					break;
				case SensorRange.V_0to10:
					s = "0-10V";
					break;
				case SensorRange.V_0to10_flowRate:
					s = "0-10V";
					break;
				case SensorRange.V_neg10to10_DC:
					s = "+/-10V";
					break;
				case SensorRange.V_neg10to30_DC:
					s = "-10 to 30V";
					break;
				case SensorRange.V_0to18:
					s = "0-18V";
					break;
				case SensorRange.V_300_DC:
					s = "0-300V";
					break;
				case SensorRange.mV_0to200:
					s = (Statix.device.isMerlinSentry) ? "+/-200mV" : "0-200mV";
					break;
				case SensorRange.CountFast:
					s = "General Fast Counter";
					break;
				case SensorRange.CountDebounced:
					s = "General Debounced Counter";
					break;
				case SensorRange.FreqGen:
					s = "General Frequency";
					break;
				case SensorRange.FlowCount:
					s = "Flow Count";
					break;
				case SensorRange.FlowRate:
					s = "Flow Rate";
					break;
				case SensorRange.RPM:
					s = "RPM";
					break;
				case SensorRange.POT_0to1:
					s = "Low Range (<2 kOhms)";
					break;
				case SensorRange.POT_0to18:
					s = "High Range (>2 kOhms)";
					break;
				case SensorRange.Current_010_100:
					s = "ACCS-010";
					break;
				case SensorRange.Current_010_150:
					s = "ACCS-010";
					break;
				case SensorRange.Current_010_200:
					s = "ACCS-010";
					break;
				case SensorRange.Current_420_100:
					s = "ACCS-420";
					break;
				case SensorRange.Current_420_150:
					s = "ACCS-420";
					break;
				case SensorRange.Current_420_200:
					s = "ACCS-420";
					break;
				case SensorRange.Atten_1dp:
					s = "0-1000.0V";
					break;
				case SensorRange.Atten_2dp:
					s = "0-100.00V";
					break;
			}

			return s;
		}
	}
}
