/*
 * Merge conflict, also an invariant violation, reporting a product dependency cycle under its
 * conflict id.
 */
using Eldeza.Localization;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;

public sealed record ProductCyclicDependencyConflict(MergeConflictId ConflictId, ProductsCycleNotClosed Cycle)
		: IMergeConflict, IInvariantViolation;
