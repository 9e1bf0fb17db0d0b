/*
 * Declares copying of a single value field, picked by its field id, from a source object's
 * reflection to a destination's.
 */
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

internal interface IFieldCopier {
    void CopyValueField(
        IReadOnlyRepositoryObjectReflection source,
        IRepositoryObjectReflection destination,
        DataValueFieldId fieldId);
}
