/*
 * Pairs a typed value used by the UI with a modbus register held in a DeviceProperty_Underlying,
 * converting between the two on each read and write. ReadValue fills the register first, then sets
 * `value` by preset: it parses the number as an enum, tests one bit as a bool, or converts
 * directly when both types match. WriteValue runs the same steps in reverse. For bit flags it
 * rereads the register so only the chosen bit changes. A property built from a default value has
 * no register, and its read and write calls report success without touching the device.
 */
using System;
using System.Windows.Forms;
using Define.Utilities;
	

namespace WorkBench.DataClasses
{
	/// <summary>
	/// Property for a device transfered over modbus.  If the property has 
	/// an enumerated value, a mechanism is included for auto converting
	/// to and from the enumerated type and the underlying gateway type.
	/// </summary>
	public class DeviceProperty<ValueType, UnderlyingType> : IDeviceProperty
	{
		/// <summary>
		/// String length used when a string property is built from a register address alone.
		/// </summary>
		private const int stringLength_Standard = 30;
		
		public const int stringLength_62 = 62;
		public const int stringLength_80 = 80;
		
		/// <summary>
		/// Set only by the default-value constructor, which leaves underlyingProp null.
		/// </summary>
		private bool _isNonReadWrite = false;
		public bool isNonReadWrite
		{
			get
			{
				return _isNonReadWrite;
			}
		}

		private DeviceProperty_Underlying<UnderlyingType> underlyingProp;

		private DevicePropertyPreset preset = DevicePropertyPreset.NONE;
		/// <summary>
		/// -1 means no bit. The index only matters with the FLAG preset.
		/// </summary>
		private int bitIndex = -1;

		/// <summary>
		/// This value forces writing of the property when it is true.
		/// </summary>
		public bool forceWrite = false;

		// ***************************************************
		public ValueType value;
		// ***************************************************
		public UnderlyingType underlyingValue
		{
			get
			{
				// When no underlying register exists, the null access throws, and the getter
				// returns the type's default instead.
				try
				{
					return underlyingProp.value;
				}
				catch(Exception)
				{
					return default(UnderlyingType);
				}
			}

			set
			{
				if(this.underlyingProp != null)
				{
					this.underlyingProp.value = value;
				}
			}
		}

		public int stringLength
		{
			get
			{
				return this.underlyingProp.stringLength;
			}
		}

		public DeviceProperty()
		{
		}

		public DeviceProperty(ValueType defaultValue)
		{
			this._isNonReadWrite = true;

			this.value = defaultValue;
		}

		public DeviceProperty(int registerAddress)
		{
			// Determine if the property is a string, if so, we need to
			//	initialize the string length to a default value
			if(typeof(UnderlyingType) == typeof(string))
			{
				this.underlyingProp = new DeviceProperty_Underlying<UnderlyingType>(registerAddress, stringLength_Standard);
			}
			else
			{
				this.underlyingProp = new DeviceProperty_Underlying<UnderlyingType>(registerAddress);
			}
		}

		public DeviceProperty(int registerAddress, int stringLength)
		{
			this.underlyingProp = new DeviceProperty_Underlying<UnderlyingType>(registerAddress, stringLength);
		}

		public DeviceProperty(int registerAddress, DevicePropertyPreset preset)
		{
			this.preset = preset;
			this.underlyingProp = new DeviceProperty_Underlying<UnderlyingType>(registerAddress);
		}

		public DeviceProperty(int registerAddress, DevicePropertyPreset preset, int bitIndex)
		{
			this.preset = preset;
			this.bitIndex = bitIndex;
			this.underlyingProp = new DeviceProperty_Underlying<UnderlyingType>(registerAddress);
		}

		public bool ReadValue()
		{
			// Only used by numeric up downs, not read
			if(this._isNonReadWrite)
			{
				return true;
			}

			if(!this.underlyingProp.ReadValue())
			{
				return false;
			}

			if(this.preset == DevicePropertyPreset.ZERO_BASED_ENUM)
			{
				// Enum.Parse accepts the numeric text, so a register holding 2 maps to the member
				// whose value is 2.
				this.value = (ValueType) Enum.Parse(typeof(ValueType), underlyingValue.ToString());
			}
			else if(this.preset == DevicePropertyPreset.FLAG)
			{
				// The register is widened to UInt32 before the bit test. The bool result is then
				// converted to ValueType, so ValueType must accept a conversion from Boolean.
				UInt32 uintVal = (UInt32)Convert.ChangeType(underlyingProp.value, typeof(UInt32));
				bool result = Define.Utilities.Helper.IsBitSet(bitIndex, uintVal);
				this.value = (ValueType)Convert.ChangeType(result, typeof(ValueType));
			}
			else
			{
				// With no preset and differing types, `value` is left as it was.
				if(typeof(ValueType) == typeof(UnderlyingType))
				{
					this.value = (ValueType) Convert.ChangeType(underlyingProp.value, typeof(ValueType));
				}
			}

			return true;
		}

