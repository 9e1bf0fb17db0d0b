using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Product shape of a stamp template: its presence, its table templates, marker cells and marker map
/// entries.
/// </summary>
[ProductDescription]
public interface IStampTemplateProductDescription : IProductDescription
{
    Presence<IStampTemplate> StampTemplatePresence { get; }

    IReadOnlyList<ITableTemplate> Roots { get; }

    IReadOnlyList<IStampTemplateMarkerCell> MarkerCells { get; }

    IReadOnlyList<IStampMarkerMapEntry> MarkerMapEntries { get; }
}
