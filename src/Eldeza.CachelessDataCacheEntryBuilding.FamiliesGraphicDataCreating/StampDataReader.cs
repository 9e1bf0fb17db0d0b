/*
 * Reads a stamp into a cache-less IStampData entry keyed by the stamp's untyped family id. Sheet
 * sources are optional: when DocumentationSheetStampSourcesReader.TryRead fails, the entry is
 * still built with null sources. The stamp's texts are read from the value sources in either case.
 * A stamp read here has no owner stamp entry and its final flag is false, unlike the table parts
 * built in TableInStampDataCreatorBase.ReadPart.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Documentation.StampValueSources;
    using ModelsRepository.BasicData.Documentation;
    using ModelsRepository.BasicData.Grips;
    using ModelsRepository.Connection;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.Documentation;
    using Prisarix.Common.Guard;
    using System;
    using TableView.ProfileDataBuilding;

    internal static class StampDataReader
    {
        public static IDataCacheEntry<IStampData> Read(
            IStamp stamp,
            IRepositoryReadAccess readConnection,
            IConcurrentStampValueSources valueSources,
            IConcurrentTableTemplateBuilder templateBuilder)
        {
            ThrowIf.Argument.IsNull(stamp, nameof(stamp));
            ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));
            ThrowIf.Argument.IsNull(valueSources, nameof(valueSources));
            ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));

            // Null, not an exception, when the sources cannot be read, so the stamp still produces
            // data.
            IDataCacheEntry<DocumentationSheetStampSources>? sheetSources
                = DocumentationSheetStampSourcesReader.TryRead(
                    stamp.FamilyId,
                    readConnection,
                    valueSources,
                    templateBuilder,
                    out var value)
                    ? value
                    : default;

            // The two trailing arguments are the owner stamp entry and the flag that ReadPart sets
            // from the Transformation property; a stamp read on its own gets neither.
            return CachelessDataCacheEntry.FromData(
                stamp.FamilyId.AsUntyped(),
                new StampData(
                    Array.Empty<IDataCacheEntry<GripGroup>>(),
                    CachelessDataCacheEntry.FromFamily(stamp),
                    DocumentationSheetStampSourcesReader.ReadTexts(valueSources, stamp),
                    sheetSources,
                    default,
                    false));
        }
    }
}
