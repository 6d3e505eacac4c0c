// Mono's WinForms is not thread-safe: test classes that show forms run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
