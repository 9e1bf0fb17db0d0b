/*
 * Shows a table placed inside a stamp, generic over the table family type and its cached data.
 * `TryPrepareBlock` reads the cached data slice and the document and DWG scales of the view. From
 * these it asks the cutter for a table cut, passing a scaling matrix computed from the document
 * scale. It then keeps the cut's table origin. Scaling is applied through the matrix handed to the
 * cutter, and `GetScalingMatrix` returns identity, so the base class adds no scaling of its own.
 * `TryGetStampId` reads the owning stamp's id from the same cached data.
 */
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using System.ComponentModel;

namespace Eldeza.CadViewDocuments.Stamps;

internal class TableInStampViewRepresentation<TTableInStamp, TTableInStampData> : TableMirrorViewRepresentationBase<TTableInStampData>, ITableInStampViewRepresentation
    where TTableInStamp : class, ITableInStamp
    where TTableInStampData : class, ITableInStampData<TTableInStamp>
{
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
    private readonly ITableInStampDataCutter<TTableInStampData> _cutter;
    /// <summary>
    /// Null until a `TryPrepareBlock` call succeeds. A failed call leaves the value from the
    /// previous success in place.
    /// </summary>
    private Position3D? _tableOrigin;

    internal TableInStampViewRepresentation(IConcurrentEventPublisher eventPublisher
        , IDataCacheEntry<TTableInStampData> familyDataCache
        , IDataCacheEntry<ISpaceDwgViewData> dwgViewData
        , IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator
        , ITableInStampDataCutter<TTableInStampData> cutter)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(cutter);

        _scalingMatrixCalculator = scalingMatrixCalculator;
        _cutter = cutter;
    }

    [Localizable(false)]
    protected sealed override string MirrorBlockTableRecordHardPointerName => "TableInStampMirrorId";

    public bool TryGetStampId(out FamilyId stampId)
    {
        // A missing slice, a missing family cache or missing data all yield null here, and each of
        // these cases returns false.
        var tableInStamp = this.DataCacheSlice?.FamilyCache?.GetData();

        if (tableInStamp is null)
        {
            stampId = default;
            return false;
        }

        stampId = tableInStamp.StampId;
        return true;
    }

    protected sealed override bool TryPrepareBlock(CadController cadController
        , out PlacedTableBlock tableBlock)
    {
        var dataCacheEntry = this.DataCacheSlice;

        // Without a data slice there is nothing to cut, so no block is produced.
        if (dataCacheEntry is null)
        {
            tableBlock = default;
            return false;
        }
        // The document scale feeds the scaling matrix below, cast to double for the calculator.
        // The DWG scale is passed to the cutter as it is.
        var documentScale = this.DwgViewDataEntry.GetDocumentScaleOrDefault();

        // The cutter gets the family id of this representation, the data slice, both scales and
        // the matrix. It decides whether a block can be produced.
        if (!_cutter.TryCut(cadController
            , this.Id.GetFamilyId()
            , dataCacheEntry
            , this.DwgViewDataEntry.GetDwgScaleOrDefault()
            , _scalingMatrixCalculator.Calculate((double)documentScale)
            , out var tableCut))
        {
            tableBlock = default;
            return false;
        }
        // The origin is stored only on success, next to the block returned to the base class.
        _tableOrigin = tableCut.TableOrigin;
        tableBlock = tableCut.Block;
        return true;
    }

    /// <summary>
    /// Identity, because the scale was already applied through the matrix given to the cutter.
    /// </summary>
    protected sealed override TransformationMatrixStruct GetScalingMatrix()
        => TransformationMatrixStruct.Identity;

    /// <summary>
    /// Tables in stamps offer no custom grip points.
    /// </summary>
    protected sealed override IEnumerable<DefaultCustomGripData> GetCustomGripPoints(EntityController entityController
        , in TransformationMatrixStruct ownerTransformation)
        => Array.Empty<DefaultCustomGripData>();
}
