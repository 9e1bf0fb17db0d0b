using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Facade of a view family that excludes one product instance from getting the graphic symbol of the
/// view's template.
/// </summary>
[PredefinedFamily("0394b2b7-c03c-474f-956c-2ed7abf2ea4c", "ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate")]
public interface IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate : IProductInstanceExcludeFromApplyingFamilyByViewTemplate, IMultipleFamilyFacade;
