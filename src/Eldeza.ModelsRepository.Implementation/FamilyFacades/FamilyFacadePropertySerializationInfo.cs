/*
 * Pairs a property's serialized value type with its declared type.
 */
using System;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal readonly record struct FamilyFacadePropertySerializationInfo(Type SerializedValueType, Type PropertyType);
