/*
 * Holds a device data object's property list and reads, writes or copies it as a whole. Subclasses
 * fill allProperties and supply post-read and pre-write hooks. Writing and copying pair this list
 * with another by index, so both lists need the same properties in the same order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Define.Utilities;

namespace WorkBench.DataClasses
{
    public abstract class BaseDataClass : IBaseDataClass
    {
        public bool hasBeenRead = false;

        [XmlIgnore]
        public List<IDeviceProperty> allProperties = new List<IDeviceProperty>();

        protected Device parentDevice;

        protected abstract void PopulateAllProperties_Base();
        protected abstract void PostReadProcessing();
        protected abstract void PreWriteProcessing(List<IDeviceProperty> allProperties_Reference);

        public bool ReadAllProperties()
        {
            foreach(var dp in allProperties)
            {

                // The first failed read stops the pass, so PostReadProcessing is skipped and
                // hasBeenRead keeps its old value.
                if(!dp.ReadValue())
                    return false;
                
            }

            PostReadProcessing();

            hasBeenRead = true;
            return true;
        }

        public bool WritePropertiesIfDifferentOrForced(List<IDeviceProperty> allProperties_Reference)
        {
            PreWriteProcessing(allProperties_Reference);

            for(int i = 0; i < allProperties.Count; i++)
            {
                //Reference is the object on the GUI, allProperties is this object.

                if(!allProperties[i].WriteValueIfDifferentOrForced(allProperties_Reference[i].GetValue()))
                    return false;

                // The force flag is cleared only after that property's write succeeds; a failure
                // leaves it set and the later properties unwritten.
                allProperties[i].ClearForceWriteFlag();
            }
            return true;
        }


        public void CopyConfigData(List<IDeviceProperty> allProperties_Source)
        {
            for(int i = 0; i < allProperties.Count; i++)
            {
                
                allProperties[i].SetValue(allProperties_Source[i].GetValue());
            }
        }
    }
}
