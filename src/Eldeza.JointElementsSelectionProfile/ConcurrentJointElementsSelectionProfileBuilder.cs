/*
 * Turns a product's predefined facades into one normalized joint-element selection profile.
 * CollectFacades reads every facade kind once and groups it by the facade that owns it, so
 * matchers, rules, master-product filters, product filters, connection filters and property
 * filters form a tree linked by FamilyId. BuildNormalized then walks the supported element types
 * and builds one matcher per type that has matcher facades. For each matcher it builds ordered
 * rules, and each rule gets a series condition and size-based product filters. Wherever several
 * facades could supply an identifier, the one with the smallest data object id wins, which keeps
 * the output deterministic.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsSelectionProfileBuilder : IConcurrentJointElementsSelectionProfileBuilder
{
    private readonly IConcurrentJointElementsPredefinedPropertiesProvider _predefinedProperties;
    private readonly IConcurrentJointElementSizeFilterSignaturesProvider _sizeFilterSignatures;

    public ConcurrentJointElementsSelectionProfileBuilder(
        IConcurrentJointElementsPredefinedPropertiesProvider predefinedProperties,
        IConcurrentJointElementSizeFilterSignaturesProvider sizeFilterSignatures
    )
    {
        // Both providers are required; the series signature and the per-type size signatures come
        // only from them.
        Guard.ThrowIf.Argument.IsNull( predefinedProperties );
        Guard.ThrowIf.Argument.IsNull( sizeFilterSignatures );
        _predefinedProperties = predefinedProperties;
        _sizeFilterSignatures = sizeFilterSignatures;
    }
    
    public JointElementsSelectionProfileData BuildNormalized(
        IReadOnlyProduct profile,
        ConstantList<SelectionProfileJointElementType> supportedElementTypes
    )
    {
        Guard.ThrowIf.Argument.IsNull( profile );
        // The list is a struct, so a null check cannot apply; IsValid rejects a
        // default-initialized instance instead.
        Guard.ThrowIf.Argument.IsStructNotInitialized( supportedElementTypes.IsValid, nameof( supportedElementTypes ) );
        // The facades are collected once per build and passed down to every helper, so each facade
        // kind is queried from the product only once.
        var facades = CollectFacades( profile );
        var matchers = ConstantDictionary.CreateBuilder<SelectionProfileJointElementType, JointElementMatcher>( 0 );
        foreach ( var elementType in supportedElementTypes )
        {
            // A lookup reports no key for a type without matcher facades. Skipping such a type
            // matters because CreateMatcher would otherwise fail in ChooseMatcherId when it picks
            // the smallest id from an empty set.
            if ( !facades.MatchersByElementType.Contains( elementType ) )
                // Skip an optional joint element group if a corresponding matcher is not defined:
                continue;
            var matcher = CreateMatcher( elementType, facades );
            matchers.Add( elementType, matcher );
        }

        return new JointElementsSelectionProfileData(
            profile.Id, profile.GetProductName(), profile.GetProductCatalog(), matchers.MoveToConstant()
        );
    }

    /// <summary>
    /// Each lookup is keyed by the owning facade's FamilyId. A key with no entries yields an empty
    /// sequence, so a facade whose owner is absent is never reached.
    /// </summary>
    private static ProfileFacades CollectFacades( IReadOnlyProduct profile )
    {
        var matchersByElementType = profile.GetPredefinedFacades<IJointElementProductMatcher>().ToLookup( matcher => matcher.JointElementType );
        var rulesByMatcher =
            profile.GetPredefinedFacades<IJointElementSelectionRule>().ToLookup( rule => rule.OwningProductMatcherId );
        var masterProductMatchingFiltersByRule = profile.GetPredefinedFacades<IJointElementMasterProductMatchingFilter>()
            .ToLookup( filter => filter.OwningSelectionRuleId );
        var productFiltersByRule =
            profile.GetPredefinedFacades<IJointElementProductFilter>().ToLookup( filter => filter.OwningSelectionRuleId );
        var connectionFiltersByProductFilter =
            profile.GetPredefinedFacades<IJointElementConnectionFilter>().ToLookup( filter => filter.OwningProductFilterId );
        var propertyFiltersByConnectionFilter = profile.GetPredefinedFacades<IJointElementFamilyPropertyFilter>()
            .ToLookup( filter => filter.OwningFilterId );
        return new ProfileFacades(
            matchersByElementType,
            rulesByMatcher,
            masterProductMatchingFiltersByRule,
            productFiltersByRule,
            connectionFiltersByProductFilter,
            propertyFiltersByConnectionFilter
        );
    }

    private JointElementMatcher CreateMatcher(
        SelectionProfileJointElementType elementType,
        ProfileFacades facades
    )
    {
        // The signatures are fetched once per element type and shared by all of its rules; they
        // decide which property filters count as size filters.
        var sizeFilterSignatures = _sizeFilterSignatures.GetSizeFilterSignaturesOrThrow( elementType );
        var sortedRuleFacades = GetOrderedRuleFacades( elementType, facades );
        // ToConstantList keeps the order produced by GetOrderedRuleFacades.
        var rules = sortedRuleFacades.ToConstantList( rule => CreateRule( rule, sizeFilterSignatures, facades ) );
        var matcherId = ChooseMatcherId( facades.MatchersByElementType[elementType] );
        return new JointElementMatcher( matcherId, rules );
    }

    private static List<IJointElementSelectionRule> GetOrderedRuleFacades(
        SelectionProfileJointElementType elementType,
        ProfileFacades facades
    )
    {
        // The rules of every matcher facade of this type are merged, so several matcher facades of
        // one type still yield a single matcher.
        var ruleFacades = facades.MatchersByElementType[elementType].SelectMany(
            matcher => facades.RulesByMatcher[matcher.FamilyId]
        ).ToList();
        // Rules sort by serial number, and ties are broken by data object id, so the order is
        // deterministic even though List.Sort is unstable. For example, (serial 1, id 7), (1, 3),
        // (2, 5) sort as (1, 3), (1, 7), (2, 5).
        ruleFacades.Sort(
            ( left, right ) =>
            {
                var orderInRuleSet = left.SerialNumberInProductMatcher.CompareTo( right.SerialNumberInProductMatcher );
                return orderInRuleSet != 0 ? orderInRuleSet : left.FamilyId.DataObjectId.Id.CompareTo( right.FamilyId.DataObjectId.Id );
            }
        );
        return ruleFacades;
    }

    private JointElementSelectionRule CreateRule(
        IJointElementSelectionRule rule,
        ConstantList<JointElementConnectionSizeFilterSignature> sizeFilterSignatures,
        ProfileFacades facades
    )
    {
        // The rule id reuses the rule facade's FamilyId, and the condition set always holds
        // exactly one series condition.
        return new JointElementSelectionRule(
            new JointElementSelectionRuleId( rule.FamilyId ),
            rule.MasterProductId,
            ConstantSet.Create( CreateSeriesMatchingCondition( rule, facades ) ),
            CreateProductFilters( rule, sizeFilterSignatures, facades )
        );
    }

    private JointElementMasterProductMatchingCondition CreateSeriesMatchingCondition(
        IJointElementSelectionRule rule,
        ProfileFacades facades
    )
    {
        var seriesSignature = _predefinedProperties.SeriesMatchingConditionSignature;
        // Only master-product filters matching the series signature count. If none match, the id
        // is null, but the condition still carries the signature.
        var seriesFilterId = GetSmallestIdOrNull(
            facades.MasterProductMatchingFiltersByRule[rule.FamilyId]
                .Where( filter => IsSameSignature( filter, seriesSignature ) )
                .Select( filter => filter.FamilyId )
        );
        JointElementMasterProductMatchingConditionId? conditionId =
            seriesFilterId is not { } filterId ? null : new JointElementMasterProductMatchingConditionId( filterId );
        return new JointElementMasterProductMatchingCondition(
            conditionId,
            seriesSignature
        );
    }

    private static bool IsSameSignature(
        IJointElementMasterProductMatchingFilter filter,
        JointElementMasterProductMatchingConditionSignature signature
    )
    {
        // A filter matches only when the facade, the property and the comparison operator all
        // equal the signature's.
        return
            filter.FamilyFacadeIdToMatch == signature.FamilyFieldId.FacadeId &&
            filter.PropertyIdToMatch == signature.FamilyFieldId.PropertyId &&
            filter.ComparisonOperator == signature.Operator;
    }

    private static ConstantSet<JointElementProductFilter> CreateProductFilters(
        IJointElementSelectionRule rule,
        ConstantList<JointElementConnectionSizeFilterSignature> sizeFilterSignatures,
        ProfileFacades facades
    )
    {
        // Connection filters from all of the rule's product filters are pooled and grouped by
        // connection point tag.
        var connectionFiltersByTag = facades.ProductFiltersByRule[rule.FamilyId]
            .SelectMany( productFilter => facades.ConnectionFiltersByProductFilter[productFilter.FamilyId] )
            .ToLookup( connectionFilter => connectionFilter.ConnectionPointTag );
        // ReadSizeFilters drops filters outside the element type's signatures and filters without
        // a readable length, so each group here holds only usable size filters.
        var sizeFiltersBySignature = connectionFiltersByTag.SelectMany(
                connectionFilters => connectionFilters.SelectMany(
                    connectionFilter => ReadSizeFilters( connectionFilter, sizeFilterSignatures, facades )
                )
            )
            .ToLookup( sizeFilter => sizeFilter.Signature );
        // The smallest product filter id represents the rule; it is null when the rule has no
        // product filters.
        var productFilterFamilyId =
            GetSmallestIdOrNull( facades.ProductFiltersByRule[rule.FamilyId].Select( filter => filter.FamilyId ) );
        JointElementProductFilterId? productFilterId =
            productFilterFamilyId is not { } familyId ? null : new JointElementProductFilterId( familyId );
        var existingSizeFilterIds = new JointElementExistingSizeFilterIds(
            productFilterId,
            ChooseConnectionFilterIds( connectionFiltersByTag ),
            ChoosePropertyFilterIds( sizeFiltersBySignature )
        );
        var strictestSizes = ResolveStrictestSizes( sizeFiltersBySignature );
        return JointElementConnectionSizeFilters.CreateProductFilters( sizeFilterSignatures, strictestSizes, existingSizeFilterIds );
    }

    private static IEnumerable<SizeFilterFamily> ReadSizeFilters(
        IJointElementConnectionFilter connectionFilter,
        ConstantList<JointElementConnectionSizeFilterSignature> sizeFilterSignatures,
        ProfileFacades facades
    )
    {
        // This is a lazy iterator; it runs only when the caller's ToLookup enumerates it.
        foreach ( var sizeFilter in facades.PropertyFiltersByConnectionFilter[connectionFilter.FamilyId] )
        {
            var signature = JointElementConnectionSizeFilters.SignatureOf( connectionFilter, sizeFilter );
            // Both tests must pass: the signature must be one of the element type's supported
            // ones, and the condition must yield a length.
            if ( sizeFilterSignatures.Contains( signature ) && JointElementConnectionSizeFilters.TryGetLength(
                    sizeFilter.PropertyFilterCondition, out var length
                ) )
                yield return new SizeFilterFamily( sizeFilter.FamilyId, signature, length );
        }
    }

    private static ConstantDictionary<JointElementConnectionSizeBound, Length> ResolveStrictestSizes(
        ILookup<JointElementConnectionSizeFilterSignature, SizeFilterFamily> sizeFiltersBySignature
    )
    {
        var builder = ConstantDictionary.CreateBuilder<JointElementConnectionSizeBound, Length>( 0 );
        // Results are keyed by bound rather than by signature, so signatures that share a bound
        // collapse into one entry.
        foreach ( var signatureGroup in sizeFiltersBySignature )
        {
            var bound = signatureGroup.Key.Bound;
            // The first length for a bound is stored as is, and each later one is folded in with
            // GetStrictest. Lengths a, b, c end as GetStrictest(GetStrictest(a, b), c).
            foreach ( var sizeFilter in signatureGroup )
                builder[bound] = builder.TryGetValue( bound, out var existing )
                    ? bound.GetStrictest( existing, sizeFilter.Length )
                    : sizeFilter.Length;
        }

        return builder.MoveToConstant();
    }

    private static ConstantDictionary<ConnectionPointTag, JointElementConnectionFilterId> ChooseConnectionFilterIds(
        ILookup<ConnectionPointTag, IJointElementConnectionFilter> connectionFiltersByTag
    )
    {
        // ILookup.Count is the number of tags, and each group is non-empty, so GetSmallestId below
        // cannot fail.
        var builder = ConstantDictionary.CreateBuilder<ConnectionPointTag, JointElementConnectionFilterId>( connectionFiltersByTag.Count );
        foreach ( var tagGroup in connectionFiltersByTag )
        {
            var familyId = GetSmallestId( tagGroup.Select( filter => filter.FamilyId ) );
            builder.Add( tagGroup.Key, new JointElementConnectionFilterId( familyId ) );
        }

        return builder.MoveToConstant();
    }

    private static ConstantDictionary<JointElementConnectionSizeFilterSignature, JointElementFamilyPropertyFilterId>
        ChoosePropertyFilterIds(
            ILookup<JointElementConnectionSizeFilterSignature, SizeFilterFamily> sizeFiltersBySignature
        )
    {
        var builder =
            ConstantDictionary.CreateBuilder<JointElementConnectionSizeFilterSignature, JointElementFamilyPropertyFilterId>(
                sizeFiltersBySignature.Count
            );
        foreach ( var signatureGroup in sizeFiltersBySignature )
        {
            // Every signature group holds at least one size filter, so a smallest id always
            // exists.
            var familyId = GetSmallestId( signatureGroup.Select( sizeFilter => sizeFilter.FamilyId ) );
            builder.Add( signatureGroup.Key, new JointElementFamilyPropertyFilterId( familyId ) );
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// This is only reached for element types that passed the Contains check, so the sequence is
    /// never empty.
    /// </summary>
    private static JointElementMatcherId ChooseMatcherId( IEnumerable<IJointElementProductMatcher> jointElementProductMatchers )
    {
        var smallestFamilyId = GetSmallestId(
            jointElementProductMatchers.Select( matcher => matcher.FamilyId )
        );
        return new JointElementMatcherId( smallestFamilyId );
    }

    private static FamilyId GetSmallestId( IEnumerable<FamilyId> familyIds )
    {
        var smallestId = GetSmallestIdOrNull( familyIds );
        // An empty input is an invariant failure rather than a null result.
        Guard.ThrowIf.Invariant.Failed( smallestId.HasValue, "No family identifiers to choose the smallest one from." );
        return smallestId.Value;
    }

    private static FamilyId? GetSmallestIdOrNull( IEnumerable<FamilyId> familyIds )
    {
        FamilyId? smallestId = null;
        foreach ( var familyId in familyIds )
        {
            // A strict less-than keeps the first of equal ids. For ids 5, 3, 3, the result becomes
            // 5, then the first 3, and the second 3 is skipped.
            if ( smallestId is { } existingId && !( familyId.DataObjectId.Id < existingId.DataObjectId.Id ) )
                continue;
            smallestId = familyId;
        }

        return smallestId;
    }

    /// <summary>
    /// Groups each facade kind by the FamilyId of its owner, which makes the lookups the edges of
    /// the matcher, rule and filter tree.
    /// </summary>
    private sealed record ProfileFacades(
        ILookup<SelectionProfileJointElementType, IJointElementProductMatcher> MatchersByElementType,
        ILookup<FamilyId, IJointElementSelectionRule> RulesByMatcher,
        ILookup<FamilyId, IJointElementMasterProductMatchingFilter> MasterProductMatchingFiltersByRule,
        ILookup<FamilyId, IJointElementProductFilter> ProductFiltersByRule,
        ILookup<FamilyId, IJointElementConnectionFilter> ConnectionFiltersByProductFilter,
        ILookup<FamilyId, IJointElementFamilyPropertyFilter> PropertyFiltersByConnectionFilter
    );

    /// <summary>
    /// Pairs a property filter's id with its signature and parsed length, so one read serves both
    /// the id choice and the strictest-size resolution.
    /// </summary>
    private readonly record struct SizeFilterFamily(
        FamilyId FamilyId,
        JointElementConnectionSizeFilterSignature Signature,
        Length Length
    );
}
