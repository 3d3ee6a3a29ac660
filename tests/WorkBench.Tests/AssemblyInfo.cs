using Xunit;

// The program keeps its state in statics (Statix, TcpRtuWrap, Logging): test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
