/*
 * Resolves the converter that turns a stored (serialized) value type into a facade property type.
 * Single-value converters come in through the constructor and are indexed by their serialized and
 * property type pair. GetConverter checks first for a read-only list pair, then for a read-only
 * dictionary pair. For those it builds a generic list or dictionary converter around element, key
 * or value converters fetched through GetSingleValueConverter; for anything else it returns a
 * single-value converter directly. Identical types get a pass-through converter made by
 * reflection, and any collection reaching the single-value path is refused, so collections nest at
 * most one level.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
    : IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
{
    /// <summary>
    /// Injected converters keyed by (SerializedValueType, PropertyType); consulted only when the
    /// two types differ.
    /// </summary>
    private readonly ConstantDictionary<FamilyFacadePropertySerializationInfo, ISerializedAsDifferentTypeFamilyFacadePropertyConverter> _singleValueConverters;

    public ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider(
        IEnumerable<ISerializedAsDifferentTypeFamilyFacadePropertyConverter> singleValueConverters)
    {
        Guard.ThrowIf.Argument.IsNull(singleValueConverters);

        // The key is built from each converter's own declared types, so a lookup finds a converter
        // only for the exact pair it declares; no base types or conversions are tried.
        _singleValueConverters = singleValueConverters.ToConstantDictionary(
            converter => new FamilyFacadePropertySerializationInfo(converter.SerializedValueType, converter.PropertyType),
            converter => converter);
    }

    public ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetConverter(Type serializedValueType, Type propertyType)
    {
        Guard.ThrowIf.Argument.IsNull(serializedValueType);
        Guard.ThrowIf.Argument.IsNull(propertyType);

        // Both sides must be IReadOnlyList<>; a list stored as a dictionary, or the reverse,
        // matches neither branch and is refused as a collection in GetSingleValueConverter.
        if (IsListConversion(serializedValueType, propertyType))
        {
            return CreateListConverter(serializedValueType, propertyType);
        }

        if (IsDictionaryConversion(serializedValueType, propertyType))
        {
            return CreateDictionaryConverter(serializedValueType, propertyType);
        }

        return GetSingleValueConverter(serializedValueType, propertyType);
    }

    private static bool IsList(Type type)
    {
        // Matches only a type closed from the IReadOnlyList<> definition itself; a concrete
        // List<T> or an array is not a list here and falls to the single-value path.
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyList<>);
    }

    private static bool IsListConversion(Type serializedValueType, Type propertyType)
    {
        return IsList(serializedValueType) && IsList(propertyType);
    }

    private static bool IsDictionary(Type type)
    {
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>);
    }

    private static bool IsDictionaryConversion(Type serializedValueType, Type propertyType)
    {
        return IsDictionary(serializedValueType) && IsDictionary(propertyType);
    }

    private static void ThrowIfCollectionType(Type type)
    {
        // Strings are exempt, so string properties stay single values; anything else enumerable
        // here is a collection inside a collection, or a pair of collections of unsupported shape.
        if (type.IsEnumerableExceptingString())
        {
            throw new NotSupportedException("Nested collections are not supported.");
        }
    }

    /// <summary>
    /// A converter registered for the pair, or one returning the value unchanged when both types
    /// are the same; collections are refused.
    /// </summary>
    private ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetSingleValueConverter(Type serializedValueType, Type propertyType)
    {
        ThrowIfCollectionType(serializedValueType);
        ThrowIfCollectionType(propertyType);

        // Equal types need no registered converter. Different types must have a converter injected
        // for exactly this pair.
        return serializedValueType == propertyType
            ? CreateReturningSameValueConverter(propertyType)
            : _singleValueConverters[new FamilyFacadePropertySerializationInfo(serializedValueType, propertyType)];
    }

    private static ISerializedAsDifferentTypeFamilyFacadePropertyConverter CreateReturningSameValueConverter(Type propertyType)
    {
        // The pass-through converter is closed over the property type at run time, e.g. int gives
        // ReturningSameValuePropertyConverter<int>, and is built with its parameterless
        // constructor.
        var converterType = typeof(ReturningSameValuePropertyConverter<>).MakeGenericType(propertyType);
        Guard.ThrowIf.Variable.IsNull(converterType);

        var converter = Activator.CreateInstance(converterType);
        Guard.ThrowIf.Variable.IsNull(converter);

        return (ISerializedAsDifferentTypeFamilyFacadePropertyConverter)converter;
    }

    private ISerializedAsDifferentTypeFamilyFacadePropertyConverter CreateListConverter(Type serializedListType, Type listType)
    {
        // Example: an IReadOnlyList<string> stored for an IReadOnlyList<Guid> property gives the
        // element pair (string, Guid), whose converter is wrapped in ListPropertyConverter<string,
        // Guid>.
        var serializedValueType = serializedListType.GetGenericArguments()[0];
        var elementType = listType.GetGenericArguments()[0];

        var listConverterType = typeof(ListPropertyConverter<,>).MakeGenericType(serializedValueType, elementType);
        Guard.ThrowIf.Variable.IsNull(listConverterType);

        // Element types go through the single-value path, so IReadOnlyList<IReadOnlyList<int>>
        // throws NotSupportedException here.
        var elementConverter = GetSingleValueConverter(serializedValueType, elementType);

        var converter = Activator.CreateInstance(listConverterType, elementConverter);
        Guard.ThrowIf.Variable.IsNull(converter);

        return (ISerializedAsDifferentTypeFamilyFacadePropertyConverter)converter;
    }

    private ISerializedAsDifferentTypeFamilyFacadePropertyConverter CreateDictionaryConverter(Type serializedDictionaryType, Type dictionaryType)
    {
        var serializedKeyType = serializedDictionaryType.GetGenericArguments()[0];
        var serializedValueType = serializedDictionaryType.GetGenericArguments()[1];
        var keyType = dictionaryType.GetGenericArguments()[0];
        var valueType = dictionaryType.GetGenericArguments()[1];

        var dictionaryConverterType = typeof(DictionaryPropertyConverter<,,,>)
            .MakeGenericType(serializedKeyType, serializedValueType, keyType, valueType);
        Guard.ThrowIf.Variable.IsNull(dictionaryConverterType);

        // Keys and values are resolved separately; each may get a pass-through or a registered
        // converter, and a collection in either slot throws.
        var keyConverter = GetSingleValueConverter(serializedKeyType, keyType);
        var valueConverter = GetSingleValueConverter(serializedValueType, valueType);

        var converter = Activator.CreateInstance(dictionaryConverterType,keyConverter, valueConverter);
        Guard.ThrowIf.Variable.IsNull(converter);

        return (ISerializedAsDifferentTypeFamilyFacadePropertyConverter)converter;
    }
}
