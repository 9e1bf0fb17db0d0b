/*
 * Declares a product instance description interface. It adds two read-only members to
 * IProductInstanceDescription, a product name and a Presence of IBuilding, and implementations
 * expose only getters.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductInstanceDescription]
    public interface IBuildingProductInstanceDescription : IProductInstanceDescription
    {
        IProductName               Name             { get; }
        Presence<IBuilding> BuildingPresence { get; }
    }
}
