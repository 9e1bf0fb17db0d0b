using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape of a table view with the profile it currently shows (written from 199's table view cache controller
/// and 175's current profile range setter, which read its current profile's product and family ids).
/// </summary>
[ViewDescription]
public interface IViewWithCurrentTableViewProfileDescription : IViewDescription
{
    ICurrentTableViewProfile CurrentTableViewProfile { get; }
}
