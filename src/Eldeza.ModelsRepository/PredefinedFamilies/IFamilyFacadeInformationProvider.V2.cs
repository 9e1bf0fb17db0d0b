/*
 * Describes a family facade as its interface type plus, for each facade property, the reflected
 * PropertyInfo and the type its value is serialized as.
 */
using System.Reflection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IFacadePropertyInformationProvider : IPropertyIdProvider
{
    PropertyInfo PropertyInfo { get; }

    Type SerializedValueType { get; }
}

public interface IFamilyFacadeInformationProvider : IFamilyFacadeIdProvider
{
    Type IfaceType { get; }
    IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo { get; }
}
