namespace WorkBench
{
    /// <summary>
    /// One row of a certificate table.
    /// </summary>
    public class KeyValue
    {
        public string key;
        public string value;

        public KeyValue(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    }
}
