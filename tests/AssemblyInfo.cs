// The game's singletons are static: tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
