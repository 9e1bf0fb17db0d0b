using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetInstanceValue;

/// <summary>
/// Sets an instance field's value, the value given untyped.
/// </summary>
internal interface IInstanceValueSetter
{
    void Set(IDataProviderWriteAccess writeAccess, InstanceFieldId fieldId, object value);
}
