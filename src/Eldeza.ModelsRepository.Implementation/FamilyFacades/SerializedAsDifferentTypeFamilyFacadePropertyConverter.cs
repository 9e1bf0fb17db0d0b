/*
 * Base class for converters between a property's type and the different type it is serialized as.
 * Subclasses supply both conversion directions, while the two type properties report the generic
 * arguments. The marker attribute flags converter types so they can be collected by reflection.
 */
using System;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal abstract class SerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
    : ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
{
    public Type SerializedValueType => typeof(TSerializedValue);

    public Type PropertyType => typeof(TProperty);

    public abstract TProperty FromSerializedValue(TSerializedValue value);

    public abstract TSerializedValue ToSerializedValue(TProperty value);
}

[ReflectionCollectedContract("EldezaApi")]
internal sealed class SerializedAsDifferentTypeFamilyFacadePropertyConverterAttribute : Attribute
{ }
