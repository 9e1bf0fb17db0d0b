using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.Collections.Generic;

using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents an object occurrence of the IFC object.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class ObjectInstanceDataTransferObject
{
    public ObjectInstanceDataTransferObject(
        IfcObjectClass ifcObjectClass,
        IReadOnlyList<PropertySetDataTransferObject> propertySets,
        IReadOnlyList<TransformedShellEntityDataTransferObject> shells,
        ObjectTypeDataTransferObject? objectType,
        TransformationDataTransferObject transformation,
        StringIfcGuid ifcGlobalId,
        string instanceName,
        LevelDto? level,
        RoomDto? room,
        SystemDto? system,
        BuildingDto? building)
    {
        ThrowIf.Argument.IsNull(shells);
        ThrowIf.Argument.IsNull(instanceName);
        ThrowIf.Argument.IsNull(propertySets);

        PropertySets = propertySets;
        ObjectType = objectType;
        Transformation = transformation;
        InstanceName = instanceName;
        IfcObjectClass = ifcObjectClass;
        Level = level;
        Room = room;
        Shells = shells;
        IfcGlobalId = ifcGlobalId;
        System = system;
        Building = building;
    }

    /// <summary>
    /// Gets the IFC globally unique identifier.
    /// </summary>
    public StringIfcGuid IfcGlobalId { get; }

    /// <summary>
    /// Gets the IFC object class.
    /// </summary>
    public IfcObjectClass IfcObjectClass { get; }

    /// <summary>
    /// Gets the property sets.
    /// </summary>
    public IReadOnlyList<PropertySetDataTransferObject> PropertySets { get; }

    /// <summary>
    /// Gets the shells.
    /// </summary>
    public IReadOnlyList<TransformedShellEntityDataTransferObject> Shells { get; }

    /// <summary>
    /// Gets the object type.
    /// </summary>
    public ObjectTypeDataTransferObject? ObjectType { get; }

    /// <summary>
    /// Gets the transformation.
    /// </summary>
    public TransformationDataTransferObject Transformation { get; }

    /// <summary>
    /// Gets the instance name.
    /// </summary>
    public string InstanceName { get; }

    /// <summary>
    /// Gets the level.
    /// </summary>
    public LevelDto? Level { get; }

    /// <summary>
    /// Gets the room.
    /// </summary>
    public RoomDto? Room { get; }

    /// <summary>
    /// Gets the system.
    /// </summary>
    public SystemDto? System { get; }

    /// <summary>
    /// Gets the building.
    /// </summary>
    public BuildingDto? Building { get; }
}
