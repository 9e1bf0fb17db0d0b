using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of the family that marks its product as deprecated: adding it deprecates the product,
/// removing it restores the product.
/// </summary>
public interface IDeprecatedObject : ISingleFamilyFacade;
