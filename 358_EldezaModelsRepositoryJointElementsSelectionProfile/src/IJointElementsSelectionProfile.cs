using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// Base facade of the joint elements selection profiles (template products); each discipline's profile
/// family derives from it.
/// </summary>
public interface IJointElementsSelectionProfile : ITemplateProduct;
