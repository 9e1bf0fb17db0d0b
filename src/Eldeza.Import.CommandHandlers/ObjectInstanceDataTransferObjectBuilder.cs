/*
 * Collects what is known about one imported object instance and turns it into a transfer object:
 * its class, global id, name, placement, shells, type and property sets. The factory methods pick
 * which role builder the instance carries. Initialize derives a room or system builder from the
 * object class, while InitializeSystem, InitializeBuilding and InitializeStorey set one directly.
 * Properties arrive through the inherited property-set builders. ToTransferObject reduces them to
 * what differs from the object's type and fills defaults for anything left unset.
 */
using System.Collections.Generic;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers
{
    internal sealed class ObjectInstanceDataTransferObjectBuilder : ObjectWithPropertiesBuilder
    {
        public List<TransformedShellEntityDataTransferObject> Shells { get; } = new List<TransformedShellEntityDataTransferObject>();

        private ObjectInstanceDataTransferObjectBuilder(
            StringIfcGuid? ifcGlobalId,
            IfcObjectClass? ifcObjectClass)
        {
            IfcGlobalId = ifcGlobalId;
            IfcObjectClass = ifcObjectClass;

            // Only a space class or a system class gets a role builder here; any other class, or
            // no class, leaves Room and System null.
            if (ifcObjectClass is { } objectClass)
            {
                if (objectClass.IsSpace())
                {
                    Room = new RoomBuilder();
                }
                else if (objectClass.IsSystem())
                {
                    System = new SystemBuilder();
                }
            }
        }

        /// <summary>
        /// A system built this way has no global id and no class, so both stay null and the
        /// transfer object later gets the empty guid and an empty class name.
        /// </summary>
        private ObjectInstanceDataTransferObjectBuilder(string systemName)
        {
            System = new SystemBuilder();
            System.Name ??= systemName;
        }

        private ObjectInstanceDataTransferObjectBuilder(
            StringIfcGuid ifcGlobalId,
            BuildingBuilder building)
        {
            IfcGlobalId = ifcGlobalId;
            // The class is fixed here rather than taken from the caller, so a building role always
            // comes with the building class; the storey constructor below does the same for
            // levels.
            IfcObjectClass = IfcStandardNames.IfcBuilding;
            Building = building;
        }

        private ObjectInstanceDataTransferObjectBuilder(
            StringIfcGuid ifcGlobalId,
            LevelBuilder level)
        {
            IfcGlobalId = ifcGlobalId;
            IfcObjectClass = IfcStandardNames.IfcBuildingStorey;
            Level = level;
        }

        public static ObjectInstanceDataTransferObjectBuilder Initialize(
            StringIfcGuid? ifcGlobalId = default,
            IfcObjectClass? ifcObjectClass = default)
        {
            return new ObjectInstanceDataTransferObjectBuilder(ifcGlobalId, ifcObjectClass);
        }

        public static ObjectInstanceDataTransferObjectBuilder InitializeSystem(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            return new ObjectInstanceDataTransferObjectBuilder(name);
        }

        public static ObjectInstanceDataTransferObjectBuilder InitializeBuilding(StringIfcGuid ifcGlobalId, string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            return new ObjectInstanceDataTransferObjectBuilder(
                ifcGlobalId,
                new BuildingBuilder
                {
                    Name = name
                });
        }

        public static ObjectInstanceDataTransferObjectBuilder InitializeStorey(StringIfcGuid ifcGlobalId,
                                                                               string label)
        {
            Guard.ThrowIf.Argument.IsNull(label, nameof(label));

            return new ObjectInstanceDataTransferObjectBuilder(
                ifcGlobalId,
                new LevelBuilder
                {
                    Label = label
                });
        }

        public BuiltObjectType? ObjectType { get; set; }
        public TransformationDataTransferObject? Transformation { get; set; }
        public string? InstanceName { get; set; }

        public LevelBuilder? Level { get; }
        public RoomBuilder? Room { get; }
        public SystemBuilder? System { get; }
        public BuildingBuilder? Building { get; }

        public IfcObjectClass? IfcObjectClass { get; }

        public StringIfcGuid? IfcGlobalId { get; }

        public ObjectInstanceDataTransferObject ToTransferObject(
            InstancePropertiesDeltaBuilder propertiesDeltaBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(propertiesDeltaBuilder, nameof(propertiesDeltaBuilder));

            // Without an object type, the full property sets are passed on unchanged. With one,
            // only the properties that differ from the type's snapshot are kept.
            IReadOnlyList<PropertySetDataTransferObject> propertiesDelta = GeneratePropertySets().AsReadOnly();

            if (ObjectType is not null)
            {
                propertiesDelta = propertiesDeltaBuilder.BuildDelta(
                    propertiesDelta,
                    ObjectType.Properties);
            }

            // Unset values fall back to an empty class name, the identity transformation, the
            // empty guid and an empty name. Level, Room, System and Building are get-only and each
            // factory sets at most one of them, so at most one role reaches the transfer object
            // and the rest are null.
            return new ObjectInstanceDataTransferObject(
                IfcObjectClass ?? new IfcObjectClass(string.Empty),
                propertiesDelta,
                Shells,
                ObjectType?.Dto,
                Transformation ?? TransformationDataTransferObject.Identity,
                IfcGlobalId ?? StringIfcGuid.Empty,
                InstanceName ?? string.Empty,
                Level?.ToTransferObject(),
                Room?.ToTransferObject(),
                System?.ToTransferObject(),
                Building?.ToTransferObject());
        }
    }
}
