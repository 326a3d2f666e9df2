using Xunit;

// Mono's Windows Forms cannot show forms from two test classes at once, and several tests share
// process-wide settings (StorageServices, ServerQuery.BaseAddress): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
