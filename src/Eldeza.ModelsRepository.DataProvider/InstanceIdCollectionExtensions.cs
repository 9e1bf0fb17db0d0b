using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents extensions to the instance identifier collection.
/// </summary>
public static class InstanceIdCollectionExtensions
{
    /// <summary>
    /// Performs aggregation based on <see cref = "InstanceId.TopObjectId" /> property of the instance identifier.
    /// As a result, only top instance identifiers are returned.
    /// </summary>
    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "ids" /> are null.</exception>
    public static IReadOnlyList<InstanceId> SelectTopInstanceIds(this IEnumerable<InstanceId> ids)
    {
        // Checked before enumeration; the sequence is enumerated only once.
        Guard.ThrowIf.Argument.IsNull(ids);

        var aggregator = new TopInstanceIdAggregator();

        foreach (InstanceId id in ids)
        {
            // Ids are passed to the aggregator one by one in input order; which ones survive is
            // decided there.
            aggregator.AggregateTopId(id);
        }

        // The result is taken only after every id has been aggregated.
        return aggregator.GetAllTopIds();
    }

    /// <summary>
    /// Performs aggregation based on <see cref = "InstanceId.GetBottomInstanceId" /> property of the instance
    /// identifier. As a result, only bottom instance identifiers are returned.
    /// </summary>
    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "ids" /> are null.</exception>
    public static IReadOnlyList<InstanceId> SelectBottomInstanceIds(this IEnumerable<InstanceId> ids)
    {
        Guard.ThrowIf.Argument.IsNull(ids);

        var aggregator = new BottomInstanceIdAggregator();

        foreach (InstanceId id in ids)
        {
            // Ids are passed in input order; which ones survive is decided by the aggregator.
            aggregator.AggregateBottomId(id);
        }

        return aggregator.GetAllBottomIds();
    }
}
