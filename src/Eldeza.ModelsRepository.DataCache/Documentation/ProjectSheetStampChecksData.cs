using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Sheet stamp check results for every set of a project.
/// </summary>
public sealed class ProjectSheetStampChecksData : IDataWithInnerEntries
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectSheetStampChecksData"/>
    /// class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sets"/> is not initialized.
    /// </exception>
    public ProjectSheetStampChecksData(ConstantList<IDataCacheEntry<SheetStampChecksData>> sets)
    {
        // Rejects a default ConstantList struct; an empty valid list is allowed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sets.IsValid, nameof(sets));

        Sets = sets;
    }
    
    public ConstantList<IDataCacheEntry<SheetStampChecksData>> Sets { get; }

    /// <inheritdoc />
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Sets.AsEnumerable();
}
