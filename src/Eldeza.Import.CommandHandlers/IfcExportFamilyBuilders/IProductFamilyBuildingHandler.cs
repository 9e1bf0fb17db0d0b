/*
 * Declares a family building handler for products, which writes one predefined family into an
 * object type transfer-object builder.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IProductFamilyBuildingHandler : IFamilyBuildingHandler
    {
        void Handle(IReadOnlyPredefinedFamily family, ObjectTypeDataTransferObjectBuilder builder);
    }
}
