/*
 * Declares a two-way conversion between property transfer objects and plain values: reading the
 * value out of one, and building a named, typed property from a value.
 */
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IConcurrentIfcPropertyProvider
    {
        object GetPropertyValue(PropertyDataTransferObject propertyDataTransferObject);

        PropertyDataTransferObject GetIfcProperty(string propertyName, TypeDefinitionId propertyTypeDefinitionId, object propertyValue);
    }
}
