namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Aggregates <see cref="FamilyId"/>, returns only the lowest level in hierarchy ones.
/// </summary>
public sealed class TopFamilyIdAggregator
{
    /// <summary>
    /// Aggregates new instances of <see cref="FamilyId"/>.
    /// </summary>
    /// <param name="id">New instance id to aggregate.</param>
    public void AggregateTopId(FamilyId id)
    {
        // Order of calls does not matter: a later parent removes children added earlier, and a
        // later child under a kept parent is dropped.
        _aggregator.AggregateTopId(id);
    }

    /// <summary>
    /// Gets resulting instances of <see cref="FamilyId"/> from aggregated earlier.
    /// </summary>
    /// <returns>Instances of <see cref="FamilyId"/> with no intersection in relation between each other. I.e. there's no elem in resutls which is parent of another elem in results.</returns>
    public List<FamilyId> GetAllTopIds()
    {
        // Order of the result is not defined, since it comes from a dictionary walk.
        return _aggregator.GetAllTopIds();
    }

    /// <summary>
    /// The factory rebuilds an id from a leaf object and its context path; the three readers tell
    /// the tree where the id sits.
    /// </summary>
    private readonly TopInstanceIdAggregator<FamilyId> _aggregator = new(
        (repositoryObjectId, context) => new FamilyId(repositoryObjectId, context),
        id => id.DataObjectId,
        id => id.TopObjectId,
        id => id.ContextId);
}
