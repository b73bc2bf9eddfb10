// The engine, the servers and the game's singletons are process-wide: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
