using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape of a view that takes graphic symbols and leaders from its current DWG view template: the template it
/// points at, its blanket objects, the instances excluded from the template's leaders and graphic symbols, and its
/// (isometric) view parameters.
/// </summary>
[ViewDescription]
public interface IViewForAddingObjectsByViewTemplateDescription : IViewDescription
{
    ICurrentDwgViewTemplate CurrentDwgViewTemplate { get; }

    IReadOnlyList<IBlanketObject> BlanketObjects { get; }

    IReadOnlyList<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>
        ProductInstanceExcludeFromApplyingLeadersByViewTemplates { get; }

    IReadOnlyList<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>
        ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates { get; }

    IIsometricDwgViewParameters? IsometricDwgViewParameters { get; }

    IDwgViewParameters DwgViewParameters { get; }
}
