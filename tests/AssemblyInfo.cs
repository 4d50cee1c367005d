using Xunit;

// Tests set process-wide environment variables (server URL, data folder), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
