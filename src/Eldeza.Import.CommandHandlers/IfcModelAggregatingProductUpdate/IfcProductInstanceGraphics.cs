/*
 * Bundles a product instance, its product and the shells to write into its graphics.
 */
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

internal readonly record struct IfcProductInstanceGraphics(IProductInstance ProductInstance, IProduct Product, IfcGraphicShells GraphicShells);
