using Xunit;

// The families keep their drivers in static caches and the controller tests take ports on
// 127.0.0.1, as the single-threaded program does: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
