using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Facade of a view family that excludes one product instance from getting leaders of the view's
/// template.
/// </summary>
[PredefinedFamily("561b0ae9-1807-468c-8d1a-0c9af9a45d09", "ProductInstanceExcludeFromApplyingLeadersByViewTemplate")]
public interface IProductInstanceExcludeFromApplyingLeadersByViewTemplate : IProductInstanceExcludeFromApplyingFamilyByViewTemplate, IMultipleFamilyFacade;
