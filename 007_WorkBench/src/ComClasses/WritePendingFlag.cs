namespace WorkBench.ComClasses
{
    /// <summary>
    /// A write request the UI raises and the polling worker carries out and clears. A class, not a
    /// bool, so the screen and the polling info share one flag.
    /// </summary>
    public class WritePendingFlag
    {
        public bool flag = false;
    }
}
