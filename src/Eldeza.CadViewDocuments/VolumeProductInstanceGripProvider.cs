/*
 * Collects grips for a product instance from its drawable families and records the ids of its axis
 * and space connection point families, returning both in one ViewRepresentationGripPack. Each call
 * makes a fresh provider, so the id builder belongs to one call. The grip sequence is lazy and
 * fills the builder only while it is enumerated, which is why GetGrips materialises the grip list
 * before moving the builder into a constant set.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.CadViewDocuments;

internal sealed partial class VolumeProductInstanceGripProvider
{
    /// <summary>
    /// Starts empty with capacity 0 and is filled while the grip sequence is enumerated.
    /// </summary>
    private ConstantSet<InstanceId>.Builder _allowedDrawableFamiliesRepresentations;

    private VolumeProductInstanceGripProvider()
    {
        _allowedDrawableFamiliesRepresentations = ConstantSet.CreateBuilder<InstanceId>(0);
    }

    internal static ViewRepresentationGripPack GetGrips(IProductInstanceData data, TransformationMatrix transformation)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(transformation);

        var provider = new VolumeProductInstanceGripProvider();
        // Arguments evaluate left to right, so ToConstantList runs GetOwnGrips and fills the set
        // before MoveToConstant freezes it; swapping them would freeze the still empty builder.
        return new ViewRepresentationGripPack(provider.GetSubGrips(data, transformation).ToConstantList(), provider._allowedDrawableFamiliesRepresentations.MoveToConstant());
    }

    private IEnumerable<InstanceGrip> GetSubGrips(IProductInstanceData data, TransformationMatrix transformation)
    {
        foreach (var subGrip in GetOwnGrips(data, transformation))
        {
            yield return subGrip;
        }
    }

    private IEnumerable<InstanceGrip> GetOwnGrips(IProductInstanceData data, TransformationMatrix transformation)
    {
        // Runs when the GetSubGrips iterator first advances, before any grip is yielded.
        _allowedDrawableFamiliesRepresentations.AddRange(data.DrawableFamiliesData
            .Where(f => f.IsEntryOfDrawableFamilyData<IAxis>()
            || f.IsEntryOfDrawableFamilyData<ISpaceConnectionPoint>())
            .Select(f => f.Id));
        // At most one grip per family; families for which GetGripFromFamilyData returns null are
        // dropped.
        return data.DrawableFamiliesData.Select(f =>
            GetGripFromFamilyData(f, transformation)).WhereNotNull();
    }

    private static Position3D? ExtractTranslationOrDefault(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceGrip>> spaceGripCacheEntry)
    {
        // Returns null when the entry has no data, its family cache is null, or that cache has no
        // data; otherwise the family transformation's translation.
        if (!spaceGripCacheEntry.TryGetData(out var data) ||
            data.FamilyCache is null ||
            !data.FamilyCache.TryGetData(out var familyData))
        {
            return null;
        }

        return familyData.Transformation.Translation;
    }
}
