using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.Collections.Generic;

using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents an object type of the IFC object.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class ObjectTypeDataTransferObject
{
    public ObjectTypeDataTransferObject(IfcObjectClass ifcObjectClass, string typeName, IReadOnlyList<PropertySetDataTransferObject> propertySets, IReadOnlyList<TransformedShellEntityDataTransferObject> shells, StringIfcGuid ifcGlobalId)
    {
        ThrowIf.Argument.IsNull(shells);
        ThrowIf.Argument.IsNull(typeName);
        ThrowIf.Argument.IsNull(propertySets);

        IfcObjectClass = ifcObjectClass;
        TypeName = typeName;
        PropertySets = propertySets;
        Shells = shells;
        IfcGlobalId = ifcGlobalId;
    }

    /// <summary>
    /// Gets the IFC object class.
    /// </summary>
    public IfcObjectClass IfcObjectClass { get; }

    /// <summary>
    /// Gets the type name.
    /// </summary>
    public string TypeName { get; }

    /// <summary>
    /// Gets the property sets.
    /// </summary>
    public IReadOnlyList<PropertySetDataTransferObject> PropertySets { get; }

    /// <summary>
    /// Gets the shells.
    /// </summary>
    public IReadOnlyList<TransformedShellEntityDataTransferObject> Shells { get; }

    /// <summary>
    /// Gets the IFC globally unique identifier.
    /// </summary>
    public StringIfcGuid IfcGlobalId { get; }
}
