/*
 * Shared creation logic for tables placed in a stamp, parameterised by the table facade type and
 * the data type a subclass builds. Create casts the family and returns an empty entry when the
 * subclass's HasSource reports no source. Otherwise it reads the optional sheet sources, the
 * owning stamp's data through StampDataReader, and one entry per stamp part, then passes them all
 * to CreateTableInStampData. A failed lookup of the owning stamp or of a part yields an empty
 * entry for that id instead of an exception, so a partly missing stamp still produces table data.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Documentation.StampValueSources;
    using ModelsRepository.BasicData;
    using ModelsRepository.BasicData.Documentation;
    using ModelsRepository.BasicData.Grips;
    using ModelsRepository.Connection;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.Documentation;
    using ModelsRepository.DataProvider;
    using ModelsRepository.Families;
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.Services;
    using Prisarix.Common.Guard;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using System;
    using TableView.ProfileDataBuilding;

    internal abstract class TableInStampDataCreatorBase<TTableInStamp, TData>
        : IDrawableFamilyDataCreator
        where TTableInStamp : class, ITableInStamp
        where TData : class, ITableInStampData<TTableInStamp>
    {
        private readonly IConcurrentStampValueSources _valueSources;
        private readonly IConcurrentTableTemplateBuilder _templateBuilder;
        /// <summary>
        /// Field id of the stamp's Transformation property. It is resolved once here and used in
        /// ReadPart to tell whether a part holds a non-default transformation.
        /// </summary>
        private readonly DataValueFieldId _transformationFieldId;

        protected TableInStampDataCreatorBase(
            IConcurrentStampValueSources valueSources,
            IConcurrentTableTemplateBuilder templateBuilder,
            IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
        {
            ThrowIf.Argument.IsNull(valueSources, nameof(valueSources));
            ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));
            ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

            _valueSources = valueSources;
            _templateBuilder = templateBuilder;
            _transformationFieldId
                = fieldIdProvider.FromPredefinedFacade<IStamp, Prisarix.Common.ValueObjects.Common.TransformationMatrix>(stamp => stamp.Transformation);
        }

        /// <summary>
        /// Taken from the generic argument, so each subclass handles exactly its own table facade
        /// type.
        /// </summary>
        public Type FamilyInterfaceType => typeof(TTableInStamp);

        public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection)
        {
            ThrowIf.Argument.IsNull(family, nameof(family));
            ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));

            var table = family as TTableInStamp;
            if (table is null)
                throw new InvalidOperationException($"Unsupported type: {family.GetType()}");

            var familyId = table.FamilyId.AsUntyped();
            var familyCache = CachelessDataCacheEntry.FromFamily(table);

            // Checked before any repository reads: a table without a source gets an empty TData
            // entry keyed by its id, and its stamp and parts are never read.
            if (!HasSource(table))
                return CachelessDataCacheEntry.Empty<TData>(familyId);

            IDataCacheEntry<DocumentationSheetStampSources>?
                sources = DocumentationSheetStampSourcesReader.TryRead(table.FamilyId, readConnection, _valueSources, _templateBuilder, out var value)
                ? value : default;

            // Read before ReadParts because the parts reuse this stamp's family cache; if this
            // entry is empty, every part comes back empty too.
            var stampData = ReadStampData(table.StampId, readConnection);

            return CachelessDataCacheEntry.FromData(
                familyId,
                CreateTableInStampData(familyCache, stampData, sources, ReadParts(table, stampData, sources, readConnection), table));
        }

        private IDataCacheEntry<IStampData> ReadStampData(
            FamilyId stampId,
            IRepositoryReadAccess readConnection)
        {
            // Both the owner lookup and the predefined family lookup must succeed, although the
            // owner value is not used afterwards. Either failure gives an empty IStampData entry
            // keyed by the stamp id.
            var owner = default(OneOfReadOnlyFamilyOwners);
            if (!readConnection.TryGetFamilyOwner(stampId, ref owner)
                || !readConnection.TryGetPredefinedFamily(stampId, out var stamp))
            {
                return CachelessDataCacheEntry.Empty<IStampData>(stampId.AsUntyped());
            }

            return StampDataReader.Read(stamp.As<IStamp>(), readConnection, _valueSources, _templateBuilder);
        }

        private ConstantList<IDataCacheEntry<IStampData>> ReadParts(
            TTableInStamp table,
            IDataCacheEntry<IStampData> stampData,
            IDataCacheEntry<DocumentationSheetStampSources>? sheetSources,
            IRepositoryReadAccess readConnection)
        {
            // With no owner there is no product view id to build part ids from, so the result is
            // an empty list. Otherwise the list has one entry per id, in the order
            // StampPartId.OfTable yields them.
            var owner = default(OneOfReadOnlyFamilyOwners);
            if (!readConnection.TryGetFamilyOwner(table.FamilyId, ref owner))
                return ConstantList<IDataCacheEntry<IStampData>>.Empty;

            var viewId = owner.AsProductView().Id;
            // Null when the stamp entry carries no data, as with the empty entry from
            // ReadStampData. In that case each part becomes an empty entry keyed by its own family
            // id, so the list length still equals partIds.Count.
            var ownerStampCache = stampData.GetData()?.FamilyCache;

            var partIds = StampPartId.OfTable(table.StampId, table.FamilyId, table.PartCount, viewId);
            // The capacity equals partIds.Count because the loop below adds exactly one entry per
            // id.
            var builder = ConstantList.CreateBuilder<IDataCacheEntry<IStampData>>(partIds.Count);

            foreach (var partId in partIds)
            {
                builder.Add(
                    ownerStampCache is not null
                    ? ReadPart(partId, ownerStampCache, sheetSources, readConnection)
                    : CachelessDataCacheEntry.Empty<IStampData>(partId.ToFamilyId().AsUntyped()));
            }

            return builder.MoveToConstant();
        }

        /// <summary>
        /// Builds a part the same way StampDataReader.Read builds a stamp, but attaches the owner
        /// stamp's cache and uses the sheet sources read for the table rather than the part's own.
        /// The final flag is true when the part's Transformation property is not the default value.
        /// A part missing from the repository gives an empty entry keyed by its family id.
        /// </summary>
        private IDataCacheEntry<IStampData> ReadPart(
            StampPartId partId,
            IDataCacheEntry<IStamp> ownerStamp,
            IDataCacheEntry<DocumentationSheetStampSources>? sheetSources,
            IRepositoryReadAccess readConnection)
        {
            var familyId = partId.ToFamilyId();
            if (!readConnection.TryGetPredefinedFamily(familyId, out var stamp))
                return CachelessDataCacheEntry.Empty<IStampData>(familyId.AsUntyped());

            var stampFacade = stamp.As<IStamp>();

            return CachelessDataCacheEntry.FromData(
                familyId.AsUntyped(),
                new StampData(
                    Array.Empty<IDataCacheEntry<GripGroup>>(),
                    CachelessDataCacheEntry.FromFamily(stampFacade),
                    DocumentationSheetStampSourcesReader.ReadTexts(_valueSources, stampFacade),
                    sheetSources,
                    ownerStamp,
                    !stamp.GetProperty(_transformationFieldId).IsDefault));
        }

        /// <summary>
        /// Decides whether Create builds data at all; false makes Create return an empty entry
        /// straight away.
        /// </summary>
        protected abstract bool HasSource(TTableInStamp table);

        /// <summary>
        /// Called once per Create, after the stamp and parts are read; sheetSources may be null and
        /// parts may be an empty list.
        /// </summary>
        protected abstract TData CreateTableInStampData(
            IDataCacheEntry<TTableInStamp> familyCache,
            IDataCacheEntry<IStampData> stampData,
            IDataCacheEntry<DocumentationSheetStampSources>? sheetSources,
            ConstantList<IDataCacheEntry<IStampData>> parts,
            TTableInStamp table);
    }
}
