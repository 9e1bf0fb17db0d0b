using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// A documentation sheet with its stamps and the tables placed in them (what the stamp numbering,
/// the stamp checks and the stamp parts of a sheet are built from).
/// </summary>
[ViewDescription]
public interface ISheetWithStampsDescription : IViewDescription
{
    Presence<IDocumentationSheet> DocumentationSheetPresence { get; }

    IReadOnlyList<IStamp> Stamps { get; }

    IReadOnlyList<ITableInStamp> TablesInStamps { get; }
}
