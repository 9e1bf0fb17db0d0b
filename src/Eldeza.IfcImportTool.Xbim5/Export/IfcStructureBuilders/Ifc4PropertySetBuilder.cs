/*
 * Adds single-value and list-value properties to one IFC4 property set that already belongs to an
 * xBIM model. Every value first becomes an IfcValue through the converter schema, which is looked
 * up by the value's runtime type and, for single values, optionally by a requested IFC data type
 * name. The new property entity is then created in the model's instances and appended to the set's
 * HasProperties.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Xbim.Common;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PropertyResource;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

internal sealed class Ifc4PropertySetBuilder : IIfcPropertySetBuilder
{
    private readonly IModel _model;
    private readonly IfcPropertySet _propertySet;
    private readonly ToIfc4ValueConvertersSchema _valueConverters;
        
    public Ifc4PropertySetBuilder(IModel model, IfcPropertySet propertySet, ToIfc4ValueConvertersSchema valueConverters)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(propertySet);
        Guard.ThrowIf.Argument.IsNull(valueConverters);

        _model = model;
        _propertySet = propertySet;
        _valueConverters = valueConverters;
    }

    public void AddSingleValueProperty(string name, object value, IfcTypeInfo ifcDataType)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(value);

        // Conversion runs before the property entity is created, so a data type mismatch throws
        // before anything is added to the model or the set.
        var nominalValue = Convert(name, value, ifcDataType);
        _propertySet.HasProperties.Add(_model.Instances.New<IfcPropertySingleValue>(property =>
        {
            property.Name = name;
            property.NominalValue = nominalValue;
        }));
    }

    public void AddListValueProperty(string name, IReadOnlyList<object> values)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(values);

        // The method group binds to the one-argument Convert, so list items never carry a
        // requested IFC type; each item picks its converter by runtime type alone.
        var listValues = values.Select(Convert).ToList();
        _propertySet.HasProperties.Add(_model.Instances.New<IfcPropertyListValue>(property =>
        {
            property.Name = name;
            property.ListValues.AddRange(listValues);
        }));
    }

    private IfcValue Convert(string name, object value, IfcTypeInfo ifcDataType)
    {
        // A null or empty type name means no IFC type was requested, so this falls back to the
        // lookup by CLR type, which never throws for a missing converter.
        if (string.IsNullOrEmpty(ifcDataType.Name))
        {
            return Convert(value);
        }

        // When a type is named, the converter must match both the value's runtime type and that
        // name; with no match this throws, reporting the set name (empty text if the set has
        // none), the property and the requested type, instead of falling back to text.
        if (!_valueConverters.TryGetConverter(value.GetType(), ifcDataType.Name, out var converter))
        {
            throw new Eldeza.IfcImport.Primitives.IfcExportDataTypeMismatchException(_propertySet.Name?.ToString() ?? string.Empty, name, ifcDataType.Name);
        }
        return converter.Convert(value);
    }

    private IfcValue Convert(object value)
    {
        if (!_valueConverters.TryGetConverter(value.GetType(), out var converter))
        {
            // Values whose type has no converter are written as IfcText of their ToString result.
            return new IfcText(value.ToString());
        }
        return converter.Convert(value);
    }
}
