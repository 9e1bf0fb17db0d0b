/*
 * Builds and reads connection size filters. A signature identifies a size filter by connection
 * point tag, family field and operator, and it is built the same way from the profile data types
 * and from the repository interfaces so both can be compared. TryGetLength reads a condition's
 * length back. CreateProductFilters rebuilds one product filter from signatures and sizes keyed by
 * bound, reusing stored ids through JointElementExistingSizeFilterIds.
 */
using Eldeza.CommonValueObjects;
using Eldeza.HVAC.ValueObjects;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.JointElementsSelectionProfile;

internal static class JointElementConnectionSizeFilters
{
    /// <summary>
    /// The reference value is not part of the signature, so filters that differ only in their
    /// length share one.
    /// </summary>
    public static JointElementConnectionSizeFilterSignature SignatureOf(
        JointElementConnectionFilter connectionFilter,
        JointElementFamilyPropertyFilter propertyFilter)
    {
        Guard.ThrowIf.Argument.IsNull(connectionFilter);
        Guard.ThrowIf.Argument.IsNull(propertyFilter);

        return new JointElementConnectionSizeFilterSignature(
            connectionFilter.ConnectionPointTag,
            propertyFilter.FamilyFieldId,
            propertyFilter.Condition.Operator);
    }

    /// <summary>
    /// The FamilyFieldId is formed from the facade id and property id so it lines up with the
    /// data-type overload.
    /// </summary>
    public static JointElementConnectionSizeFilterSignature SignatureOf(
        ModelsRepository.JointElementsSelectionProfile.IJointElementConnectionFilter connectionFilter,
        ModelsRepository.JointElementsSelectionProfile.IJointElementFamilyPropertyFilter propertyFilter)
    {
        Guard.ThrowIf.Argument.IsNull(connectionFilter);
        Guard.ThrowIf.Argument.IsNull(propertyFilter);

        return new JointElementConnectionSizeFilterSignature(
            connectionFilter.ConnectionPointTag,
            new FamilyFieldId(propertyFilter.FamilyFacadeId, propertyFilter.PropertyId),
            propertyFilter.PropertyFilterCondition.Operator);
    }

    /// <summary>
    /// Only a constant whose declared Type is exactly Length is accepted; any other type gives
    /// false and a default length.
    /// </summary>
    public static bool TryGetLength(
        JointElementPropertyFilterCondition condition,
        [MaybeNullWhen(false)] out Length length)
    {
        Guard.ThrowIf.Argument.IsNull(condition);

        var constantValue = condition.ReferenceValue.ConstantValue;
        if (constantValue.Type != typeof(Length))
        {
            length = default;
            return false;
        }

        length = (Length)constantValue.Value;
        return true;
    }

    public static ConstantSet<JointElementProductFilter> CreateProductFilters(
        ConstantList<JointElementConnectionSizeFilterSignature> sizeFilterSignatures,
        ConstantDictionary<JointElementConnectionSizeBound, Length> sizes,
        JointElementExistingSizeFilterIds existingIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sizeFilterSignatures.IsValid, nameof(sizeFilterSignatures));
        Guard.ThrowIf.Argument.IsStructNotInitialized(sizes.IsValid, nameof(sizes));
        Guard.ThrowIf.Argument.IsNull(existingIds);

        // With no sizes the result is an empty set, which the rules matcher treats as no
        // connection restriction.
        if (sizes.Count == 0)
        {
            return ConstantSet<JointElementProductFilter>.Empty;
        }

        // Duplicate tags collapse, giving one connection filter per tag; signatures (A, f1, >=),
        // (A, f2, <=), (B, f1, >=) yield filters for A and B, with A holding up to two property
        // filters.
        var tags = sizeFilterSignatures.ToConstantSet(signature => signature.ConnectionPointTag);
        var connectionFilters = tags.ToConstantSet(
            connectionPointTag => CreateConnectionFilter(connectionPointTag, sizeFilterSignatures, sizes, existingIds));

        // The product filter takes the stored id, which is null when none exists.
        return ConstantSet.Create(new JointElementProductFilter(existingIds.ProductFilterId, connectionFilters));
    }

    private static JointElementConnectionFilter CreateConnectionFilter(
        ConnectionPointTag connectionPointTag,
        ConstantList<JointElementConnectionSizeFilterSignature> sizeFilterSignatures,
        ConstantDictionary<JointElementConnectionSizeBound, Length> sizes,
        JointElementExistingSizeFilterIds existingIds)
    {
        var propertyFilters = ConstantSet.CreateBuilder<JointElementFamilyPropertyFilter>();
        foreach (var sizeFilterSignature in sizeFilterSignatures)
        {
            // A signature contributes only when its bound has a size, so a tag whose bounds all
            // lack sizes gets a connection filter with no property filters, and that filter
            // matches whenever the tag has an instance.
            if (sizeFilterSignature.ConnectionPointTag == connectionPointTag &&
                sizes.TryGetValue(sizeFilterSignature.Bound, out var length))
            {
                propertyFilters.Add(CreatePropertyFilter(
                    existingIds.GetPropertyFilterIdOrNull(sizeFilterSignature),
                    sizeFilterSignature,
                    length));
            }
        }

        return new JointElementConnectionFilter(
            existingIds.GetConnectionFilterIdOrNull(connectionPointTag),
            connectionPointTag,
            propertyFilters.MoveToConstant());
    }

    private static JointElementFamilyPropertyFilter CreatePropertyFilter(
        JointElementFamilyPropertyFilterId? id,
        JointElementConnectionSizeFilterSignature signature,
        Length length)
    {
        // The length is stored with typeof(Length), so TryGetLength accepts it back and the
        // matcher selects the Length comparator.
        var condition = new JointElementPropertyFilterCondition(
            new JointElementReferenceValue(new TypedObject(length, typeof(Length))),
            signature.Operator);

        return new JointElementFamilyPropertyFilter(
            id,
            signature.FieldId,
            condition);
    }
}
