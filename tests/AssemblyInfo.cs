using Xunit;

// The engine stand-in keeps static state (scene, time, PlayerPrefs, singletons): run test classes one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
