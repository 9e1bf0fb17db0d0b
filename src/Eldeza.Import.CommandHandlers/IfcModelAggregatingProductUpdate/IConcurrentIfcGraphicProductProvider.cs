/*
 * Declares fetching the IFC graphic product under the given write access, creating it if it does
 * not yet exist.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{
    internal interface IConcurrentIfcGraphicProductProvider
    {
        IProduct GetOrCreateIfcGraphicProduct(RepositoryWriteAccess writeAccess);
    }
}
