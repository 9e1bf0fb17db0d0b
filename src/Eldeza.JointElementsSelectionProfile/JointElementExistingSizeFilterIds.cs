using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Holds the ids of size filters that are already stored, keyed by tag and by signature, so that
/// rebuilt filters keep their identity. A lookup that finds nothing returns null, which the filter
/// builders pass on as the id of a new filter.
/// </summary>
internal sealed class JointElementExistingSizeFilterIds
{
    /// <summary>
    /// No product filter id and empty maps, so every lookup returns null and every filter is built
    /// without a stored id.
    /// </summary>
    public static readonly JointElementExistingSizeFilterIds None = new(
        null,
        ConstantDictionary<ConnectionPointTag, JointElementConnectionFilterId>.Empty,
        ConstantDictionary<JointElementConnectionSizeFilterSignature, JointElementFamilyPropertyFilterId>.Empty);

    private readonly ConstantDictionary<ConnectionPointTag, JointElementConnectionFilterId> _connectionFilterIds;
    /// <summary>
    /// Keyed by signature, which leaves out the length, so a property filter keeps its id when only
    /// its size changes.
    /// </summary>
    private readonly ConstantDictionary<JointElementConnectionSizeFilterSignature, JointElementFamilyPropertyFilterId> _propertyFilterIds;

    public JointElementExistingSizeFilterIds(
        JointElementProductFilterId? productFilterId,
        ConstantDictionary<ConnectionPointTag, JointElementConnectionFilterId> connectionFilterIds,
        ConstantDictionary<JointElementConnectionSizeFilterSignature, JointElementFamilyPropertyFilterId> propertyFilterIds)
    {
        // Default, uninitialized dictionaries are rejected, so the maps can be read without
        // further checks.
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionFilterIds.IsValid, nameof(connectionFilterIds));
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertyFilterIds.IsValid, nameof(propertyFilterIds));

        ProductFilterId = productFilterId;
        _connectionFilterIds = connectionFilterIds;
        _propertyFilterIds = propertyFilterIds;
    }

    /// <summary>
    /// Null when no product filter is stored yet.
    /// </summary>
    public JointElementProductFilterId? ProductFilterId { get; }

    /// <summary>
    /// The stored connection filter of the tag; null when none is stored.
    /// </summary>
    public JointElementConnectionFilterId? GetConnectionFilterIdOrNull(ConnectionPointTag connectionPointTag)
    {
        return _connectionFilterIds.TryGetValue(connectionPointTag, out var id) ? id : null;
    }

    /// <summary>
    /// The stored size filter of the signature; null when none is stored.
    /// </summary>
    public JointElementFamilyPropertyFilterId? GetPropertyFilterIdOrNull(JointElementConnectionSizeFilterSignature signature)
    {
        return _propertyFilterIds.TryGetValue(signature, out var id) ? id : null;
    }
}
