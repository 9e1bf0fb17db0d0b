/*
 * Declares a product description that combines an Absence-wrapped leader template with a read-only
 * list of Presence-wrapped DWG view template family filters.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductDescriptionForLeadersByLeaderTemplateAdding : IProductDescription
{
    Absence<ILeaderTemplate> LeaderTemplateProductAbsence { get; }

    IReadOnlyList<Presence<IDwgViewTemplateFamilyFilter>> FamilyFilters { get; }
}
