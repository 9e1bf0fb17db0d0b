using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile.Ventilation;

/// <summary>
/// The ventilation joint elements selection profile: the one family a ventilation profile product holds, which makes
/// the product a profile of the ventilation type.
/// </summary>
[PredefinedFamily("7D3F1A52-9C4E-4B8A-A1E6-2F5B8C0D9E47", "VentilationJointElementsSelectionProfile")]
public interface IVentilationJointElementsSelectionProfile : IJointElementsSelectionProfile, ISingleFamilyFacade
{
}
