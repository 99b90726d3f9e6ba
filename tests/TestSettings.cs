// The tests share process-wide state (remoting channels, environment settings of the stand-ins,
// loopback listeners), so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
