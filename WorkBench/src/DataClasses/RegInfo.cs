/*
 * Describes one register: address, name, type, description and a value that stays null until set.
 * The copy constructor duplicates all five fields into a new instance.
 */
namespace WorkBench.DataClasses
{
    public class RegInfo
    {
        public int regAddress;
        public string name = "";
        public RegType regType = RegType.NULL;
        public string description = "";
        public string value = null;

        public RegInfo() { }

        public RegInfo(RegInfo regInfo)
        {
            this.name = regInfo.name;
            this.regType = regInfo.regType;
            this.regAddress = regInfo.regAddress;
            this.description = regInfo.description;
            this.value = regInfo.value;
        }
    }
}
