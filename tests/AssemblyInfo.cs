using Xunit;

// The program has one container and one logger per process, as on the device, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
