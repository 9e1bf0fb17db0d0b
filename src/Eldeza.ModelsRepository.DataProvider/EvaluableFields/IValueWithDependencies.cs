/*
 * Exposes a value's dependencies as a constant list of instance field identifiers.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

public interface IValueWithDependencies
{
    ConstantList<InstanceFieldId> Dependencies { get; }
}
