/*
 * Holds one analogue output channel's register-backed settings. The constructor chooses between
 * two property pairs by `isModule`: the modular scalar and offset, or the fixed zero and full
 * values. Each channel takes two consecutive registers per property, so addresses step by 2 per
 * channel. Once the chosen pair exists, the constructor adds it and the base channel properties to
 * `allProperties`. The copy constructor builds a fresh channel first and then copies values into
 * it.
 */
using WorkBench.RegMaps;

namespace WorkBench.DataClasses
{
	public class AODataClass : AO_Relay_Base
	{
		#region device properties

		public DeviceProperty<int> zeroFixed;
		public DeviceProperty<int> fullFixed;

		public DeviceProperty<float> scalar_Modular;
		public DeviceProperty<int> offset_Modular;

		#endregion

		#region constructors

		/// <summary>
		/// This constructor is only to be used to create empty lists
		/// </summary>
		public AODataClass()
		{
		}

		public AODataClass(string channel, Device parentDevice)
			: base(channel, Tab.RETRANS, parentDevice)
		{
			if (this.isModule)
			{
				// Two registers per channel: channel 3 gives span at 1094 + 6 = 1100 and offset at
				// 610 + 6 = 616. The fixed-output pair below stays null on this path.
				int spanStartAddress = 1094 + (this.channelAsInt * 2);
				int offsetStartAddress = 610 + (this.channelAsInt * 2);

				this.scalar_Modular = new DeviceProperty<float>(spanStartAddress);
				this.offset_Modular = new DeviceProperty<int>(offsetStartAddress);
			}
			else
			{
				// Channel 3 gives zero at 378 + 6 = 384 and full at 402 + 6 = 408. The modular
				// pair stays null here.
				int awoStartAddress = 378 + (this.channelAsInt * 2);
				int awiStartAddress = 402 + (this.channelAsInt * 2);

				this.zeroFixed = new DeviceProperty<int>(awoStartAddress);
				this.fullFixed = new DeviceProperty<int>(awiStartAddress);
			}
		
			// populate allProperties list:
			PopulateAllProperties_AO_Relay();
			
		}

		/* copy constructor */
		public AODataClass(AODataClass cloneSource, Device parentDevice)
			: this(cloneSource.channel, parentDevice)
		{
			// The chained constructor has already filled `allProperties`, so copied values have
			// destination properties to land in.
			base.CopyConfigData(cloneSource.allProperties);
			base.hasBeenRead = cloneSource.hasBeenRead;
		}

		#endregion

		#region methods

		public override void AssignSimulationValues_AO_Relay()
		{
			base.AssignSimulationValues_BaseChannel();

			this.name.value = "AO_" + this.channel;

			if (this.isModule)
			{
				this.scalar_Modular.value = 1;
				this.offset_Modular.value = 0;
			}
			else
			{
				this.zeroFixed.value = 4000;
				this.fullFixed.value = 20000;
			}
		}

		/// <summary>
		/// Only the pair built for this channel's kind is added, so the null pair never enters the
		/// list.
		/// </summary>
		public override void PopulateAllProperties_AO_Relay()
		{
			base.PopulateAllProperties_BaseChannel();

			if (this.isModule)
			{
				this.allProperties.Add(this.scalar_Modular);
				this.allProperties.Add(this.offset_Modular);
			}
			else
			{
				this.allProperties.Add(this.zeroFixed);
				this.allProperties.Add(this.fullFixed);
			}
		}

		#endregion
	}
}
