namespace Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;

/// <summary>
/// The project's clip reference cycles, one entry per target view taking part in one.
/// </summary>
public interface IProjectViewClipReferenceCyclicDependenciesData : IDataWithInnerEntries
{
    IReadOnlyList<IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>> CyclicDependencies { get; }
}
