using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// One selection rule of a product matcher: its place in the matcher's order and the master product whose fields its conditions compare.
/// </summary>
[PredefinedFamily("8F27A4D1-0B63-4E59-B8C2-1A9E5D3F6C24", "JointElementSelectionRule")]
public interface IJointElementSelectionRule : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    [PropertySerializedType(typeof(InstanceId))]
    [FamilyProperty(nameof(OwningProductMatcherId), nameof(OwningProductMatcherId), "JointElementSelectionRule", PropertyEditMode.Hidden)]
    FamilyId OwningProductMatcherId { get; }

    [FamilyProperty(nameof(SerialNumberInProductMatcher), nameof(SerialNumberInProductMatcher), "JointElementSelectionRule", PropertyEditMode.Hidden)]
    int SerialNumberInProductMatcher { get; }

    [PropertySerializedType(typeof(RepositoryObjectId))]
    [FamilyProperty(nameof(MasterProductId), nameof(MasterProductId), "JointElementSelectionRule", PropertyEditMode.Hidden)]
    ProductId MasterProductId { get; }
}
