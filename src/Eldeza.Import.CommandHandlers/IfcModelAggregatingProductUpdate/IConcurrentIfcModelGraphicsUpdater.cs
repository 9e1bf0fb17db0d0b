using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

/// <summary>
/// Writes the graphic shells an IFC import built onto the products and instances of the model.
/// </summary>
internal interface IConcurrentIfcModelGraphicsUpdater
{
    /// <summary>
    /// Gives the product the graphics of its imported component; the shells are kept in the IFC graphic product.
    /// </summary>
    void UpdateProductGraphics(IProduct productToUpdate, IfcGraphicShells componentGraphicShells, IProduct ifcGraphicProduct);

    /// <summary>
    /// Gives each instance the graphics of its imported component instance.
    /// </summary>
    void UpdateProductInstancesGraphics(ConstantList<IfcProductInstanceGraphics> productInstancesGraphics);
}
