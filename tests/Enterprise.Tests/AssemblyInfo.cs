using Xunit;

// The forms, the licence lift and Mono's registry are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
