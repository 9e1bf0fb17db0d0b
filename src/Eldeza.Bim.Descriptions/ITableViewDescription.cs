using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape of a table view: its path, its filtering families and its current table view profile.
/// </summary>
[ViewDescription]
public interface ITableViewDescription : IViewDescription
{
    IViewPath ViewPath { get; }

    IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }

    ICurrentTableViewProfile TableViewProfile { get; }
}
