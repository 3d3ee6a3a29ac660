/*
 * Defines two plain data holders: a generic pair of lower and upper bounds, and a pairing of a
 * device model with the path of its ini map file.
 */
namespace Define.MacroWriter
{
    class MinMax<T>
    {
        public T min;
        public T max;

        public MinMax(T min, T max)
        {
            this.min = min;
            this.max = max;
        }
    }

    class Series320IniMap
    {
        public DeviceModel SeriesType = DeviceModel.NONE;
        public string filePath = "";

        public Series320IniMap(DeviceModel seriesType, string filePath)
        {
            this.SeriesType = seriesType;
            this.filePath = filePath;
        }
    }
}
