/*
 * Provides a type test that tells whether an untyped cache entry holds drawable family data for a
 * given facade type.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments;

public static class DataCacheEntryExtensions
{
    /// <summary>
    /// The result comes only from the runtime type test against the typed drawable-family entry
    /// interface; a null entry throws through the guard rather than returning false.
    /// </summary>
    public static bool IsEntryOfDrawableFamilyData<TFamilyFacade>(this IDataCacheEntry entry) 
        where TFamilyFacade : class, IDrawable
    {
        Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
        return entry is IDataCacheEntry<IDrawableFamilyData<TFamilyFacade>>;
    }
}
