/*
 * Declares a predefined family facade whose two hidden properties tie a connection filter to its
 * owning product filter and name the connection point it tests.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// A product filter's test of the connection point with the given tag.
/// </summary>
[PredefinedFamily("E9C25B14-7F3A-4A86-B0D1-3C7E9F2A5B61", "JointElementConnectionFilter")]
public interface IJointElementConnectionFilter : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// Read as FamilyId but stored as InstanceId, so its description is built from the InstanceId
    /// type definition.
    /// </summary>
    [PropertySerializedType(typeof(InstanceId))]
    [FamilyProperty(nameof(OwningProductFilterId), nameof(OwningProductFilterId), "JointElementConnectionFilter", PropertyEditMode.Hidden)]
    FamilyId OwningProductFilterId { get; }

    /// <summary>
    /// Without PropertySerializedType, this is described by ConnectionPointTag's own type
    /// definition.
    /// </summary>
    [FamilyProperty(nameof(ConnectionPointTag), nameof(ConnectionPointTag), "JointElementConnectionFilter", PropertyEditMode.Hidden)]
    ConnectionPointTag ConnectionPointTag { get; }
}
