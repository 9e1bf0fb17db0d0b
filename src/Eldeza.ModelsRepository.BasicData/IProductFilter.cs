using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family by which products are filtered.
/// </summary>
public interface IProductFilter : IPredefinedFamilyFacade;
