using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape of a template DWG view: its graphic symbols, leaders, template leader references and
/// view parameters.
/// </summary>
[ViewDescription]
public interface ITemplateDwgViewDescription : IViewDescription
{
    IReadOnlyList<Presence<IGraphicSymbol>> GraphicSymbols { get; }

    IReadOnlyList<Presence<ILeaderBase>> Leaders { get; }

    IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences { get; }

    IDwgViewParameters DwgViewParameters { get; }
}
