/*
 * Builds an ObjectTypeDataTransferObject from an IFC type object. Each attached property set goes
 * through the injected property set builder, and shell geometry comes from MeshExtractor. A
 * missing name becomes an empty string, and the GlobalId is wrapped as a StringIfcGuid.
 */
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Microsoft.Extensions.Logging;
using Prisarix.Common.Guard;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5;

internal sealed class TypeObjectBuilder :
    IfcTransferObjectBuilder<IIfcTypeObject, IIfcTypeObject, ObjectTypeDataTransferObject>
{
    private readonly IfcTransferObjectBuilder<IIfcPropertySetDefinition, IIfcPropertySetDefinition,
        PropertySetDataTransferObject> _propertiesBuilder;

    private readonly MeshExtractor _meshExtractor;

    public TypeObjectBuilder(
        IfcTransferObjectBuilder<IIfcPropertySetDefinition, IIfcPropertySetDefinition, PropertySetDataTransferObject>
            propertiesBuilder,
        MeshExtractor meshExtractor)
        : base(null)
    {
        Guard.ThrowIf.Argument.IsNull(meshExtractor, nameof(meshExtractor));
        Guard.ThrowIf.Argument.IsNull(propertiesBuilder, nameof(propertiesBuilder));
        _propertiesBuilder = propertiesBuilder;
        _meshExtractor = meshExtractor;
    }

    protected override ObjectTypeDataTransferObject Build(IIfcTypeObject typeObject)
    {
        Guard.ThrowIf.Argument.IsNull(typeObject, nameof(typeObject));
        // ToList runs every property set build now, before the DTO is made, and keeps each result
        // in HasPropertySets order.
        var propertySetDataTransferObjects = typeObject.HasPropertySets
            .Select(propertySet => _propertiesBuilder.BuildObject(propertySet)).ToList();
        // The class comes from the runtime type name, so it names the concrete Xbim class rather
        // than an interface.
        var objectClass = new IfcObjectClass(typeObject.GetType().Name);
        // Mesh extraction also runs eagerly here, so its failures surface while this type object
        // is built.
        var shellEntities = _meshExtractor.ToShellEntities(typeObject).ToList();
        return new ObjectTypeDataTransferObject(objectClass, typeObject.Name?.ToString() ?? string.Empty,
            propertySetDataTransferObjects, shellEntities, new StringIfcGuid(typeObject.GlobalId));
    }
}
