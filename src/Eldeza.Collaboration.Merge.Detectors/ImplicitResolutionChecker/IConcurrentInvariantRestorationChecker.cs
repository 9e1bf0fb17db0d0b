namespace Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;

/// <summary>
/// Marks a checker of whether an invariant violation of one kind no longer holds.
/// </summary>
internal interface IConcurrentInvariantRestorationChecker;
