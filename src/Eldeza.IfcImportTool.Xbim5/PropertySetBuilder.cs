/*
 * Builds a PropertySetDataTransferObject from an IFC property set definition, passing each
 * property through IfcPropertyConverter and dropping those it returns null for. A missing set name
 * becomes an empty string.
 */
using Eldeza.IfcImport.Primitives;
using Microsoft.Extensions.Logging;
using Prisarix.Common.Guard;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5;

internal sealed class PropertySetBuilder :
    IfcTransferObjectBuilder<IIfcPropertySetDefinition, IIfcPropertySetDefinition, PropertySetDataTransferObject>
{
    private readonly IfcPropertyConverter _ifcPropertyConverter;

    public PropertySetBuilder(IfcPropertyConverter ifcPropertyConverter)
        : base(null)
    {
        Guard.ThrowIf.Argument.IsNull(ifcPropertyConverter, nameof(ifcPropertyConverter));
        _ifcPropertyConverter = ifcPropertyConverter;
    }

    protected override PropertySetDataTransferObject Build(IIfcPropertySetDefinition propertySet)
    {
        Guard.ThrowIf.Argument.IsNull(propertySet, nameof(propertySet));
        var propertySetName = propertySet.Name?.ToString() ?? string.Empty;
        // Definitions that are not an IIfcPropertySet keep their name but get an empty property
        // list.
        if (propertySet is not IIfcPropertySet ifcPropertySet)
        {
            return new PropertySetDataTransferObject(Array.Empty<PropertyDataTransferObject>(), propertySetName);
        }
        var properties = ifcPropertySet.HasProperties;
        var propertyTransferObjects = new List<PropertyDataTransferObject>(properties.Count);
        // Converted properties keep the order they have in HasProperties.
        for (var propertyIndex = 0; propertyIndex < properties.Count; ++propertyIndex)
        {
            var property = properties[propertyIndex];
            var propertyTransferObject = _ifcPropertyConverter.ToDataTransferObject(property);
            if (propertyTransferObject != null)
            {
                propertyTransferObjects.Add(propertyTransferObject);
            }
        }
        return new PropertySetDataTransferObject(propertyTransferObjects, propertySetName);
    }
}
