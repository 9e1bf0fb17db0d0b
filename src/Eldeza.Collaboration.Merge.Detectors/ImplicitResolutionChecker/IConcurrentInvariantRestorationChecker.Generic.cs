using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;

/// <summary>
/// Tells whether the repository no longer holds the given violation.
/// </summary>
internal interface IConcurrentInvariantRestorationChecker<in TInvariantViolation> : IConcurrentInvariantRestorationChecker
    where TInvariantViolation : IInvariantViolation
{
    bool InvariantRestored(IMergeRepositoryReadAccess readAccess, TInvariantViolation conflict);
}
