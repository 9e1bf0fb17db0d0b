/*
 * Conflict data wrapping the data of one product dependency cycle.
 */
namespace Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;

public sealed record ProductCyclicDependencyConflictData(ProductsCycleData CycleData) : IMergeConflictData;
