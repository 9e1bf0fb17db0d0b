/*
 * Holds the project's violation map, keyed by composition id with the violating family ids as
 * values, as the data that the controller pushes into the cache.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.FamilyExclusivityViolation;

using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataProvider;

internal sealed class ProjectFamilyExclusivityViolationData : IProjectFamilyExclusivityViolationData
{
    public ProjectFamilyExclusivityViolationData(
        ConstantDictionary<InstanceId, ConstantSet<FamilyFacadeId>> exclusivityViolations)
    {
        // Throws for a default, uninitialised ConstantDictionary struct, detected through its
        // IsValid flag.
        Guard.ThrowIf.Argument.IsStructNotInitialized(exclusivityViolations.IsValid);

        ExclusivityViolations = exclusivityViolations;
    }

    public ConstantDictionary<InstanceId, ConstantSet<FamilyFacadeId>> ExclusivityViolations { get; }
}
