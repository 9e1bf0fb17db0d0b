/*
 * Picks the product instances whose construction mapping needs attention and reports whether any
 * of them is an error. The first pass counts instances per construction and product, using only
 * mappings that resolve to a construction. The second pass asks TryFindProblem about each instance
 * and adds the instance's id and mapping name when a problem is found. Unresolved constructions
 * and a root construction from another product are errors. A shifted placement, or a construction
 * shared with another instance of the same product, is reported without being an error.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientLogic;

public static class ConstructionRemapping
{
    public static ConstantList<InstanceToRemap> SelectInstancesToRemap(
        ProjectConstructionMappingsData project,
        ProductConstructionMappingsData productMappings,
        out bool hasErrors)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(productMappings);

        var instances = new List<InstanceMappingWithId>();
        // Keys exist only for mappings that resolve to a construction; the value is how many
        // instances point at that construction within that product.
        var mappingGroupSizes = new Dictionary<MappingGroupKey, int>();

        foreach (var instanceMapping in productMappings.InstanceMappings)
        {
            instances.Add(instanceMapping);

            if (TryGetMappingGroupKey(instanceMapping.Mapping, out var groupKey))
            {
                // For a key not seen yet, TryGetValue leaves size at 0, so the first instance
                // stores 1; three instances on one construction end at 3.
                mappingGroupSizes.TryGetValue(groupKey, out var size);
                mappingGroupSizes[groupKey] = size + 1;
            }
        }

        var builder = ConstantList.CreateBuilder<InstanceToRemap>();
        hasErrors = false;

        foreach (var instance in instances)
        {
            // The same key was counted in the first pass, so the indexer finds it; a count of 2
            // flags both instances even if nothing else is wrong with them.
            var hasOtherInstancesOnConstruction = TryGetMappingGroupKey(instance.Mapping, out var groupKey)
                && mappingGroupSizes[groupKey] > 1;

            if (TryFindProblem(project, instance.Mapping, hasOtherInstancesOnConstruction, out var isError))
            {
                // The OR keeps hasErrors true once any instance is an error; a later non-error
                // result cannot clear it.
                hasErrors |= isError;

                var instanceId = new ProductInstanceId(instance.InstanceId);
                builder.Add(new InstanceToRemap(instanceId, instance.Mapping.Name));
            }
        }

        // Result order follows productMappings.InstanceMappings.
        return builder.MoveToConstant();
    }

    private static bool TryGetMappingGroupKey(
        InstanceConstructionMappingData instanceMapping,
        out MappingGroupKey groupKey)
    {
        if (instanceMapping.Mapping.TryGetConstruction(out var construction))
        {
            groupKey = new MappingGroupKey(construction.Id, instanceMapping.Product);
            return true;
        }

        groupKey = default;
        return false;
    }

    /// <summary>
    /// Returns true when the instance needs remapping; isError then tells an error apart from a
    /// remap that is only advised.
    /// </summary>
    private static bool TryFindProblem(
        ProjectConstructionMappingsData project,
        InstanceConstructionMappingData instanceMapping,
        bool hasOtherInstancesOnConstruction,
        out bool isError)
    {
        if (!instanceMapping.Mapping.TryGetConstruction(out var construction))
        {
            isError = true;
            return true;
        }

        isError = false;

        // Without product mappings in the project or without a single root construction, the
        // product and shift checks are skipped and only sharing decides.
        if (TryGetRootConstruction(project, instanceMapping.Product, out var rootConstruction))
        {
            if (rootConstruction.Product != construction.Product)
            {
                isError = true;
                return true;
            }

            if (IsShifted(instanceMapping, rootConstruction, construction))
            {
                return true;
            }
        }

        return hasOtherInstancesOnConstruction;
    }

    private static bool TryGetRootConstruction(
        ProjectConstructionMappingsData project,
        ProductId productId,
        [MaybeNullWhen(false)] out RootConstructionData rootConstruction)
    {
        if (project.TryGetProductMappings(productId, out var mappings))
        {
            return mappings.TryGetSingleRootConstruction(out rootConstruction);
        }

        rootConstruction = null;
        return false;
    }

    private static bool IsShifted(
        InstanceConstructionMappingData instanceMapping,
        RootConstructionData rootConstruction,
        MappedConstructionData construction)
    {
        // The instance placement is combined with the root's placement through the * operator, and
        // the result must align with the mapped construction's placement.
        var instancePlacement = instanceMapping.Placement * rootConstruction.Placement;
        return !ConstructionPlacements.AlignsWith(instancePlacement, construction.Placement);
    }

    /// <summary>
    /// Pairs the construction's instance id with the product id, so one construction used under two
    /// products is counted as two groups.
    /// </summary>
    private readonly record struct MappingGroupKey(ProductInstanceId Construction, ProductId Product);
}
