using Xunit;

// The tests share static model defaults (ProjectINI) and the mapping file's registry value, which Mono's
// registry can't take from two threads at once: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
