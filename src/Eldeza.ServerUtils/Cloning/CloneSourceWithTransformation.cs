using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Cloning;

/// <summary>
/// Pairs a source object with the matrix applied to its clone; without a matrix the clone is
/// placed as its source is.
/// </summary>
internal sealed record CloneSourceWithTransformation(
    IReadOnlyRepositoryObject RepositoryObject, 
    TransformationMatrix? TransformBy = null);
