namespace Define.Utilities
{
    /// <summary>
    /// Event arguments that carry one value.
    /// </summary>
    public class EventArgs<T> : System.EventArgs
    {
        public readonly T value;

        public EventArgs(T value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Event arguments that carry two values.
    /// </summary>
    public class EventArgs<T, U> : System.EventArgs
    {
        public readonly T value1;
        public readonly U value2;

        public EventArgs(T value1, U value2)
        {
            this.value1 = value1;
            this.value2 = value2;
        }
    }

    /// <summary>
    /// Event arguments that carry three values.
    /// </summary>
    public class EventArgs<T, U, V> : System.EventArgs
    {
        public readonly T value1;
        public readonly U value2;
        public readonly V value3;

        public EventArgs(T value1, U value2, V value3)
        {
            this.value1 = value1;
            this.value2 = value2;
            this.value3 = value3;
        }
    }
}
