using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Copies a value field from the source object to the destination object.
/// </summary>
internal interface IConcurrentFieldCopiersAccessor
{
    void CopyValueField(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination,
                        IDataValueFieldDescriptor fieldDescriptor);
}
