/*
 * Positional record bundling the six cache entries a stamp-placed documentation register needs, so
 * they travel as one constructor argument to DocumentationRegisterInStampData. That class passes
 * the first four to its base and keeps Content and Templates; as a record, two bundles compare
 * equal when all six members do.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.InStamps;
using Eldeza.ModelsRepository.DataCache.InStamps;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed record DocumentationRegisterInStampEntries<TRegisterInStamp, TTemplates>(
    IDataCacheEntry<TRegisterInStamp> FamilyCache,
    IDataCacheEntry<IStampData> StampData,
    IDataCacheEntry<DocumentationSheetStampSources> SheetSources,
    ConstantList<IDataCacheEntry<IStampData>> Parts,
    IDataCacheEntry<DocumentationRegisterContent> Content,
    IDataCacheEntry<TTemplates> Templates)
    where TRegisterInStamp : class, IDocumentationRegisterInStamp
    where TTemplates : class;
