using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Facade of a family that filters the products a view template applies to; such families may stand
/// inside a template product.
/// </summary>
public interface IDwgViewTemplateFilteringFamily : IPredefinedFamilyFacade;
