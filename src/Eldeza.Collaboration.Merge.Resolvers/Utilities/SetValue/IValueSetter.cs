using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetValue;

/// <summary>
/// Sets a value field of an object, the value given untyped.
/// </summary>
internal interface IValueSetter
{
    void Set(IDataProviderWriteAccess writeAccess, RepositoryObjectId objectId, DataValueFieldId fieldId, object value);
}
