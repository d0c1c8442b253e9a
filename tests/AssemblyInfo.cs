// The engine stand-in runs one world per load context; the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
