namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts;

/// <summary>
/// Untyped face of a provider for one conflict kind, under which the container hands all of them
/// to the merge conflict data provider.
/// </summary>
internal interface IConcurrentSpecificMergeConflictDataProvider
{
}
