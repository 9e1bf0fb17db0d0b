/*
 * Wraps the per-sheet stamp table entries of one documentation set. It exposes every sheet's
 * tables as one flat sequence of inner cache entries, in sheet order and then table order.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed class DocumentationSetTablesInStampsData : IDataWithInnerEntries
{
    /// <summary>
    /// Initializes new instance of the <see cref="DocumentationSetTablesInStampsData"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sheets"/> is not initialized.
    /// </exception>
    public DocumentationSetTablesInStampsData(ConstantList<SheetTableInStampEntries> sheets)
    {
        // Rejects a list whose IsValid flag reports it as uninitialized, so Sheets can always be
        // enumerated.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sheets.IsValid, nameof(sheets));

        Sheets = sheets;
    }
    
    public ConstantList<SheetTableInStampEntries> Sheets { get; }

    /// <inheritdoc />
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            // The iterator is lazy and walks Sheets again on every enumeration. A sheet with no
            // tables adds nothing.
            foreach (var sheet in Sheets)
            {
                foreach (var item in sheet.Tables)
                {
                    yield return item;
                }
            }
        }
    }
}
