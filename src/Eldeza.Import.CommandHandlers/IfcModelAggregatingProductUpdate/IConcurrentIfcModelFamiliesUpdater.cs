using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

/// <summary>
/// Writes the families an IFC import built onto the products and instances of the model.
/// </summary>
internal interface IConcurrentIfcModelFamiliesUpdater
{
    /// <summary>
    /// Gives the product the families of its imported component.
    /// </summary>
    void UpdateProductFamilies(IProduct productToUpdate, ConstantList<IfcComponentFamily> componentFamilies);

    /// <summary>
    /// Gives the instance the families of its imported component instance.
    /// </summary>
    void UpdateProductInstanceFamilies(IProductInstance productInstanceToUpdate, ConstantList<IfcComponentInstanceFamily> instanceFamilies);
}
