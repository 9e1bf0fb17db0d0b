using System;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;

/// <summary>
/// A restoration checker called untyped, keyed by the violation type it checks.
/// </summary>
internal interface IConcurrentInvariantRestorationCheckerAdapter
{
    Type InvariantType { get; }

    bool InvariantRestored(IMergeRepositoryReadAccess readAccess, IInvariantViolation conflict);
}
