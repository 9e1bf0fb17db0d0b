using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// The base of the joint elements selection profile families; each kind of profile (one per
/// engineering system) is a predefined family derived from it.
/// </summary>
public interface IJointElementsSelectionProfile : IPredefinedFamilyFacade
{
}
