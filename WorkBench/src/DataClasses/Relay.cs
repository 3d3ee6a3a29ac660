namespace WorkBench.DataClasses
{
	/// <summary>
	/// A relay channel, onboard ("A".."D") or a relay module in a channel slot ("1".."16"). Its
	/// properties are the name, units and data source that AO_Relay_Base builds for Tab.RELAYS.
	/// </summary>
	public class Relay : AO_Relay_Base
	{
		/// <summary>
		/// This constructor is only to be used to create empty lists
		/// </summary>
		public Relay()
		{
		}

		public Relay(string channel, Device parentDevice)
			: base(channel, Tab.RELAYS, parentDevice)
		{
			this.isStatefulValue = true;
			PopulateAllProperties_AO_Relay();
		}

		/* copy constructor */
		public Relay(Relay cloneSource, Device parentDevice)
			: this(cloneSource.channel, parentDevice)
		{
			base.CopyConfigData(cloneSource.allProperties);
			base.hasBeenRead = cloneSource.hasBeenRead;
		}

		/// <summary>
		/// True when the data source is one of the eight setpoint OR masks.
		/// </summary>
		public bool RelaySourceMappedToSetpointMask()
		{
			return (parentDevice.GetSetpointMaskIndexFromRegisterNumber(dataSourceReg.value) != -1);
		}

		public override void AssignSimulationValues_AO_Relay()
		{
			base.AssignSimulationValues_BaseChannel();

			this.name.value = "Relay_" + this.channel;
			this.dataSourceReg.value = 0;
		}

		public override void PopulateAllProperties_AO_Relay()
		{
			base.PopulateAllProperties_BaseChannel();
		}
	}
}
