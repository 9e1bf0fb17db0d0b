using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Registers the sheet, the stamps and the path in this order; CreateFromMembers depends on
/// these indexes.
/// </summary>
[ViewDescription]
public interface ISheetWithMainStampPresencesDescription : IViewDescription
{
    Presence<IDocumentationSheet> DocumentationSheetPresence { get; }

    IReadOnlyList<Presence<IMainStamp>> MainStampPresences { get; }

    IViewPath Path { get; }
}
