using Xunit;

// The jobs read and write files under the process's current directory, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
