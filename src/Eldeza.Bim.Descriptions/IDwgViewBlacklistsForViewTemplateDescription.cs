/*
 * Declares a view description interface with three additions to IViewDescription: a Presence of
 * the current DWG view template and two read-only lists of product instance exclusions.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ViewDescription]
    public interface IDwgViewBlacklistsForViewTemplateDescription : IViewDescription
    {
        Presence<ICurrentDwgViewTemplate>                                   CurrentDwgViewTemplatePresence                {  get;  }
        /// <summary>
        /// The two exclusion lists are kept apart by element type, one for leaders and one for
        /// graphic symbols; consumers get ordered, indexed access without mutation.
        /// </summary>
        IReadOnlyList<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>      ProductInstanceExcludeFromApplyingLeadersByViewTemplates      {  get;  }
        IReadOnlyList<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate> ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates {  get;  }
    }
}
