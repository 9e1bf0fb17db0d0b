/*
 * Declares building a product's families into an object type transfer-object builder; the result
 * is written into the builder, not returned.
 */
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IProductFamiliesBuilder
    {
        void BuildAndAddProductFamilies(ObjectTypeDataTransferObjectBuilder builder, IReadOnlyProduct product);
    }
}
