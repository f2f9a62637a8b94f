// The tests share the program's static state (SharedData, PrjData) and one display: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
