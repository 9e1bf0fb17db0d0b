/*
 * Asynchronously creates a product from an IFC model and inserts an instance of it.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

public interface IIfcModelImporter
{
    CadTask CreateProductFromIfcModelAndInsertInstanceAsync(
        ProductId productToInsertInstanceId);
}
