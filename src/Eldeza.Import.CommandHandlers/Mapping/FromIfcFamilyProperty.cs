/*
 * An immutable value pairing a family description with a property description, with value equality
 * over both members.
 */
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.Mapping;

internal readonly record struct FromIfcFamilyProperty(IFamilyDescription Family, IPropertyDescription Property);
