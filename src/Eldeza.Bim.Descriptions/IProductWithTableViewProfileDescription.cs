using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Product shape with a table view profile presence and an optional product name.
/// </summary>
[ProductDescription]
public interface IProductWithTableViewProfileDescription : IProductDescription
{
    Presence<ITableViewProfile> TableViewProfilePresence { get; }

    IProductName? Name { get; }
}
