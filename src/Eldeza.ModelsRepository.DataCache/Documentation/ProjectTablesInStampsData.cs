using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Все таблицы штампов проекта. <br/>
/// Используется при заполнении штампов других документов,
/// для получения указателя на заполненную таблицу в штампе.
/// </summary>
public sealed class ProjectTablesInStampsData : IDataWithInnerEntries
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectTablesInStampsData"/>
    /// class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sets"/> is not initialized.
    /// </exception>
    public ProjectTablesInStampsData(ConstantList<IDataCacheEntry<DocumentationSetTablesInStampsData>> sets)
    {
        // Rejects a default ConstantList struct; an empty valid list yields no dependencies.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sets.IsValid, nameof(sets));

        Sets = sets;
    }

    public ConstantList<IDataCacheEntry<DocumentationSetTablesInStampsData>> Sets { get; }

    /// <inheritdoc />
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Sets.AsEnumerable();
}
