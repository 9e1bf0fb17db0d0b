/*
 * Copies a dictionary of projections keyed by instance into a new constant dictionary. Every
 * instance that appears in any exclusion set registered through AddFilter is left out. Filters
 * build up in a list and are read only when Build runs, so every AddFilter call that should apply
 * must come before Build. The source dictionary is left as it was.
 */
using System.Collections.Generic;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;

namespace Eldeza.CadViewDocuments.Projection;

internal sealed class FilteredProjectionBuilder
{
    private readonly ConstantDictionary<InstanceId, ProjectionWithPrecision> _projectionsByInstance;
    /// <summary>
    /// Holds one entry per non-empty filter. An instance is excluded if any one of these sets
    /// contains it.
    /// </summary>
    private readonly List<ConstantSet<InstanceId>> _excludedInstanceIDs = new();

    internal FilteredProjectionBuilder(ConstantDictionary<InstanceId, ProjectionWithPrecision> projectionsByInstance)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(projectionsByInstance.IsValid, nameof(projectionsByInstance));
        _projectionsByInstance = projectionsByInstance;
    }

    internal ConstantDictionary<InstanceId, ProjectionWithPrecision> Build()
    {
        ConstantDictionary<InstanceId, ProjectionWithPrecision>.Builder filteredDictionaryBuilder =
            ConstantDictionary.CreateBuilder<InstanceId, ProjectionWithPrecision>();
        // Keeps the source enumeration order for the instances that pass. With no filters
        // registered, this returns a full copy of the input.
        foreach ((InstanceId instanceId, ProjectionWithPrecision projectionWithPrecision) in _projectionsByInstance)
        {
            if (!IsInstanceIdFiltered(instanceId))
            {
                filteredDictionaryBuilder.Add(instanceId, projectionWithPrecision);
            }
        }

        return filteredDictionaryBuilder.MoveToConstant();
    }

    private bool IsInstanceIdFiltered(InstanceId instanceId)
    {
        // Checks the sets in list order and stops at the first set that contains the id, so the
        // cost grows with the number of filters.
        foreach (ConstantSet<InstanceId> filterIDs in _excludedInstanceIDs)
        {
            bool shouldBeFiltered = filterIDs.Contains(instanceId);
            if (shouldBeFiltered)
            {
                return true;
            }
        }

        return false;
    }

    internal void AddFilter(ConstantSet<InstanceId> filter)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(filter.IsValid, nameof(filter));
        // Empty sets could never exclude anything, so they are not stored and the per-instance
        // scan stays short.
        if (filter.Any())
        {
            _excludedInstanceIDs.Add(filter);
        }
    }
}
