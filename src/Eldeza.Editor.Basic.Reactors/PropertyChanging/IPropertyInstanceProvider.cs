using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

/// <summary>
/// Finds the property instance a field id names, for editing.
/// </summary>
public interface IPropertyInstanceProvider
{
    /// <summary>
    /// Returns the property <paramref name="instanceFieldId"/> names in the family it names.
    /// </summary>
    IPropertyInstance GetPropertyInstance(RepositoryWriteAccess access, InstanceFieldId instanceFieldId);
}
