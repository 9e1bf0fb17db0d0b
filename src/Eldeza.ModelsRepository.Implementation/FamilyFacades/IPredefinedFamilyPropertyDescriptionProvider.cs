using System.Reflection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Describes a predefined family facade's property from its attributes and resources.
/// </summary>
internal interface IPredefinedFamilyPropertyDescriptionProvider
{
    IPredefinedFamilyPropertyDescription GetDescription(IFamilyDescription familyDescription, PropertyInfo property);
}
