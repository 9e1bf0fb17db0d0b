using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Pair of data cache entries to fill in the register's content and templates.
/// </summary>
public sealed record DocumentationRegisterFillEntries<
    TTemplates>(
        IDataCacheEntry<DocumentationRegisterContent> Content,
        IDataCacheEntry<TTemplates> Templates) where TTemplates : class;
