/*
 * Builds the converters needed by every property of every predefined family that the facade schema
 * describes, once, at construction. Each property whose stored type differs from its declared type
 * contributes its type pair. Each distinct pair is resolved once through the converters provider.
 * The results are frozen into a dictionary that Converters enumerates and GetConverter reads by
 * generic type arguments.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
    : IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
{
    /// <summary>
    /// Holds only pairs whose two types differ; same-type properties have no entry.
    /// </summary>
    private readonly ConstantDictionary<FamilyFacadePropertySerializationInfo, ISerializedAsDifferentTypeFamilyFacadePropertyConverter> _converters;

    public ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema(
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider convertersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
        Guard.ThrowIf.Argument.IsNull(convertersProvider);

        var propertyDescriptions = EnumeratePropertyDescriptions(familyFacadeSchema);

        // Resolution is eager, so an unsupported pair, such as a nested collection, makes
        // construction fail instead of a later lookup.
        _converters = CreateConverters(propertyDescriptions, convertersProvider);
    }

    public IEnumerable<ISerializedAsDifferentTypeFamilyFacadePropertyConverter> Converters => _converters.Values;

    /// <summary>
    /// Throws for a pair of types no property of a predefined family stores.
    /// </summary>
    public ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> GetConverter<TSerializedValue, TProperty>()
    {
        // The stored converter is cast to the generic interface for the requested pair; this needs
        // the provider to have returned a converter that implements it for those exact type
        // arguments.
        return (ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>)
            _converters[new FamilyFacadePropertySerializationInfo(typeof(TSerializedValue), typeof(TProperty))];
    }

    private static IEnumerable<IPredefinedFamilyPropertyDescription> EnumeratePropertyDescriptions(IConcurrentFamilyFacadeSchema facadeSchema)
    {
        return facadeSchema.PredefinedFamilyDescriptions.AsEnumerable()
            .SelectMany(description => description.PredefinedProperties);
    }

    private static ConstantDictionary<FamilyFacadePropertySerializationInfo, ISerializedAsDifferentTypeFamilyFacadePropertyConverter> CreateConverters(IEnumerable<IPredefinedFamilyPropertyDescription> descriptions, IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider convertersProvider)
    {
        var convertersBuilder = ConstantDictionary.CreateBuilder<FamilyFacadePropertySerializationInfo, ISerializedAsDifferentTypeFamilyFacadePropertyConverter>(0);

        foreach (var description in descriptions)
        {
            // Every predefined property description must also implement
            // IFacadePropertyInformationProvider, otherwise this cast throws InvalidCastException.
            var infoProvider = (IFacadePropertyInformationProvider)description;
            var propertyType = infoProvider.PropertyInfo.PropertyType;
            var serializedValueType = infoProvider.SerializedValueType;

            if (serializedValueType == propertyType)
            {
                continue;
            }

            var serializationInfo = new FamilyFacadePropertySerializationInfo(serializedValueType, propertyType);
            // Several properties can share a pair, e.g. two properties stored as string and
            // exposed as Guid; only the first one asks the provider.
            if (convertersBuilder.ContainsKey(serializationInfo))
            {
                continue;
            }

            var converter = convertersProvider.GetConverter(serializedValueType, propertyType);
            convertersBuilder.Add(serializationInfo, converter);
        }

        return convertersBuilder.MoveToConstant();
    }
}
