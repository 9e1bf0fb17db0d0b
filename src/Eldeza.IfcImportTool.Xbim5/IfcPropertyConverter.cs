/*
 * Moves IFC property values between repository property DTOs and IFC property-set builders.
 * Incoming values are resolved through the type definition schema, unwrapped from nullable
 * wrappers by reflection and then added as either single or list values. Enum lists are stored
 * inverted, as the enum members absent from the list. Outgoing conversion supports only
 * single-value properties.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Eldeza.CommonValueObjects;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.Utils;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5;

internal sealed class IfcPropertyConverter
{
    /// <summary>
    /// Resolved once by reflection so that it can later be closed over each wrapper's inner type.
    /// If the method cannot be found, type initialisation fails.
    /// </summary>
    private static readonly MethodInfo GetNullableStructValueMethod = typeof(IfcPropertyConverter)
                                                                        .GetMethod(nameof(GetNullableStructValue), BindingFlags.Static | BindingFlags.NonPublic)
                                                                   ?? throw new MissingMethodException(nameof(GetNullableStructValue));

    private static readonly MethodInfo GetNullableClassValueMethod = typeof(IfcPropertyConverter)
                                                                         .GetMethod(nameof(GetNullableClassValue), BindingFlags.Static | BindingFlags.NonPublic)
                                                                     ?? throw new MissingMethodException(nameof(GetNullableClassValue));

    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    private readonly IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId> _typeDefinitionIdConverter;
    private readonly IPropertyDataTransferObjectProvider _propertyDataTransferObjectProvider;

    #region Constructor

    public IfcPropertyConverter(IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IPropertyDataTransferObjectProvider propertyDataTransferObjectProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        Guard.ThrowIf.Argument.IsNull(propertyDataTransferObjectProvider, nameof(propertyDataTransferObjectProvider));

        _typeDefinitionSchema = typeDefinitionSchema;
        _propertyDataTransferObjectProvider = propertyDataTransferObjectProvider;

        // The DTO converter for TypeDefinitionId itself is fetched once from the schema and cast.
        // It decodes the type id that each property DTO carries.
        _typeDefinitionIdConverter = (IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId>)_typeDefinitionSchema.GetTypeDefinition(typeof(TypeDefinitionId)).DtoConverter;
    }

    #endregion

    #region Converting methods

    public void FromDataTransferObject(Export.IfcStructureBuilders.IIfcPropertySetBuilder propertySet, PropertyDataTransferObject property)
    {
        Guard.ThrowIf.Argument.IsNull(propertySet, nameof(propertySet));
        Guard.ThrowIf.Argument.IsNull(property, nameof(property));

        var typeDefinitionId = _typeDefinitionIdConverter.FromDto(property.DtoTypeDefinitionId);
        var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeDefinitionId);
        var value = GetValueFromDto(typeDefinition, property.DtoValue);
        // A null value, including a nullable wrapper holding nothing, adds no property at all.
        if (value is null)
            return;

        if (typeDefinition.IsGenericListTypeDefinition())
        {
            // A generic list type definition has exactly one type argument, which is the element
            // type; Single throws otherwise.
            var listValueType = typeDefinition.ValueType.GetGenericArguments().Single();
            propertySet.AddListValueProperty(property.Name, GetListValues(value, listValueType));
        }
        else
            propertySet.AddSingleValueProperty(property.Name, value, new(property.IfcDataTypeName));
    }

    public PropertyDataTransferObject? ToDataTransferObject(IIfcProperty property)
    {
        Guard.ThrowIf.Argument.IsNull(property, nameof(property));

        // Properties of any kind other than single-value yield null rather than throwing.
        return property is IIfcPropertySingleValue singleValueProperty ? _propertyDataTransferObjectProvider.GetSingleValueProperty(singleValueProperty) : null;
    }

    private static object? GetNullableStructValue<T>(NullableWrapperOfStruct<T> nullableStruct)
        where T : struct
    {
        return nullableStruct.Value;
    }

    private static object? GetNullableClassValue<T>(NullableWrapperOfClass<T> nullableClass)
        where T : class
    {
        return nullableClass.Value;
    }

    private static object? GetValueFromNullableWrapper(object value, ITypeDefinition valueTypeDefinition, MethodInfo valueGetter)
    {
        var innerType = valueTypeDefinition.ValueType.GetGenericArguments().Single();
        // Closes the generic getter over the wrapper's single type argument and invokes it
        // statically. For example, NullableWrapperOfStruct<double> calls
        // GetNullableStructValue<double>.
        return valueGetter.MakeGenericMethod(innerType).Invoke(null, new[]
            {
                value
            });
    }

    private static object? GetValueFromDto(ITypeDefinition typeDefinition, object? dtoValue)
    {
        var value = typeDefinition.DtoConverter.FromDtoDirect(dtoValue);
        // Struct and class wrappers need separate getters because of their differing generic
        // constraints. Values that are not wrapped are returned exactly as the converter produced
        // them.
        if (typeDefinition.ValueType.IsNullableWrapperOfStruct())
            return GetValueFromNullableWrapper(value!, typeDefinition, GetNullableStructValueMethod);

        if (typeDefinition.ValueType.IsNullableWrapperOfClass())
            return GetValueFromNullableWrapper(value!, typeDefinition, GetNullableClassValueMethod);

        return value;
    }

    /// <summary>
    /// Yields the enum members missing from the input, in Enum.GetValues order. For an enum {A, B,
    /// C} with input [A], the result is [B, C], and an empty input yields every member. Because
    /// this is an iterator, validation runs only once enumeration starts.
    /// </summary>
    private static IEnumerable InvertEnumEnumerable(IEnumerable enumValues, Type enumType)
    {
        var presentValues = new HashSet<object>();
        foreach (var value in enumValues)
        {
            if (!Enum.IsDefined(enumType, value))
                throw new InvalidEnumArgumentException("Non enum value is present.");

            if (!presentValues.Add(value))
                throw new NotSupportedException("Duplicate values in enum lists are not supported.");
        }

        var allValues = Enum.GetValues(enumType);
        foreach (var value in allValues)
        {
            if (!presentValues.Contains(value))
                yield return value;
        }
    }

    private static IEnumerable ConvertListPropertyToEnumerable(object listProperty, Type listValueType)
    {
        var enumerableListProperty = (IEnumerable)listProperty;
        return listValueType.IsEnum ? InvertEnumEnumerable(enumerableListProperty, listValueType) : enumerableListProperty;
    }

    private static void ThrowIfNotSupportedListValueType(Type type)
    {
        // Strings count as scalar elements here; any other enumerable element type is rejected.
        if (type.IsEnumerableExceptingString())
            throw new NotSupportedException("Nested collections are not supported.");

        if (type.IsNullableWrapperOfStruct() || type.IsNullableWrapperOfClass())
            throw new NotSupportedException("Lists of nullable wrappers are not supported.");
    }

    private static IReadOnlyList<object> GetListValues(object listProperty, Type listValueType)
    {
        ThrowIfNotSupportedListValueType(listValueType);

        // Materialising the list forces the lazy enum inversion. Its validation exceptions
        // therefore surface here, inside FromDataTransferObject.
        var listValues = new List<object>();
        foreach (var listPropertyValue in ConvertListPropertyToEnumerable(listProperty, listValueType))
            listValues.Add(listPropertyValue);

        return listValues;
    }

    #endregion
}
