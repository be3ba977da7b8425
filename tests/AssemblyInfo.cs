// The scripts keep their managers in static fields (Instance), so the tests share one scene at a
// time and must not run in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
