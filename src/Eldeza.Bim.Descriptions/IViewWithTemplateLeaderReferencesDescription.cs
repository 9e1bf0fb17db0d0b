/*
 * View shape with only the list of the view's template leader references, the same list a template
 * DWG view description carries.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface IViewWithTemplateLeaderReferencesDescription : IViewDescription
{
    IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences { get; }
}
