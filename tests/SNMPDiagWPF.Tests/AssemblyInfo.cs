using Xunit;

// The code under test keeps process-wide state (Pooling.CodeError, Log, Settings, GetDevices).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
