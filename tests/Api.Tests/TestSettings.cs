// Mono's HTTP listener table is not safe for hosts opened at the same time: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
