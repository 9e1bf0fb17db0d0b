using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Bundles everything the handling pipeline needs to cut a table presentation of data
/// type <typeparamref name="TTableInStampData"/> whose cells flow from a cell source of
/// type <typeparamref name="TTableSource"/>. Derived classes supply the cell source,
/// its block preparer and the content keys.
/// </summary>
/// <typeparam name="TTableInStamp">
/// The table facade which describes the saved table and its placement settings.
/// </typeparam>
/// <typeparam name="TTableInStampData">
/// The table data which holds the drawing cache of the table and its stamp parts.
/// </typeparam>
/// <typeparam name="TTableSource">
/// The cell source which flows behind the cut's request.
/// </typeparam>
internal abstract class TableInStampKindBase<TTableInStamp, TTableInStampData, TTableSource>
    : ITableInStampKind, ITableInStampKind<TTableInStamp, TTableInStampData>
    where TTableInStamp : class, ITableInStamp
    where TTableInStampData : class, ITableInStampData<TTableInStamp>
{
    /// <summary>
    /// Gets the content keys of <paramref name="tableData"/>'s source.
    /// </summary>
    public abstract ConstantList<TableInStampContentKey> ContentKeysOf(TTableInStampData tableData);

    /// <summary>
    /// Builds the block preparer which streams the kind's cell source into the placed
    /// block.
    /// </summary>
    protected abstract ITableBlockPreparer<TTableSource> CreateSourceBlockPreparer(
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory);

    /// <summary>
    /// Converts the saved table into the kind's cell source.
    /// </summary>
    protected abstract TTableSource SourceOf(TTableInStamp table, TTableInStampData tableData);

    /// <summary>
    /// <see cref="ITableInStampKind.DataType"/>.
    /// </summary>
    public Type DataType => typeof(TTableInStampData);

    /// <summary>
    /// <see cref="ITableInStampKind.CreateCutter"/>.
    /// </summary>
    public ITableInStampDataCutter<TTableInStampData> CreateCutter(
        IConcurrentStampPartsProvider stampPartsProvider,
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
        IConcurrentTableInStampLayoutWriter layoutWriter)
    {
        Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
        Guard.ThrowIf.Argument.IsNull(tableReferenceBlockPreparerFactory, nameof(tableReferenceBlockPreparerFactory));
        Guard.ThrowIf.Argument.IsNull(documentationRegisterBlockPreparerFactory, nameof(documentationRegisterBlockPreparerFactory));
        Guard.ThrowIf.Argument.IsNull(layoutWriter, nameof(layoutWriter));

        // The cutter and the cut-job reader each build their own TableInStampCutter, so they share
        // no block preparer instance.
        return new DataCutter(this, CreateSourceCutter(
            stampPartsProvider, tableReferenceBlockPreparerFactory,
            documentationRegisterBlockPreparerFactory, layoutWriter));
    }

    /// <summary>
    /// <see cref="ITableInStampKind.CreateCutJobReader"/>.
    /// </summary>
    public ITableInStampCutJobReader CreateCutJobReader(
        IConcurrentStampPartsProvider stampPartsProvider,
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
        IConcurrentTableInStampLayoutWriter layoutWriter)
    {
        Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
        Guard.ThrowIf.Argument.IsNull(tableReferenceBlockPreparerFactory, nameof(tableReferenceBlockPreparerFactory));
        Guard.ThrowIf.Argument.IsNull(documentationRegisterBlockPreparerFactory, nameof(documentationRegisterBlockPreparerFactory));
        Guard.ThrowIf.Argument.IsNull(layoutWriter, nameof(layoutWriter));

        return new CutJobReader(this, CreateSourceCutter(
            stampPartsProvider, tableReferenceBlockPreparerFactory,
            documentationRegisterBlockPreparerFactory, layoutWriter));
    }

    /// <summary>
    /// Builds the cutter over the kind's own cell source — shared wiring of the cutter
    /// and the cut-job reader.
    /// </summary>
    private TableInStampCutter<TTableSource> CreateSourceCutter(
        IConcurrentStampPartsProvider stampPartsProvider,
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
        IConcurrentTableInStampLayoutWriter layoutWriter)
        => new(stampPartsProvider,
            CreateSourceBlockPreparer(
                tableReferenceBlockPreparerFactory, documentationRegisterBlockPreparerFactory),
            layoutWriter);

    /// <summary>
    /// Reads the cut request of the table data record: the kind's source of the saved
    /// facade, its placement settings and its stamp's sheets.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> when the data holds a complete table; otherwise,
    /// <see langword="false"/> — <paramref name="request"/> is then
    /// <see langword="null"/>.
    /// </returns>
    private bool TryReadRequest(
        FamilyId tableId, TTableInStampData tableData,
        [NotNullWhen(true)] out TableInStampCutRequest<TTableSource>? request)
    {
        // A table counts as complete only when its facade is cached and its stamp sheets can be
        // read; otherwise no request is built and nothing is cut or queued.
        TTableInStamp? table = tableData.FamilyCache?.GetData();

        if (table == null || !StampSheets.TryRead(tableData, out StampSheets sheets))
        {
            request = null;
            return false;
        }

        // The source and the settings are taken from the facade when the request is read, so later
        // changes to the facade do not reach a request that is already built.
        request = new TableInStampCutRequest<TTableSource>(
            tableId, SourceOf(table, tableData), TableInStampSettings.Of(table), sheets);
        return true;
    }

    /// <summary>
    /// Cuts the table presentation over the kind's own cell source.
    /// </summary>
    private sealed class DataCutter : ITableInStampDataCutter<TTableInStampData>
    {
        private readonly TableInStampKindBase<TTableInStamp, TTableInStampData, TTableSource> _kind;
        private readonly TableInStampCutter<TTableSource> _cutter;

        /// <summary>
        /// Initializes an instance which cuts with <paramref name="kind"/>'s source
        /// through <paramref name="cutter"/>.
        /// </summary>
        public DataCutter(
            TableInStampKindBase<TTableInStamp, TTableInStampData, TTableSource> kind,
            TableInStampCutter<TTableSource> cutter)
        {
            Guard.ThrowIf.Argument.IsNull(kind, nameof(kind));
            Guard.ThrowIf.Argument.IsNull(cutter, nameof(cutter));

            _kind = kind;
            _cutter = cutter;
        }

        /// <summary>
        /// <see cref="ITableInStampDataCutter{TData}.TryCut"/>.
        /// </summary>
        public bool TryCut(
            CadController cadController, FamilyId tableId, TTableInStampData tableData,
            PositiveScalar dwgScale, TransformationMatrixStruct documentScaling,
            [NotNullWhen(true)] out TableInStampCut? cut)
        {
            Guard.ThrowIf.Argument.IsNull(tableData, nameof(tableData));

            // An incomplete table record gives false with a null cut, without reaching the shared
            // cutter.
            if (!_kind.TryReadRequest(tableId, tableData, out TableInStampCutRequest<TTableSource>? request))
            {
                cut = null;
                return false;
            }

            return _cutter.TryCut(cadController, request, tableData, dwgScale, documentScaling, out cut);
        }
    }

    /// <summary>
    /// Reads the cut jobs of the kind's tables through the kind's own cell source.
    /// </summary>
    private sealed class CutJobReader : ITableInStampCutJobReader
    {
        private readonly TableInStampKindBase<TTableInStamp, TTableInStampData, TTableSource> _kind;
        private readonly TableInStampCutter<TTableSource> _cutter;

        /// <summary>
        /// Initializes an instance which reads jobs with <paramref name="kind"/>'s
        /// source through <paramref name="cutter"/>.
        /// </summary>
        public CutJobReader(
            TableInStampKindBase<TTableInStamp, TTableInStampData, TTableSource> kind,
            TableInStampCutter<TTableSource> cutter)
        {
            Guard.ThrowIf.Argument.IsNull(kind, nameof(kind));
            Guard.ThrowIf.Argument.IsNull(cutter, nameof(cutter));

            _kind = kind;
            _cutter = cutter;
        }

        /// <summary>
        /// <see cref="ITableInStampCutJobReader.TryRead"/>.
        /// </summary>
        public bool TryRead(
            ViewId sheetId, IDataCacheEntry<ITableInStampData<ITableInStamp>> tableDataEntry,
            [NotNullWhen(true)] out TableInStampCutJob? job)
        {
            Guard.ThrowIf.Argument.IsNull(tableDataEntry, nameof(tableDataEntry));

            // An entry of another kind's data type is a caller error and throws, carrying the
            // entry's data interface id, instead of returning false.
            if (tableDataEntry is not IDataCacheEntry<TTableInStampData> typedTableData)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(tableDataEntry), ((IDataCacheEntry)tableDataEntry).DataIfaceId, null);
            }

            // An entry whose data is not loaded yet gives no job rather than an error.
            if (typedTableData.GetData() is not TTableInStampData tableData
                || !_kind.TryReadRequest(new FamilyId(tableDataEntry.Id), tableData, out TableInStampCutRequest<TTableSource>? request))
            {
                job = null;
                return false;
            }

            // The content keys are read from the same data snapshot the request was built from.
            job = TableInStampCutJob.Of(
                _cutter, sheetId, request, tableDataEntry, _kind.ContentKeysOf(tableData));
            return true;
        }
    }
}
