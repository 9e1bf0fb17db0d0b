using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Builds the property instance of a family's property on a connection.
/// </summary>
internal interface IPropertyInstanceFactory
{
    IPropertyInstance CreatePropertyInstance(IRepositoryConnectionDataAccess connectionDataAccess, FamilyId familyId, IPropertyDescription propertyDescription);
}
