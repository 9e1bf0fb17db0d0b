namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Aggregates <see cref="InstanceId"/>, returns only the lowest level in hierarchy ones.
/// </summary>
internal sealed class TopInstanceIdAggregator
{
    /// <summary>
    /// Aggregates new instances of <see cref="InstanceId"/>.
    /// </summary>
    /// <param name="id">New instance id to aggregate.</param>
    public void AggregateTopId(InstanceId id)
    {
        // Each call can shrink the stored set, so keep calling until all ids are in before reading
        // results.
        _aggregator.AggregateTopId(id);
    }

    /// <summary>
    /// Gets resulting instances of <see cref="InstanceId"/> from aggregated earlier.
    /// </summary>
    /// <returns>Instances of <see cref="InstanceId"/> with no intersection in relation between each other. I.e. there's no elem in resutls which is parent of another elem in results.</returns>
    public List<InstanceId> GetAllTopIds()
    {
        // Result order follows a dictionary walk and is not stable across runs.
        return _aggregator.GetAllTopIds();
    }

    /// <summary>
    /// Same wiring as for FamilyId: factory rebuilds ids from tree leaves, readers place each id in
    /// the tree.
    /// </summary>
    private readonly TopInstanceIdAggregator<InstanceId> _aggregator = new(
        (repositoryObjectId, context) => new InstanceId(repositoryObjectId, context),
        id => id.DataObjectId,
        id => id.TopObjectId,
        id => id.ContextId);
}
