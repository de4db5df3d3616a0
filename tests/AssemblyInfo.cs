using Xunit;

// The engine stand-in is one static player loop: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
