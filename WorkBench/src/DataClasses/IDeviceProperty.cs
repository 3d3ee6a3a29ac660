namespace WorkBench.DataClasses
{
    /// <summary>
    /// What BaseDataClass and the plug-in classes do with a DeviceProperty of any value type.
    /// </summary>
    public interface IDeviceProperty
    {
        bool ReadValue();
        bool WriteValueIfDifferentOrForced(object referenceEndValue);
        object GetValue();
        void SetValue(object newValue);
        void ClearForceWriteFlag();
    }

    public interface IBaseDataClass
    {
    }
}
