/*
 * Template entries for the reference and attached documents register, holding only the register's
 * table template.
 */
using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed record ReferenceAndAttachedDocumentsRegisterTemplateEntries(
    IDataCacheEntry<TableTemplate>? RegisterTemplate) : IDataWithInnerEntries
{
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            // With no template, the sequence is empty. With one, it contains exactly that entry.
            if (RegisterTemplate is not null)
            {
                yield return RegisterTemplate;
            }
        }
    }
}
