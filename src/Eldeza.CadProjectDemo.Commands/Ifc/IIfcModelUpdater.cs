/*
 * Asynchronously updates products from the IFC model of an imported project.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

public interface IIfcModelUpdater
{
    CadTask UpdateProductsFromIfcModelAsync(
        ImportedIfcProjectId ifcProjectId);
}
