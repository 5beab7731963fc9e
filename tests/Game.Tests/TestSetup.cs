using Xunit;

// The engine stand-in's state is static: tests run one at a time and each starts from Host.Reset().
[assembly: CollectionBehavior(DisableTestParallelization = true)]
