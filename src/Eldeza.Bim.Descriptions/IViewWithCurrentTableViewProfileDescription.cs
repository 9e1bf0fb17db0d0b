using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape of a table view with the profile it currently shows (written from Eldeza.Bim.CacheControllers's table view cache controller
/// and Eldeza.Bim.Reactors's current profile range setter, which read its current profile's product and family ids).
/// </summary>
[ViewDescription]
public interface IViewWithCurrentTableViewProfileDescription : IViewDescription
{
    ICurrentTableViewProfile CurrentTableViewProfile { get; }
}
