namespace Eldeza.Collaboration.Merge.Resolvers;

/// <summary>
/// Marks a resolver of one kind of resolution data, so the dispatcher can gather them all.
/// </summary>
internal interface IMergeConflictResolver;
