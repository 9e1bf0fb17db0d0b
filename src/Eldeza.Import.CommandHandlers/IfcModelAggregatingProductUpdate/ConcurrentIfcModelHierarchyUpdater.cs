/*
 * Writes each IFC model instance's current level or current building as a transient property,
 * working from guid-to-guid containment relations. Each public method runs two steps in order.
 * First it resolves each containing guid to the family id of that container's ILevel or IBuilding
 * facade. Then it walks all instances, setting the reference on those that have a relation and
 * clearing it on the rest. The only stored state is the property provider factory, which is passed
 * into every set and clear call.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using System.Collections.Generic;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentIfcModelHierarchyUpdater : IConcurrentIfcModelHierarchyUpdater
{
    /// <summary>
    /// Handed to every transient property set or clear call, so that call can reach the instance's
    /// property values.
    /// </summary>
    private readonly IConcurrentPropertyInstanceByAccessorProviderFactory _propertyInstanceProviderFactory;

    public ConcurrentIfcModelHierarchyUpdater(IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceProviderFactory)
    {
        Guard.ThrowIf.Argument.IsNull(propertyInstanceProviderFactory);

        _propertyInstanceProviderFactory = propertyInstanceProviderFactory;
    }

    public void UpdateInstancesCurrentLevelAccordingToReferences(
        ReadOnlyDictionary<IfcGuid, IProductInstance> ifcModelContainedProductInstancesByGlobalId,
        ReadOnlyDictionary<IfcGuid, IfcGuid> instanceInLevelRelations)
    {
        // Both read-only dictionaries are structs, and these guards reject a default,
        // uninitialized one.
        Guard.ThrowIf.Argument.IsStructNotInitialized(ifcModelContainedProductInstancesByGlobalId.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceInLevelRelations.IsValid);

        // The relations are resolved into family ids before any instance is touched, so a missing
        // or wrongly typed container throws before any property changes.
        var currentLevelForInstancesByIfcGlobalId = GetCurrentLevelsForInstancesByIfcGlobalId(ifcModelContainedProductInstancesByGlobalId, instanceInLevelRelations);
        SetCurrentLevelsForInstancesByIfcGlobalId(ifcModelContainedProductInstancesByGlobalId, currentLevelForInstancesByIfcGlobalId);
    }

    public void UpdateInstancesCurrentBuildingAccordingToReferences(
        ReadOnlyDictionary<IfcGuid, IProductInstance> ifcModelContainedProductInstancesByGlobalId,
        ReadOnlyDictionary<IfcGuid, IfcGuid> levelInBuildingRelations)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(ifcModelContainedProductInstancesByGlobalId.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(levelInBuildingRelations.IsValid);

        // The nested instances here are levels, so only levels listed in levelInBuildingRelations
        // get a BuildingId. Every other instance in the dictionary has its BuildingId cleared by
        // the set step.
        var currentBuildingForInstancesByIfcGlobalId = GetCurrentBuildingsForInstancesByIfcGlobalId(ifcModelContainedProductInstancesByGlobalId, levelInBuildingRelations);
        SetCurrentBuildingForInstancesByIfcGlobalId(ifcModelContainedProductInstancesByGlobalId, currentBuildingForInstancesByIfcGlobalId);
    }


    private static Dictionary<IfcGuid, FamilyId> GetCurrentLevelsForInstancesByIfcGlobalId(
        ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByIfcGlobalId, 
        ReadOnlyDictionary<IfcGuid, IfcGuid> instanceInLevelRelations) 
        => GetContainingInstanceFamiliesByNestedInstance<ILevel>(instancesByIfcGlobalId, instanceInLevelRelations);

    private void SetCurrentLevelsForInstancesByIfcGlobalId(
        ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByGlobalId,
        ReadOnlyDictionary<IfcGuid, FamilyId> currentLevelByInstanceIfcGlobalIds)
        => SetReferencesForInstancesAccordingToRelations<IProductCurrentLevel>(instancesByGlobalId, currentLevelByInstanceIfcGlobalIds, i => i.LevelId);

    private static Dictionary<IfcGuid, FamilyId> GetCurrentBuildingsForInstancesByIfcGlobalId(
        ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByIfcGlobalId, 
        ReadOnlyDictionary<IfcGuid, IfcGuid> levelInBuildingRelations)
        => GetContainingInstanceFamiliesByNestedInstance<IBuilding>(instancesByIfcGlobalId, levelInBuildingRelations);

    private void SetCurrentBuildingForInstancesByIfcGlobalId(
        ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByGlobalId,
        ReadOnlyDictionary<IfcGuid, FamilyId> currentBuildingByInstanceIfcGlobalIds)
        => SetReferencesForInstancesAccordingToRelations<ICurrentBuildingSelection>(instancesByGlobalId, currentBuildingByInstanceIfcGlobalIds, i => i.BuildingId);
    
    /// <summary>
    /// Visits every instance in instancesByGlobalId, not only those that have relations. An
    /// instance with an entry gets the reference written through the accessor, which picks LevelId
    /// or BuildingId. An instance without one has any earlier value cleared, so a removed relation
    /// also removes the reference.
    /// </summary>
    private void SetReferencesForInstancesAccordingToRelations<TProperty>(
        ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByGlobalId, 
        ReadOnlyDictionary<IfcGuid, FamilyId> referencesToSetByInstances,
        System.Linq.Expressions.Expression<Func<TProperty, InstanceId>> referenceFamilyAccessor) 
        where TProperty : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        foreach (var (ifcGuid, instance) in instancesByGlobalId)
        {
            if(referencesToSetByInstances.TryGetValue(ifcGuid, out var reference))
            {
                // The FamilyId is converted with AsUntyped before it is passed alongside the
                // accessor.
                instance.SetTransientPropertyIfDifferent(_propertyInstanceProviderFactory, referenceFamilyAccessor, reference.AsUntyped());
            }
            else
            {
                instance.ClearTransientPropertyIfSet(_propertyInstanceProviderFactory, referenceFamilyAccessor);
            }
        }
    }

    /// <summary>
    /// Maps each nested guid to the family id of its container's TFacade facade. The container is
    /// looked up by indexer in instancesByIfcGlobalId, so it is expected to be present there.
    /// </summary>
    private static Dictionary<IfcGuid, FamilyId> GetContainingInstanceFamiliesByNestedInstance<TFacade>(
        ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByIfcGlobalId,
        ReadOnlyDictionary<IfcGuid, IfcGuid> containingInstancesByNestedInstance)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        // The result holds exactly one entry per relation, so its capacity is set to the relation
        // count.
        var resultFamilyIdByInstancesIfcGlobalId = new Dictionary<IfcGuid, FamilyId>(containingInstancesByNestedInstance.Count);
        // Caches the family id for each distinct container guid. For example, the relations {A→L1,
        // B→L1, C→L2} need only two facade lookups and produce {A: F(L1), B: F(L1), C: F(L2)}.
        var containingInstanceFamilyIdByIfcGlobalId = new Dictionary<IfcGuid, FamilyId>();
        foreach (var (nestedInstanceIfcGlobalId, containingInstanceIfcGlobalId) in containingInstancesByNestedInstance)
        {
            if (!containingInstanceFamilyIdByIfcGlobalId.TryGetValue(containingInstanceIfcGlobalId, out var containingInstanceFamilyId))
            {
                containingInstanceFamilyId = instancesByIfcGlobalId[containingInstanceIfcGlobalId].GetPredefinedFamilyOrThrow<TFacade>().Id;
                containingInstanceFamilyIdByIfcGlobalId.Add(containingInstanceIfcGlobalId, containingInstanceFamilyId);
            }

            // Add cannot collide here because each nested guid is a unique key of the source
            // dictionary.
            resultFamilyIdByInstancesIfcGlobalId.Add(nestedInstanceIfcGlobalId, containingInstanceFamilyId);
        }

        return resultFamilyIdByInstancesIfcGlobalId;
    }
}
