using Xunit;

// The game keeps static state (managers, GameState, ActionCenter): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
