using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Tables;
using Guard;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Extensions;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// The template of the sheets register and the template of the documents register of a working drawings document set.
/// </summary>
public sealed record WorkingDrawingsRegisterTemplateEntries(
    IDataCacheEntry<TableTemplate> Sheets,
    IDataCacheEntry<TableTemplate> Documents) : IDataWithInnerEntries
{
    /// <summary>
    /// Yields only the templates that are set, so the sequence holds zero, one or two entries, with
    /// Sheets always first when present.
    /// </summary>
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            if (Sheets is not null)
            {
                yield return Sheets;
            }

            if (Documents is not null)
            {
                yield return Documents;
            }
        }
    }
}
