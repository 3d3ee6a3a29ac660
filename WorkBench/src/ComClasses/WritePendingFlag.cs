namespace WorkBench.ComClasses
{
    /// <summary>
    /// A write the UI asks for and the poller carries out. Both hold the same instance, so the
    /// poller sees the flag the UI sets and clears it once the write is done.
    /// </summary>
    public class WritePendingFlag
    {
        public bool flag = false;
    }
}
