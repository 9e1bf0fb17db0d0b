using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of the family that marks its product as deprecated: adding it deprecates the product,
/// removing it restores the product.
/// </summary>
[PredefinedFamily("{C538E0A0-EB33-4A57-98FE-396F438EBE88}", "DeprecatedObject")]
public interface IDeprecatedObject : ISingleFamilyFacade;