		public bool WriteValueIfDifferentOrForced(object referenceEndValue)
		{
			try
			{
				// Only write the value back down to the device if it has been changed, or it has been force written
				if(this._isNonReadWrite)
				{
					return true;
				}

				// A null referenceEndValue throws here, and the catch turns that into a false
				// result.
				if(!this.forceWrite && referenceEndValue.Equals(this.value))
				{
					return true;
				}

				return WriteValue();
			}
			catch(Exception)
			{
				return false;
			}
		}

		public bool WriteValue(ValueType value)
		{
			if(this._isNonReadWrite)
			{
				return true;
			}

			this.value = value;

			return WriteValue();
		}

		private bool WriteValue()
		{
			if(preset == DevicePropertyPreset.FLAG)
			{
				// the controller needs to be read with the new info
				if(!this.underlyingProp.ReadValue())
				{
					return false;
				}

				// The bit is set or cleared on freshly read register contents, so other flags in
				// the same register are written back unchanged.
				UInt32 uintVal = (UInt32)Convert.ChangeType(underlyingProp.value, typeof(UInt32));
				bool boolVal = (Boolean)Convert.ChangeType(value, typeof(Boolean));
				if(boolVal)
				{
					Define.Utilities.Helper.SetBit(bitIndex, ref uintVal);
				}
				else
				{
					Define.Utilities.Helper.ClearBit(bitIndex, ref uintVal);
				}

				underlyingProp.value = (UnderlyingType)Convert.ChangeType(uintVal, typeof(UnderlyingType));
			}
			else if(typeof(ValueType) == typeof(UnderlyingType) || this.preset == DevicePropertyPreset.ZERO_BASED_ENUM)
			{
				// For enum presets, ChangeType yields the member's numeric value. Other mismatched
				// types skip this step and write the register's current contents.
				underlyingProp.value = (UnderlyingType) Convert.ChangeType(value, typeof(UnderlyingType));
			}

			return this.underlyingProp.WriteValue();
		}

		public object GetValue()
		{
			return this.value;
		}

		public void SetupTextBoxValueAndMaxLength(TextBox txt)
		{
			txt.Text = (string) Convert.ChangeType(this.value, typeof(string));
			txt.MaxLength = stringLength;
		}

		public void SetupNumericWithValueAndDefaultLimits(NumericUpDown num)
		{
			// Limits come from the register type and are set before Value, so any value the
			// register can hold is accepted. Other types keep the control's existing limits.
			Type type = typeof(UnderlyingType);

			if(type == typeof(byte))
			{
				num.Minimum = new Decimal(0);
				num.Maximum = new Decimal(255);
			}
			else if(type == typeof(SByte))
			{
				num.Minimum = new Decimal(-128);
				num.Maximum = new Decimal(127);
			}
			else if(type == typeof(UInt16))
			{
				num.Minimum = new Decimal(0);
				num.Maximum = new Decimal(65535);
			}
			else if(type == typeof(Int16))
			{
				num.Minimum = new Decimal(-32768);
				num.Maximum = new Decimal(32767);
			}
			else if(type == typeof(UInt32))
			{
				num.Minimum = new Decimal(0);
				num.Maximum = new Decimal(4294967295);
			}
			else if(type == typeof(Int32))
			{
				num.Minimum = new Decimal(Int32.MinValue);
				num.Maximum = new Decimal(Int32.MaxValue);
			}

			// Value and MaxLength come from `value` and the underlying string length;
			// SaveValueFromNumBox later stores the edited number back through SetValue.
			num.Value = (Decimal) Convert.ChangeType(this.value, typeof(Decimal));
			num.DecimalPlaces = 0;
			num.Increment = 1;
		}

		public void SaveValueFromNumBox(NumericUpDown num)
		{
			this.SetValue(num.Value);
		}

		public void SetValue(object newValue)
		{
			value = (ValueType)Convert.ChangeType(newValue, typeof(ValueType));
		}

		public void ClearForceWriteFlag()
		{
			this.forceWrite = false;
		}
	}

	/// <summary>
	/// Shorthand for when value and register share a type, so reads and writes convert directly. It
	/// offers no preset constructors.
	/// </summary>
	public class DeviceProperty<T> : DeviceProperty<T, T>
	{
		public DeviceProperty() : base()  {}
		public DeviceProperty(int registerAddress): base(registerAddress)  {}
		public DeviceProperty(int registerAddress, int stringLength): base(registerAddress, stringLength)  { }
		public DeviceProperty(T defaultValue): base(defaultValue)  {}
	}
}
