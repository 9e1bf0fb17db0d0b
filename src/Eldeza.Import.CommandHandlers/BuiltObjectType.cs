/*
 * Pairs an object-type transfer object with a snapshot of its property sets. Both are built once
 * in the constructor from the same IFC class, type name, property sets and global id.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers;

internal sealed class BuiltObjectType
{
    public BuiltObjectType(IfcObjectClass ifcObjectClass, string typeName, ConstantList<PropertySetDataTransferObject> propertySets, StringIfcGuid ifcGlobalId)
    {
        Guard.ThrowIf.Argument.IsNull(typeName);
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertySets.IsValid);
            
        Properties = new TypePropertiesSnapshot(propertySets);
        // The transfer object gets an empty shell list, so only the property sets and identifiers
        // carry over.
        Dto = new ObjectTypeDataTransferObject(ifcObjectClass, typeName, propertySets.AsReadOnly(), Array.Empty<TransformedShellEntityDataTransferObject>(), ifcGlobalId);
    }

    public ObjectTypeDataTransferObject Dto { get; }
    public TypePropertiesSnapshot Properties { get; }
}
