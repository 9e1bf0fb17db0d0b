/*
 * Declares writing an instance's identifier as a property onto an object instance transfer-object
 * builder.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IConcurrentInstanceIdIfcPropertySetter
    {
        void SetInstanceIdProperty(ProductInstanceId instanceId, ObjectInstanceDataTransferObjectBuilder objectInstanceBuilder);
    }
}
