/*
 * An immutable record that holds the instance values and opened field ids to copy from one source
 * object onto its destination counterpart.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Cloning;

public sealed record InstanceValuesToClone(
    IReadOnlyRepositoryObject Source,
    IReadWriteRepositoryObject Destination,
    ConstantList<InstanceValue> Values,
    ConstantList<InstanceFieldId> OpenedFields);
