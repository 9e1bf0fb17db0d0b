/*
 * Pairs a family property description with a fixed string value.
 */
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.Mapping;

public readonly record struct SpecifiedPropertyValue(IPropertyDescription PropertyDescription, string Value);
