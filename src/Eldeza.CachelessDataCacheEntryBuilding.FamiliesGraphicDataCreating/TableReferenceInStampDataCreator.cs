/*
 * Table reference variant of the table-in-stamp creator. A table counts as having a source when
 * its SourceViewId is not empty. Its data combines the table's cache entry, the owning stamp's
 * data, the optional sheet sources and the stamp parts prepared by TableInStampDataCreatorBase.
 * Table view content is not read; instead, an empty content entry keyed by the source view id is
 * passed in.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using Documentation.StampValueSources;
    using ModelsRepository.BasicData.Documentation;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.Documentation;
    using ModelsRepository.DataCache.Tables;
    using ModelsRepository.Services;
    using Prisarix.Common.Guard;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using TableView.ProfileDataBuilding;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class TableReferenceInStampDataCreator
        : TableInStampDataCreatorBase<ITableReferenceInStamp, ITableReferenceInStampData>
    {
        public TableReferenceInStampDataCreator(
            IConcurrentStampValueSources valueSources,
            IConcurrentTableTemplateBuilder templateBuilder,
            IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
            : base(
                valueSources,
                templateBuilder,
                fieldIdProvider)
        {
            ThrowIf.Argument.IsNull(valueSources, nameof(valueSources));
            ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));
            ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        }

        /// <summary>
        /// Returning false makes the base return an empty entry before reading the stamp, the sheet
        /// sources or the parts.
        /// </summary>
        protected override bool HasSource(ITableReferenceInStamp table)
        {
            ThrowIf.Argument.IsNull(table, nameof(table));
            return !table.SourceViewId.IsEmpty;
        }

        protected override ITableReferenceInStampData CreateTableInStampData(
            IDataCacheEntry<ITableReferenceInStamp> familyCache,
            IDataCacheEntry<IStampData> stampData,
            IDataCacheEntry<DocumentationSheetStampSources>? sheetSources,
            ConstantList<IDataCacheEntry<IStampData>> parts,
            ITableReferenceInStamp table)
        {
            // sheetSources is not checked because the base passes null when no sheet sources could
            // be read.
            ThrowIf.Argument.IsNull(familyCache, nameof(familyCache));
            ThrowIf.Argument.IsNull(stampData, nameof(stampData));
            // parts is a struct, so instead of a null check its IsValid flag must be true.
            ThrowIf.Argument.IsStructNotInitialized(parts.IsValid, nameof(parts));
            ThrowIf.Argument.IsNull(table, nameof(table));

            // The content entry is keyed by the source view id, which HasSource has already
            // required to be non-empty.
            return new TableReferenceInStampData(
                familyCache,
                stampData,
                sheetSources,
                parts,
                CachelessDataCacheEntry.Empty<TableViewContent>(table.SourceViewId.AsUntyped()));
        }
    }
}
