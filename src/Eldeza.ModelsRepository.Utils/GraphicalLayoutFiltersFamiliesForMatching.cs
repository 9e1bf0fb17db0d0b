/*
 * Checks a set of required families against several filters, where each filter family id maps to
 * the family facade ids it contains, and reports which required ids each filter lacks. Matching
 * and reporting share CollectMismatchIds, which compares every filter against the required set.
 * DoesMatchRequiredFamilies only counts that result, while GetFamilyMismatchesInfo turns it into
 * named, ordered entries through the repository. The map is set at construction and never changed.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.ModelsRepository.Utils;

internal sealed class GraphicalLayoutFiltersFamiliesForMatching : IFamiliesForMatching
{
    /// <summary>
    /// Each read builds a new instance over an empty map. With no filters there are no mismatches,
    /// so DoesMatchRequiredFamilies returns true for any input.
    /// </summary>
    public static GraphicalLayoutFiltersFamiliesForMatching Empty =>
        new(ConstantDictionary<FamilyId, ConstantSet<FamilyFacadeId>>.Empty);

    public GraphicalLayoutFiltersFamiliesForMatching(
        ConstantDictionary<FamilyId, ConstantSet<FamilyFacadeId>> familiesByFilterId
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(familiesByFilterId.IsValid);
        _familiesByFilterId = familiesByFilterId;
    }

    /// <summary>
    /// Unions the facade ids of all filters, so an id present in several filters appears once in
    /// the result.
    /// </summary>
    public ConstantSet<FamilyFacadeId> ToConstantSet()
    {
        var builder = ConstantSet.CreateBuilder<FamilyFacadeId>( 0 );
        foreach ( var (_, families) in _familiesByFilterId )
            builder.AddRangeReadOnly( families );

        return builder.MoveToConstant();
    }

    public bool DoesMatchRequiredFamilies(ConstantSet<FamilyFacadeId> requiredFamilies)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(requiredFamilies.IsValid);
        return CollectMismatchIds(requiredFamilies).Count == 0;
    }

    public ConstantList<FamiliesMismatchInfo> GetFamilyMismatchesInfo(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct requiredFamiliesSource,
        ConstantSet<FamilyFacadeId> requiredFamilies
        )
    {
        Guard.ThrowIf.Argument.IsNull(requiredFamiliesSource);
        Guard.ThrowIf.Argument.IsStructNotInitialized(requiredFamilies.IsValid);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        var mismatchesByFilterId = CollectMismatchIds( requiredFamilies );
        return GetSortedFamiliesMismatchInfosByIds( readAccess, requiredFamiliesSource, mismatchesByFilterId );
    }

    private ConstantList<FamiliesMismatchInfo> GetSortedFamiliesMismatchInfosByIds(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct requiredFamiliesSource,
        ReadOnlyDictionary<FamilyId, IReadOnlyList<FamilyFacadeId>> mismatchesByFilterId
    )
    {
        // The capacity is an upper bound, since filters can be skipped below.
        var mismatchesInfos = new List<(FamiliesMismatchInfo info, int filterSerialNumberInGraphicalLayoutMatcher)>(
            mismatchesByFilterId.Count
        );

        // Filters the repository cannot find are skipped without error, while a found family that
        // is not a view template instance filter throws InvalidOperationException.
        foreach ( var (filterFamilyId, familyIdsNotPresented) in mismatchesByFilterId )
        {
            if ( !readAccess.TryGetPredefinedFamily(filterFamilyId, out var predefinedFamily) )
                continue;

            if ( !predefinedFamily.TryCast(out IDwgViewTemplateInstanceFilter filterFamily) )
                Guard.ThrowHelper.ThrowInvalidOperationException( "Unexpected type of filterFamily" );

            var filterName = filterFamily.Name;
            var familyNames = FamilyNamesCollector.CollectSortedFamilyNames(
                requiredFamiliesSource, familyIdsNotPresented
                );
            // A filter whose missing ids yield no names adds no entry.
            if ( familyNames.Count <= 0 )
                continue;

            var mismatchInfo = new FamiliesMismatchInfo( filterName, familyNames );
            mismatchesInfos.Add( ( mismatchInfo, filterFamily.SerialNumberInGraphicalLayoutMatcher ) );
        }

        // Entries are ordered by each filter's serial number in the graphical layout matcher.
        // OrderBy is stable, so filters with equal numbers keep the dictionary's iteration order.
        return mismatchesInfos.OrderBy( m => m.filterSerialNumberInGraphicalLayoutMatcher ).Select( m => m.info )
                              .ToConstantList();
    }

    /// <summary>
    /// For filters A = {1, 2} and B = {2} with required {1, 2}, A is left out and B maps to [1];
    /// only filters missing at least one required id get an entry.
    /// </summary>
    private ReadOnlyDictionary<FamilyId, IReadOnlyList<FamilyFacadeId>> CollectMismatchIds(
        ConstantSet<FamilyFacadeId> requiredFamilies
    )
    {
        var mismatches = new Dictionary<FamilyId, IReadOnlyList<FamilyFacadeId>>();
        foreach ( var (filterFamilyId, presentedInFilterFamilies) in _familiesByFilterId )
        {
            var missingRequiredIds = GetMissingRequiredIds( requiredFamilies, presentedInFilterFamilies );
            if ( missingRequiredIds.Any() )
                mismatches.Add( filterFamilyId, missingRequiredIds );
        }

        return mismatches;
    }

    /// <summary>
    /// Missing ids keep the iteration order of requiredIds, and an empty required set yields an
    /// empty list for every filter.
    /// </summary>
    private static IReadOnlyList<FamilyFacadeId> GetMissingRequiredIds(
        ConstantSet<FamilyFacadeId> requiredIds,
        ConstantSet<FamilyFacadeId> presentIds
    )
    {
        var missingRequiredIds = new List<FamilyFacadeId>();

        foreach ( var familyId in requiredIds )
        {
            if ( !presentIds.Contains(familyId) )
                missingRequiredIds.Add( familyId );
        }

        return missingRequiredIds;
    }

    private readonly ConstantDictionary<FamilyId, ConstantSet<FamilyFacadeId>> _familiesByFilterId;
}
