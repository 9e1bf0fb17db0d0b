/*
 * Turns IFC properties into PropertyDataTransferObject values: single values, lists of values, and
 * CLR properties read by reflection from an IIfcObject. Each path converts the raw value, either
 * through a converter from IFromIfcValueConvertersSchema, which gets the unit and
 * UnitFactorProvider, or as it is. It then looks up a type definition for the result's runtime
 * type. A value with no definition is stored as its string form. Lists choose their element type
 * at run time and reach the generic list builder through reflection.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Microsoft.Extensions.Logging;
using Prisarix.Common.Guard;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5;

internal sealed class PropertyDataTransferObjectProvider : IPropertyDataTransferObjectProvider
{
    /// <summary>
    /// Resolved once so GetListValueProperty can close it over an element type known only at run
    /// time; renaming it or making it public makes type initialisation throw
    /// MissingMethodException.
    /// </summary>
    private static readonly MethodInfo GetListPropertyTransferObjectMethod =
        typeof(PropertyDataTransferObjectProvider).GetMethod(
            nameof(GetListPropertyDataTransferObject), BindingFlags.Instance | BindingFlags.NonPublic)
        ?? throw new MissingMethodException(nameof(GetListPropertyDataTransferObject));

    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    private readonly IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId> _typeDefinitionIdConverter;
    private readonly UnitFactorProvider _unitFactorProvider;
    private readonly IFromIfcValueConvertersSchema _fromIfcValueConvertersSchema;

    public PropertyDataTransferObjectProvider(IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IFromIfcValueConvertersSchema fromIfcValueConvertersSchema,
        UnitFactorProvider unitFactorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        Guard.ThrowIf.Argument.IsNull(fromIfcValueConvertersSchema, nameof(fromIfcValueConvertersSchema));
        Guard.ThrowIf.Argument.IsNull(unitFactorProvider, nameof(unitFactorProvider));
        _typeDefinitionSchema = typeDefinitionSchema;
        _fromIfcValueConvertersSchema = fromIfcValueConvertersSchema;
        _unitFactorProvider = unitFactorProvider;
        // Every DTO built here carries its type definition id through this converter, so it is
        // taken once from the schema's definition for TypeDefinitionId; the cast throws if that
        // converter has another type.
        _typeDefinitionIdConverter =
            (IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId>)_typeDefinitionSchema.GetTypeDefinition(
                typeof(TypeDefinitionId)).DtoConverter;
    }

    public PropertyDataTransferObject? GetSingleValueProperty(IIfcPropertySingleValue property)
    {
        Guard.ThrowIf.Argument.IsNull(property, nameof(property));
        var propertyName = property.Name.ToString();
        // isValueUnrecognized is true only when the converter rejected the value and its fallback
        // was used.
        var internalPropertyValue = ConvertSingleValue(property, out var isValueUnrecognized);
        // The IFC data type name is the runtime type name of the nominal value, or empty when
        // there is none.
        var ifcFieldName = property.NominalValue?.GetType().Name ?? string.Empty;
        return GetSinglePropertyDataTransferObject(propertyName, internalPropertyValue, ifcFieldName, isValueUnrecognized);
    }

    public PropertyDataTransferObject? GetListValueProperty(IIfcPropertyListValue property)
    {
        Guard.ThrowIf.Argument.IsNull(property, nameof(property));
        var (convertedValueType, convertedValueSequence) = ConvertListValues(property.ListValues, property.Unit);
        // Invoke wraps exceptions from the generic method in TargetInvocationException, including
        // the mixed-type InvalidCastException raised when it enumerates the lazy sequence.
        var propertyDataTransferObject = GetListPropertyTransferObjectMethod
            .MakeGenericMethod(convertedValueType)
            .Invoke(this, new object[] { property.Name.ToString(), convertedValueSequence }) as PropertyDataTransferObject
            ?? throw new InvalidOperationException("Could not create property dto.");
        return propertyDataTransferObject;
    }

    public PropertyDataTransferObject? GetProperty(ExpressMetaProperty property, IIfcObject ifcObject)
    {
        Guard.ThrowIf.Argument.IsNull(property, nameof(property));
        Guard.ThrowIf.Argument.IsNull(ifcObject, nameof(ifcObject));
        // A null CLR value means the property is skipped and the caller gets null.
        var value = property.PropertyInfo.GetValue(ifcObject);
        if (value == null)
        {
            return null;
        }
        return GetSinglePropertyDataTransferObject(property.Name, value);
    }

    /// <summary>
    /// Lazy iterator, so nothing is checked until enumeration. Null items and null converter
    /// results are dropped, so for [null, a, b] with a and b of one type it yields at most two
    /// values.
    /// </summary>
    private static IEnumerable ApplyValueConverter(
        IList<IIfcValue> values, Func<IIfcValue, object?> converter, Type underlyingType)
    {
        for (var valueIndex = 0; valueIndex < values.Count; ++valueIndex)
        {
            IIfcValue value = values[valueIndex];
            object? result;
            if (value != null)
            {
                // Every non-null item must share the first non-null item's runtime type, because
                // one element type and one converter serve the whole list.
                if (value.GetType() != underlyingType)
                {
                    throw new InvalidCastException("Different types can't be present in same list");
                }
                result = converter(value);
                if (result != null)
                {
                    yield return result;
                }
            }
        }
    }

    private static bool TryGetUnderlyingType(IList<IIfcValue> values, [MaybeNullWhen(false)] out Type underlyingType)
    {
        for (var valueIndex = 0; valueIndex < values.Count; ++valueIndex)
        {
            IIfcValue value = values[valueIndex];
            if (value != null)
            {
                underlyingType = value.GetType();
                return true;
            }
        }
        underlyingType = null;
        return false;
    }

    private ConvertedValuesSequence ConvertListValues(IList<IIfcValue> values, IIfcUnit? units)
    {
        // An empty or all-null list still yields a DTO, holding an empty sequence typed as string.
        if (!TryGetUnderlyingType(values, out var underlyingType))
        {
            return new ConvertedValuesSequence(typeof(string), Enumerable.Empty<string>());
        }

        // A converter whose target is a NullableWrapperOfStruct is not used for lists; such lists
        // keep the raw IFC values.
        var hasConverter =
            _fromIfcValueConvertersSchema.TryGetConverter(underlyingType, out var propertyConverter)
            && !propertyConverter.ToType.IsNullableWrapperOfStruct();
        Func<IIfcValue, object?> converter =
            hasConverter
                ? (IIfcValue value) => propertyConverter!.Convert(value, units, _unitFactorProvider)
                : (IIfcValue value) => value.Value;
        // Without a converter the element type is the runtime type of the first non-null item's
        // raw Value, or object when that Value is null.
        var convertedType = hasConverter
            ? propertyConverter!.ToType
            : values.First(value => value != null).Value?.GetType() ?? typeof(object);

        return new ConvertedValuesSequence(convertedType, ApplyValueConverter(values, converter, underlyingType));
    }

    private object? ConvertSingleValue(IIfcPropertySingleValue property, out bool isValueUnrecognized)
    {
        isValueUnrecognized = false;
        IIfcValue? nominalValue = property.NominalValue;
        if (nominalValue == null)
        {
            // A missing nominal value becomes an empty string rather than null, so a DTO is still
            // produced.
            return string.Empty;
        }
        if (!_fromIfcValueConvertersSchema.TryGetConverter(nominalValue.GetType(), out var propertyConverter))
        {
            return nominalValue.Value ?? string.Empty;
        }
        try
        {
            return propertyConverter.Convert(nominalValue, property.Unit, _unitFactorProvider);
        }
        catch (UnrecognizedIfcValueException)
        {
            isValueUnrecognized = true;
            // The converter is asked again with null to supply its fallback value, and the flag
            // marks the DTO as unrecognized.
            return propertyConverter.Convert(null, property.Unit, _unitFactorProvider);
        }
    }
    
    private PropertyDataTransferObject GetListPropertyDataTransferObject<T>(string propertyName, IEnumerable propertyValues)
    {
        object value;
        // With no definition for a list of T, each element is stored as its ToString form under
        // the list-of-string definition.
        if (!_typeDefinitionSchema.TryGetTypeDefinition(typeof(IReadOnlyList<T>), out var typeDefinition))
        {
            typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeof(IReadOnlyList<string>));
            value = propertyValues.Cast<object>().Select(value => value.ToString()).ToList();
        }
        else
        {
            value = propertyValues.Cast<T>().ToList();
        }
        var valueDto = typeDefinition.DtoConverter.ToDtoDirect(value);
        var typeIdDto = _typeDefinitionIdConverter.ToDto(typeDefinition.TypeDefinitionId);
        return new PropertyDataTransferObject(propertyName, valueDto, typeIdDto, null, false);
    }

    private PropertyDataTransferObject GetSinglePropertyDataTransferObject(string propertyName, object internalPropertyValue,
        string? ifcDataTypeName = null, bool isValueUnrecognized = false)
    {
        // Lookup is by the value's runtime type; a value with no definition is stored as its
        // ToString form under the string definition.
        if (!_typeDefinitionSchema.TryGetTypeDefinition(internalPropertyValue.GetType(), out var typeDefinition))
        {
            typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeof(string));
            internalPropertyValue = internalPropertyValue.ToString()!;
        }
        var propertySetDataTransferObject = new PropertyDataTransferObject(propertyName,
            typeDefinition.DtoConverter.ToDtoDirect(internalPropertyValue),
            _typeDefinitionIdConverter.ToDto(typeDefinition.TypeDefinitionId), ifcDataTypeName, isValueUnrecognized);
        return propertySetDataTransferObject;
    }

    private readonly record struct ConvertedValuesSequence(Type Type, IEnumerable Sequence);
}
