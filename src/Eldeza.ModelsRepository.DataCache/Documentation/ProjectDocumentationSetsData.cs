using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// All documentation sets of a project, each as its own cache entry.
/// </summary>
public sealed class ProjectDocumentationSetsData : IDataWithInnerEntries
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectDocumentationSetsData"/>
    /// class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sets"/> is not initialized.
    /// </exception>
    public ProjectDocumentationSetsData(ConstantList<IDataCacheEntry<IProductData>> sets)
    {
        // Rejects a default ConstantList struct; an empty valid list means the project has no
        // sets.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sets.IsValid, nameof(sets));

        Sets = sets;
    }
    
    public ConstantList<IDataCacheEntry<IProductData>> Sets { get; }

    /// <inheritdoc />
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Sets.AsEnumerable();
}
