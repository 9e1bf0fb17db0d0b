/*
 * Carries one evaluated field's value, its runtime type and optional range values.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Functional;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

internal sealed record EvaluatedValue(object? Value, Type RealType, Optional<RangeValues> RangeValues);
