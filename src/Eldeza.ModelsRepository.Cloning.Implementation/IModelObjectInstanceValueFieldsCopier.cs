/*
 * Declares copying of instance value fields from a source reflection to a destination within a
 * cloning session. One overload takes the instance values and opened field ids explicitly; the
 * other takes only the source.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

internal interface IModelObjectInstanceValueFieldsCopier {

    void CopyInstanceValueFields(
        IReadOnlyRepositoryObjectReflection source,
        ReadOnlyList<InstanceValue> sourceInstanceValues,
        ReadOnlyList<InstanceFieldId> sourceOpenedFields,
        IRepositoryObjectReflection destination,
        ICloningSession cloningSession);

    void CopyInstanceValueFields(
        IReadOnlyRepositoryObjectReflection source,
        IRepositoryObjectReflection destination,
        ICloningSession cloningSession);
}
