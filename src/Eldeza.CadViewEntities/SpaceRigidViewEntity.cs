/*
 * Implements a CAD database entity that shows a view of a model object either as a real object
 * mapping or as a movable fake preview, and hands drawing, grips, extents, transforms and
 * subentity queries to an attached view representation mediator. SetUpEntity attaches the mediator
 * and an associativity service; ClearEntity detaches them and keeps the bounding box and scale so
 * a wireframe proxy box can still be drawn and saved. DwgOutFields and DwgInFields write and read
 * one ordered record: version string, instance id, local transform, proxy box and scale, two id
 * maps and optional clone metadata. Grip moves try the associativity session first and fall back
 * to the mediator or to stored grip offsets, while drag start and end open and close that session.
 */
using Eldeza.CadCommands;
using Eldeza.CadContextMenu;
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.DataStream;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.ParametricModeling;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using ApplicationException = System.ApplicationException;
using DbExtents = Prisarix.CadInterop.Objects.Primitives.DbExtents;
using GsMarker = Prisarix.CadInterop.Objects.Primitives.GsMarker;
using IDataCacheEntry = Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData>;
using ISpaceDataCacheEntry = Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>;
using OpenCadObjectService = Prisarix.CadInterop.Services.OpenCadObjectService;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Registers the class with the CAD platform under the given DWG class name, together with the
/// context menu interface it is linked to.
/// </summary>
[CadDbEntityInheritor(typeof(ICommonContextMenu), DwgClassName = "Galmeria.CadViewEntities.SpaceRigidViewEntity")]
public sealed class SpaceRigidViewEntity : CadDbEntityBase
{
    /// <summary>
    /// Format tag written at the head of the DWG record; DwgOutFields always writes Version1, and
    /// ReadCloneMeta decides from it whether a clone metadata block follows.
    /// </summary>
    private enum DwgVersion
    {
        /// <summary>
        /// Version0 records end after the object id map and carry no clone metadata flag.
        /// </summary>
        Version0 = 0,
        /// <summary>
        /// Version1 records add a bool flag and, when it is true, a serialized CloningMetaData
        /// block.
        /// </summary>
        Version1 = 1
    }

    #region Fields

    // references
    private readonly IEntityDatabaseProvider _databaseProvider;

    /// <summary>
    /// Null while the entity is not set up; most overrides then fall back to empty results or to
    /// the proxy box.
    /// </summary>
    private IViewRepresentationMediator? _representationMediator;
    /// <summary>
    /// Supplies the session used for associative grip moves; set by SetUpEntity, closed and cleared
    /// by ClearEntity.
    /// </summary>
    private IAssociativityCadObjectService? _associativityCadObjectService;

    // internal data
    private bool _isDragActive;
    /// <summary>
    /// Exposed through CloneMeta and saved only for non-real mappings, because WriteCloneMeta skips
    /// it and ReadCloneMeta throws for real objects.
    /// </summary>
    private CloningMetaData? _cloneMeta;
    /// <summary>
    /// True when the entity stands for the real object: the local transform is then neither pushed
    /// for drawing nor applied to extents, and grip moves, erase and osnap go to the mediator.
    /// </summary>
    private bool _isRealObjectMapping;
    /// <summary>
    /// Starts true so the first InvalidateGraphicParts call with a mediator rebuilds the graphics;
    /// it is cleared only there.
    /// </summary>
    private bool _isGraphicsModified = true;
    /// <summary>
    /// Grip offsets gathered while a fake object is moved without associativity; they are passed to
    /// every world and viewport draw so the preview follows the grips.
    /// </summary>
    private readonly CadGripOffsetsCollection _customCadGripOffsets = new();

    /// <summary>
    /// Box drawn as a wireframe and written to DWG while no mediator is attached; filled from the
    /// mediator on ClearEntity or from the DWG record on load.
    /// </summary>
    private DbExtents _persistProxyBoundBox = new(CadPoint3D.Zero, CadPoint3D.Zero);
    /// <summary>
    /// Scale passed to the wireframe box and saved with it; 1 until a mediator scale or a loaded
    /// value replaces it.
    /// </summary>
    private double _persistProxyScale = 1;
    /// <summary>
    /// Id maps last read from DWG; they are handed to the mediator through an IdReader whenever a
    /// mediator is attached or a record is read, and written back unchanged while no mediator is
    /// attached.
    /// </summary>
    private Dictionary<string, ObjectId> _hardPointerIds = [];
    private Dictionary<string, ObjectId> _objectIds = [];

    // persistent data
    private CadMatrix3D _localTransformMatrix = new(
        CadPoint3D.Zero,
        CadVector3D.XAxis,
        CadVector3D.YAxis,
        CadVector3D.ZAxis);

    /// <summary>
    /// Id of the shown instance; taken from the mediator's view representation on attach, or read
    /// from the DWG record.
    /// </summary>
    private InstanceId _persistInstanceId = InstanceId.Empty;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// The context is checked after the base constructor has already received it.
    /// </summary>
    public SpaceRigidViewEntity(ICadContext context)
        : base(context)
    {
        ThrowIf.Argument.IsNull(context);

        // One database provider per entity, passed to the mediator on every draw, invalidation and
        // grip query.
        _databaseProvider = new LazyParticularEntityDatabaseProvider(this);
    }

    #endregion Constructors

    #region Properties

    public CadMatrix3D LocalTransformMatrix
    {
        get
        {
            AssertReadEnabled();
            return _localTransformMatrix;
        }
        set
        {
            AssertWriteEnabled();
            _localTransformMatrix = value;
        }
    }

    public IViewRepresentationMediator? RepresentationMediator
    {
        get
        {
            AssertReadEnabled();
            return _representationMediator;
        }
        // No write assertion here: callers such as SetRepresentationMediator and CopyFrom assert
        // first, and the setter flags the graphics for rebuild.
        private set
        {
            _representationMediator = value;
            _isGraphicsModified = true;
        }
    }

    public InstanceId PersistInstanceId
    {
        get
        {
            AssertReadEnabled();
            return _persistInstanceId;
        }
        // Private setters skip the write assertion; they are reached only from methods that have
        // already asserted or are reading DWG data.
        private set
        {
            _persistInstanceId = value;
        }
    }

    public bool IsRealObjectMapping
    {
        get
        {
            AssertReadEnabled();
            return _isRealObjectMapping;
        }
        private set
        {
            _isRealObjectMapping = value;
        }
    }

    public CloningMetaData? CloneMeta
    {
        get
        {
            AssertReadEnabled();
            return _cloneMeta;
        }
        set
        {
            AssertWriteEnabled();
            _cloneMeta = value;
        }
    }

    #endregion Properties

    #region Private Methods

    /// <summary>
    /// Picks the draw mode: real mapping wins over dragging, so (true, true) gives
    /// RealObjectForVisualisation, (false, true) gives PreviewForMovedObject and (false, false)
    /// gives FakeObject.
    /// </summary>
    private static EntityDrawKind GetEntityDrawKind(bool realObjectMapping, bool isDragActive)
    {
        if (realObjectMapping)
        {
            return EntityDrawKind.RealObjectForVisualisation;
        }
        return isDragActive ? EntityDrawKind.PreviewForMovedObject : EntityDrawKind.FakeObject;
    }

    /// <summary>
    /// Draws the cached proxy box, the only graphics left once the mediator is detached.
    /// </summary>
    private void DrawProxyBoundBox(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw worldDraw)
    {
        var bbMin = _persistProxyBoundBox.Min;
        var bbMax = _persistProxyBoundBox.Max;

        worldDraw.Geometry().WireframeBox(bbMin, bbMax, _persistProxyScale);
    }

    #endregion Private Methods

    #region Overrides of CadDbEntityBase

    /// <summary>
    /// Keeps the same condition as InvalidateGraphicParts so the platform asks for invalidation
    /// only when that method will actually do work.
    /// </summary>
    protected override bool DoNeedInvalidateGraphicParts() =>
        RepresentationMediator is not null &&
        _isGraphicsModified;

    protected override void InvalidateGraphicParts(Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController)
    {
        if (RepresentationMediator is not null && _isGraphicsModified)
        {
            RepresentationMediator.InvalidateGraphicParts(graphicController, _databaseProvider, IsRealObjectMapping);
            // Cleared only after the mediator has rebuilt its parts, so a throwing rebuild leaves
            // the flag set and the next cycle retries.
            _isGraphicsModified = false;
        }
    }

    #endregion Overrides of CadDbEntityBase

    #region Public Methods

    /// <summary>
    /// Marks both this entity's flag and the platform's graphics record, so the next redraw
    /// rebuilds the mediator's graphic parts.
    /// </summary>
    public void DataModified()
    {
        _isGraphicsModified = true;
        RecordGraphicsModified(true);
    }

    public void InvalidateCadParts(CadEnvironment cadEnvironment)
    {
        // Refuses a default CadEnvironment before any state changes.
        ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

        AssertWriteEnabled();

        var preparedRepresentation = RepresentationMediator;
        preparedRepresentation?.InvalidateCadParts(cadEnvironment, _databaseProvider);

        // The entity's layer follows the view representation's layer; SetLayer is called only on a
        // mismatch, which avoids a needless layer change when they already agree.
        if (RepresentationMediator is not null)
        {
            var viewRepresentationLayerId = RepresentationMediator.ViewRepresentation.LayerId;
            if (!viewRepresentationLayerId.Equals(LayerId()))
            {
                SetLayer(viewRepresentationLayerId, true);
            }
        }
        // Set after the CAD parts are refreshed so the following graphics pass rebuilds against
        // them.
        _isGraphicsModified = true;
    }

    /// <summary>
    /// Both arguments are checked before anything is attached, so a null argument leaves the entity
    /// unchanged.
    /// </summary>
    public void SetUpEntity(
        IViewRepresentationMediator representationMediator,
        IAssociativityCadObjectService associativityCadObjectService)
    {
        ThrowIf.Argument.IsNull(associativityCadObjectService);
        ThrowIf.Argument.IsNull(representationMediator);

        SetRepresentationMediator(representationMediator);
        SetAssociativityCadObjectService(associativityCadObjectService);
    }

    /// <summary>
    /// Detaching the mediator first lets SetRepresentationMediator cache the proxy box; the
    /// associativity session is then closed before the service reference is dropped.
    /// </summary>
    public void ClearEntity(OpenCadObjectService openService)
    {
        SetRepresentationMediator(null);
        _associativityCadObjectService?.CloseSession(openService);
        SetAssociativityCadObjectService(null);
    }

    /// <summary>
    /// On detach, caches the outgoing representation's box and scale only if the graphics are up to
    /// date and the box is not None; on attach, adopts the representation's id and replays the
    /// stored id maps into the mediator.
    /// </summary>
    private void SetRepresentationMediator(IViewRepresentationMediator? representationMediator)
    {
        AssertWriteEnabled();

        if (representationMediator is null &&
            RepresentationMediator is { } prepared &&
            !_isGraphicsModified)
        {
            var boundingBox3D = prepared.ViewRepresentation.GetBoundBox();
            if (!boundingBox3D.Equals(BoundingBox3D.None))
            {
                _persistProxyBoundBox = boundingBox3D.ToDbExtents(1);
                _persistProxyScale = prepared.ViewRepresentation.DwgViewDataEntry.GetDwgScaleOrDefault();
            }
        }

        // The property setter marks graphics as modified, so a later detach skips the cache step
        // until a redraw has run.
        RepresentationMediator = representationMediator;

        if (RepresentationMediator is null)
        {
            return;
        }

        PersistInstanceId = RepresentationMediator.ViewRepresentation.Id.AsUntyped();
        var idReader = new IdReader(_hardPointerIds, _objectIds);
        RepresentationMediator.DwgIn(idReader);
    }

    private void SetAssociativityCadObjectService(IAssociativityCadObjectService? associativityCadObjectService)
    {
        _associativityCadObjectService = associativityCadObjectService;
    }

    /// <summary>
    /// Leaving or entering real mapping also ends any drag preview state; entering it resets the
    /// local transform to identity because real objects are drawn untransformed.
    /// </summary>
    public void MapRealObject(bool mapRealObject)
    {
        AssertWriteEnabled();

        IsRealObjectMapping = mapRealObject;
        _isDragActive = false;

        if (mapRealObject)
        {
            LocalTransformMatrix = new CadMatrix3D(
                CadPoint3D.Zero,
                CadVector3D.XAxis,
                CadVector3D.YAxis,
                CadVector3D.ZAxis);
        }
    }

    #endregion Public Methods

    #region Protected Methods

    #region Overrides of CadDbEntityBase

    /// <summary>
    /// Custom grip points are always requested, with the mediator's own attributes merged in when
    /// one is attached.
    /// </summary>
    protected override DrawableAttributes SubSetAttributes()
    {
        AssertReadEnabled();

        if (RepresentationMediator is null)
        {
            return DrawableAttributes.UsesCustomGripPoints;
        }

        return RepresentationMediator.SubSetAttributes() | DrawableAttributes.UsesCustomGripPoints;
    }

    /// <summary>
    /// Pushes the local transform for fake objects and pops it in finally under the same condition,
    /// so the transform stack stays balanced even when the mediator throws.
    /// </summary>
    protected override bool SubWorldDraw(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw worldDraw, Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController)
    {
        ThrowIf.Argument.IsNull(worldDraw);
        AssertReadEnabled();

        try
        {
            if (!IsRealObjectMapping)
            {
                worldDraw.Geometry().PushModelTransform(LocalTransformMatrix);
            }

            if (RepresentationMediator is { } representation)
            {
                // Plot or export output always uses RealObjectForExport, whatever the mapping or
                // drag state.
                var isExportOrPlot = worldDraw.Context().IsPlotGeneration();
                var drawKind = isExportOrPlot
                    ? EntityDrawKind.RealObjectForExport
                    : GetEntityDrawKind(IsRealObjectMapping, _isDragActive);
                return representation.SubWorldDraw(
                    _databaseProvider,
                    worldDraw,
                    graphicController,
                    _customCadGripOffsets,
                    drawKind);
            }
            else
            {
                // Without a mediator the cached proxy box is drawn and reported as fully drawn, so
                // no viewport draw is needed.
                DrawProxyBoundBox(worldDraw);
                return true;
            }
        }
        finally
        {
            if (!IsRealObjectMapping)
            {
                worldDraw.Geometry().PopModelTransform();
            }
        }
    }

    /// <summary>
    /// Mirrors SubWorldDraw's push and pop of the local transform; the early return for a missing
    /// mediator still passes through finally, so the pop runs.
    /// </summary>
    protected override void SubViewportDraw(
        Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw viewportDraw,
        ViewProps viewProps,
        Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController)
    {
        ThrowIf.Argument.IsNull(viewportDraw);
        AssertReadEnabled();

        try
        {
            if (!IsRealObjectMapping)
            {
                viewportDraw.Geometry().PushModelTransform(LocalTransformMatrix);
            }

            // Unlike SubWorldDraw there is no plot check here; the draw kind comes only from
            // mapping and drag state.
            if (RepresentationMediator is not { } representation)
            {
                return;
            }

            representation.SubViewportDraw(
                _databaseProvider,
                viewportDraw,
                graphicController,
                _customCadGripOffsets,
                GetEntityDrawKind(IsRealObjectMapping, _isDragActive));
        }
        finally
        {
            if (!IsRealObjectMapping)
            {
                viewportDraw.Geometry().PopModelTransform();
            }
        }
    }

    /// <summary>
    /// Reads fields in the order DwgOutFields writes them; each Try read that fails leaves the
    /// current value, so a short record keeps the defaults for whatever is missing.
    /// </summary>
    protected override void DwgInFields(IDbFiler filer)
    {
        ThrowIf.Argument.IsNull(filer);
        AssertWriteEnabled();

        var filerWrapper = new DbFilerWrapper(filer);

        var version = ReadDwgVersionAndPersistInstanceId(filer, filerWrapper);

        var origin = default(CadPoint3D);
        var xAxis = default(CadVector3D);
        var yAxis = default(CadVector3D);
        var zAxis = default(CadVector3D);
        // The matrix is replaced only when origin and all three axes were read; a partial read
        // keeps the old transform.
        if (filer.TryReadPoint3D(ref origin) &&
            filer.TryReadVector3D(ref xAxis) &&
            filer.TryReadVector3D(ref yAxis) &&
            filer.TryReadVector3D(ref zAxis))
        {
            LocalTransformMatrix = new CadMatrix3D(origin, xAxis, yAxis, zAxis);
        }

        var proxyBoundBoxMin = default(CadPoint3D);
        var proxyBoundBoxMax = default(CadPoint3D);
        if (filer.TryReadPoint3D(ref proxyBoundBoxMin) &&
            filer.TryReadPoint3D(ref proxyBoundBoxMax))
        {
            _persistProxyBoundBox = new DbExtents(proxyBoundBoxMax, proxyBoundBoxMin);
        }

        filer.TryReadDouble(ref _persistProxyScale);

        // A count that reads is followed by that many key and id pairs; pairs that fail to read
        // are skipped, and a key repeated in the record makes Dictionary.Add throw.
        if (filer.TryReadInt32(out var hardPointersCount))
        {
            var hardPointerIds = new Dictionary<string, ObjectId>(hardPointersCount);
            var objectId = default(ObjectId);
            for (int i = 0; i < hardPointersCount; i++)
            {
                if (filer.TryReadString(out var key) && filer.TryReadHardPointerId(ref objectId))
                {
                    hardPointerIds.Add(key, objectId);
                }
            }
            // The map is replaced as a whole, so a count of zero clears the earlier ids.
            _hardPointerIds = hardPointerIds;
        }

        if (filer.TryReadInt32(out var mapObjectCount))
        {
            var objectIds = new Dictionary<string, ObjectId>(mapObjectCount);
            var objectId = default(ObjectId);
            for (int i = 0; i < mapObjectCount; i++)
            {
                if (filer.TryReadString(out var key) && filer.TryReadObjectId(ref objectId))
                {
                    objectIds.Add(key, objectId);
                }
            }
            _objectIds = objectIds;
        }

        // Clone metadata is read only after all fields shared by both versions.
        ReadCloneMeta(filer, filerWrapper, version);

        // An already attached mediator gets the freshly read ids at once; otherwise they wait for
        // the next SetRepresentationMediator.
        _representationMediator?.DwgIn(new IdReader(_hardPointerIds, _objectIds));
    }

    /// <summary>
    /// The first string decides the layout: a GUID is read as a model id followed by an instance id
    /// and stays Version0; a string Enum.TryParse accepts, such as "1" as written by DwgOutFields,
    /// sets the version and reads an instance id; anything else throws.
    /// </summary>
    private DwgVersion ReadDwgVersionAndPersistInstanceId(
        IDbFiler filer,
        DbFilerWrapper filerWrapper)
    {
        var version = DwgVersion.Version0;

        if (!filer.TryReadString(out var versionStr))
        {
            // A record without a leading string gives an empty instance id and Version0, so the
            // remaining reads still run.
            PersistInstanceId = InstanceId.Empty;
            return version;
        }

        if (Guid.TryParse(versionStr, out var instanceGuid))
        {
            var modelId = new ModelId(instanceGuid);
            PersistInstanceId = filerWrapper.DeserializeInstanceIdWithModel(modelId);
        }
        else if (Enum.TryParse<DwgVersion>(versionStr, out var newVersion))
        {
            version = newVersion;
            PersistInstanceId = filerWrapper.DeserializeInstanceId();
        }
        else
        {
            throw new NotSupportedException($"Unsupported DWG version: {versionStr}");
        }

        return version;
    }

    private void ReadCloneMeta(IDbFiler filer, DbFilerWrapper filerWrapper, DwgVersion version)
    {
        switch (version)
        {
            case DwgVersion.Version0:
                break;
            case DwgVersion.Version1:
                // A missing flag is treated the same as false, leaving CloneMeta unchanged.
                if (!filer.TryReadBool(out var wasSaved) || !wasSaved)
                {
                    break;
                }
                // Real object mappings must never carry clone metadata; WriteCloneMeta writes
                // false for them.
                if (IsRealObjectMapping)
                {
                    throw new InvalidOperationException("Clone meta serialization for a real object is not allowed");
                }
                CloneMeta = CloningMetaData.Deserialize(filerWrapper);
                break;
            default:
                throw new NotSupportedException($"Unsupported DWG version: {version}");
        }
    }

    /// <summary>
    /// Writes the record DwgInFields expects: version string and instance id, transform origin and
    /// axes, box min and max, scale, the two counted id maps, then the clone metadata flag and
    /// block.
    /// </summary>
    protected override void DwgOutFields(IDbFiler filer)
    {
        ThrowIf.Argument.IsNull(filer);
        AssertReadEnabled();

        var filerWrapper = new DbFilerWrapper(filer);

        WriteDwgVersionAndPersistInstanceId(filer, filerWrapper);

        filer.WritePoint3D(LocalTransformMatrix.Origin);
        filer.WriteVector3D(LocalTransformMatrix.XAxis);
        filer.WriteVector3D(LocalTransformMatrix.YAxis);
        filer.WriteVector3D(LocalTransformMatrix.ZAxis);

        // With a mediator attached, the live bounding box and scale are saved instead of the
        // cached proxy values, so the proxy box is current when the file is reopened without a
        // mediator.
        if (RepresentationMediator is not null)
        {
            var boundBox = RepresentationMediator.ViewRepresentation.GetBoundBox();
            filer.WritePoint3D(boundBox.Min.ToCadPoint(1));
            filer.WritePoint3D(boundBox.Max.ToCadPoint(1));
            filer.WriteDouble(RepresentationMediator.ViewRepresentation.DwgViewDataEntry.GetDwgScaleOrDefault());
        }
        else
        {
            filer.WritePoint3D(_persistProxyBoundBox.Min);
            filer.WritePoint3D(_persistProxyBoundBox.Max);
            filer.WriteDouble(_persistProxyScale);
        }

        // Defaults to the stored maps so a detached entity keeps the ids it read; an attached
        // mediator supplies fresh maps through IdWriter.
        IReadOnlyDictionary<string, ObjectId> hardPointerIdsSnapshot = _hardPointerIds;
        IReadOnlyDictionary<string, ObjectId> objectIdsSnapshot = _objectIds;
        if (RepresentationMediator is not null)
        {
            var idWriter = new IdWriter();
            RepresentationMediator.DwgOut(idWriter);
            hardPointerIdsSnapshot = idWriter.GetHardPointerIds();
            objectIdsSnapshot = idWriter.GetObjectIds();
        }

        // Each count is written before its pairs so DwgInFields can size the dictionary and know
        // how many pairs to read.
        filer.WriteInt32(hardPointerIdsSnapshot.Count);
        foreach (var (key, objectId) in hardPointerIdsSnapshot)
        {
            filer.WriteString(key);
            filer.WriteHardPointerId(objectId);
        }

        filer.WriteInt32(objectIdsSnapshot.Count);
        foreach (var (key, objectId) in objectIdsSnapshot)
        {
            filer.WriteString(key);
            filer.WriteObjectId(objectId);
        }

        WriteCloneMeta(filerWrapper);
    }

    /// <summary>
    /// The version goes out as the number string "1", which the Enum.TryParse branch of the reader
    /// accepts.
    /// </summary>
    private void WriteDwgVersionAndPersistInstanceId(IDbFiler filer, DbFilerWrapper filerWrapper)
    {
        filer.WriteString(((int)DwgVersion.Version1).ToString());
        filerWrapper.SerializeInstanceId(PersistInstanceId);
    }

    private void WriteCloneMeta(DbFilerWrapper filerWrapper)
    {
        // The flag is always written for Version1, so the reader always finds it; metadata follows
        // only for a non-real mapping that has metadata.
        var wasSaved = CloneMeta is not null && !IsRealObjectMapping;
        filerWrapper.SerializeBool(wasSaved);
        if (wasSaved)
        {
            CloneMeta?.Serialize(filerWrapper);
        }
    }

    /// <summary>
    /// DXF uses the same field sequence as DWG.
    /// </summary>
    protected override void DxfInFields(IDbFiler filer)
    {
        ThrowIf.Argument.IsNull(filer);
        DwgInFields(filer);
    }

    protected override void DxfOutFields(IDbFiler filer)
    {
        ThrowIf.Argument.IsNull(filer);
        DwgOutFields(filer);
    }

    /// <summary>
    /// Returns true to let a fake object be erased normally; for a real mapping the mediator gets
    /// the pre-erase notice and false is returned.
    /// </summary>
    protected override bool PreErase(bool erasing)
    {
        AssertReadEnabled();

        if (IsRealObjectMapping)
        {
            RepresentationMediator?.PreErase(erasing);
        }
        return !IsRealObjectMapping;
    }

    protected override void SubErase(bool erasing)
    {
        AssertWriteEnabled();
    }

    /// <summary>
    /// Only drag state, mediator, instance id, associativity service and the graphics flag come
    /// from the source; transform, proxy box, id maps, mapping flag and clone metadata keep this
    /// object's values.
    /// </summary>
    protected override void CopyFrom(ICadDbObject obj)
    {
        ThrowIf.Argument.IsNull(obj);
        AssertWriteEnabled();

        var other = (SpaceRigidViewEntity)obj;

        _isDragActive = other._isDragActive;
        RepresentationMediator = other.RepresentationMediator;
        PersistInstanceId = other.PersistInstanceId;
        _associativityCadObjectService = other._associativityCadObjectService;

        // Set last because assigning RepresentationMediator above marks the graphics as modified;
        // this restores the source's flag.
        _isGraphicsModified = other._isGraphicsModified;
    }

    /// <summary>
    /// Converts a view transform to a CAD matrix using the representation's DWG scale, or 1 when no
    /// mediator is attached, and applies it like a host transform.
    /// </summary>
    public void TransformBy(TransformationMatrixStruct viewXform)
    {
        var dwgScale = RepresentationMediator?.ViewRepresentation.DwgViewDataEntry.GetDwgScaleOrDefault();
        var proxyScale = (double?)dwgScale ?? 1;
        var matrix = viewXform.ToCadMatrix(proxyScale);
        SubTransformBy(matrix);
    }

    /// <summary>
    /// The host's transformation of the entity goes to the representation through the mediator.
    /// </summary>
    protected override void SubTransformBy(CadMatrix3D xform)
    {
        AssertWriteEnabled();
        RepresentationMediator?.SubTransformBy(xform);
    }

    /// <summary>
    /// Ordinary grip points are never offered; grips come only through SubGetCustomGripPoints.
    /// </summary>
    protected override CadPoint3D[] SubGetGripPoints(Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController)
    {
        AssertReadEnabled();
        return [];
    }

    /// <summary>
    /// Returns no custom grips while the entity is detached.
    /// </summary>
    protected override CustomGripDataMediator[] SubGetCustomGripPoints(
        Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
        double viewUnitSize,
        int gripSize,
        CadVector3D viewDirection, int bitFlags)
    {
        AssertReadEnabled();
        return RepresentationMediator is null
            ? []
            : RepresentationMediator.SubGetCustomGripPoints(graphicController, _databaseProvider);
    }

    /// <summary>
    /// Tries an associative move first when an associativity service is set, and returns if it
    /// succeeds; otherwise real mappings move through the mediator and fake objects store the
    /// offset for every grip for preview drawing.
    /// </summary>
    protected override void SubMoveGripPointsAt(
        Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
        Prisarix.CadInterop.CustomGrip.ICustomGripData[] gripAppData,
        CadVector3D offset, int bitFlags)
    {
        ThrowIf.Argument.IsNull(gripAppData);
        AssertWriteEnabled();

        // Every grip must be a CustomGripDataMediator; any other element makes Cast throw when
        // ToArray runs.
        var convertedGripData = gripAppData.Cast<CustomGripDataMediator>()
            .ToArray();

        if (_associativityCadObjectService is not null)
        {
            // Only the first grip decides the owner id and the point passed to the associative
            // move.
            var firstGrip = convertedGripData[0];
            var gripOwnerId = firstGrip.CustomGripData.Grip.Id;

            double dwgScale;
            SpaceVector offsetToConvert;
            Position3D convertedGripPoint;
            if (RepresentationMediator is not null)
            {
                var representation = RepresentationMediator.ViewRepresentation.DwgViewDataEntry;

                // NOTE: we need convert offset from view to project coordinates
                dwgScale = representation.GetDwgScaleOrDefault();
                var (vectorRescaledGripData, convertedOffset) =
                    RepresentationMediator.ConvertGripDataParams(convertedGripData, offset);
                offsetToConvert = convertedOffset;
                convertedGripPoint = vectorRescaledGripData[0].GripPoint;
            }
            else
            {
                // Without a mediator the raw offset and grip point are used at scale 1.
                dwgScale = 1;
                offsetToConvert = offset.ToSpaceVector(1);
                convertedGripPoint = firstGrip.GripPoint.ToPoint(1);
            }

            var openService = graphicController.OpenCadObjectService;
            var success = TryMoveAssociativeObjects(openService, gripOwnerId, convertedGripPoint, offsetToConvert, dwgScale);
            if (success)
            {
                return;
            }
        }

        if (IsRealObjectMapping)
        {
            RepresentationMediator?.SubMoveGripPointsAt(convertedGripData, offset);
        }
        else
        {
            foreach (var gripData in gripAppData)
            {
                _customCadGripOffsets.Add(gripData, offset);
            }
        }
    }

    /// <summary>
    /// Wraps the current associativity service, which may be null, with the command provider and
    /// selected ids in a new session cookie.
    /// </summary>
    public AssociativeMoveSessionCookie StartNewAssociativeMoveSession(
        CadCommandEnvironmentProvider provider,
        SelectedObjectIdsCollection selectionSetIds)
    {
        ThrowIf.Argument.IsNull(provider);
        AssertReadEnabled();

        return new AssociativeMoveSessionCookie(provider, _associativityCadObjectService, selectionSetIds);
    }

    /// <summary>
    /// Requires an associativity service to be set; real mappings are transformed by grip owner,
    /// point and offset, and fake ones also get the database and DWG scale.
    /// </summary>
    public bool TryMoveAssociativeObjects(
        OpenCadObjectService openService,
        InstanceId gripOwnerId,
        in Position3D positionToMove,
        in SpaceVector offset, double dwgScale)
    {
        ThrowIf.Field.IsNull(_associativityCadObjectService);
        AssertWriteEnabled();

        var session = _associativityCadObjectService.GetSession();
        if (IsRealObjectMapping)
        {
            var transformResult = session.TryTransformRealObjects(openService, gripOwnerId, positionToMove, offset);
            if (transformResult)
            {
                return true;
            }
        }
        else
        {
            var database = GetDatabase();
            var transformResult =
                session.TryTransformFakeObjects(openService, database, gripOwnerId, positionToMove, offset, dwgScale);
            if (transformResult)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Drag start turns on preview drawing and opens an associativity session over the current
    /// selection; end and abort turn it off and close the session; any other status throws.
    /// </summary>
    protected override void DragStatus(
        Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
        EntityDragStatus entityDragStatus)
    {
        AssertReadEnabled();

        switch (entityDragStatus)
        {
            case EntityDragStatus.Start:
                _isDragActive = true;
                _associativityCadObjectService?.OpenSessionIfNeed(
                    new SelectionSetObjectIdsProvider(graphicController, _databaseProvider));
                break;
            case EntityDragStatus.End or EntityDragStatus.Abort:
                _isDragActive = false;
                _associativityCadObjectService?.CloseSession(graphicController.OpenCadObjectService);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(entityDragStatus), entityDragStatus, null);
        }
    }

    /// <summary>
    /// The layer name is passed on only when the view representation supports overriding its layer;
    /// otherwise nothing beyond the checks happens.
    /// </summary>
    protected override void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer)
    {
        ThrowIf.Argument.IsNullOrEmpty(layerName);
        AssertWriteEnabled();
        var layerProvider = RepresentationMediator?.ViewRepresentation as IViewRepresentationWithOverridableLayer;
        layerProvider?.OnSetLayer(layerName);
    }

    /// <summary>
    /// Index-based grip moves are accepted but ignored; moves come through the custom grip
    /// overload.
    /// </summary>
    protected override void SubMoveGripPointsAt(int[] indices, CadVector3D offset)
    {
        AssertWriteEnabled();
    }

    protected override void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController)
    {
        AssertReadEnabled();
    }

    protected override void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController)
    {
        AssertReadEnabled();
    }

    /// <summary>
    /// Returns null when no mediator is attached; for fake objects the mediator's extents are moved
    /// by the local transform, at scale 1, to match what SubWorldDraw shows.
    /// </summary>
    protected override DbExtents SubGetGeomExtents(Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController)
    {
        AssertReadEnabled();

        var result = RepresentationMediator?.SubGetGeometryExtents();
        if (!IsRealObjectMapping && result is not null)
        {
            var boundingBox3D = result.ToBoundingBox(1);
            var localTransformMatrix = LocalTransformMatrix;
            var xform = localTransformMatrix.ToMatrix(1);
            result = boundingBox3D.TransformBy(ref xform).ToDbExtents(1);
        }

        return result;
    }

    /// <summary>
    /// Object snap points exist only for a real mapping with a mediator; fake previews offer none.
    /// </summary>
    protected override CadPoint3D[] SubGetOsnapPoints(
        Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint,
        CadPoint3D lastPoint,
        CadMatrix3D worldToDisplayTransformation)
    {
        AssertReadEnabled();

        if (!IsRealObjectMapping || RepresentationMediator is null)
        {
            return [];
        }
        return RepresentationMediator.SubGetOsnapPoints(
            graphicController,
            ObjectId,
            osnapMode,
            gsSelectionMark,
            pickPoint,
            lastPoint,
            worldToDisplayTransformation);
    }

    /// <summary>
    /// Reports the mediator's dynamic UCS data, turning the optional normal plane into a
    /// one-element array or an empty one; without a mediator it returns false and a default result.
    /// </summary>
    protected override bool SubGetDynamicUCSPE(
        out GetDynamicUCSPEResult dynamicUCSPEResult,
        CadPlane viewPlane)
    {
        AssertReadEnabled();

        if (_representationMediator is not null)
        {
            var result = _representationMediator.SubGetDynamicUCSPE(
                viewPlane,
                out var getNormalResult,
                out var getOriginResult,
                out var getAxesOfDragResult,
                out var getZRotationResult,
                out var getAxesOfRotationResult,
                out var getAxesOfScaleResult);
            var cadPlanes = getNormalResult.HasValue ? [getNormalResult.Value] : Array.Empty<CadPlane>();
            dynamicUCSPEResult = new GetDynamicUCSPEResult(
                cadPlanes,
                getOriginResult,
                getAxesOfDragResult,
                getZRotationResult,
                getAxesOfRotationResult,
                getAxesOfScaleResult);
            return result;
        }

        dynamicUCSPEResult = default;
        return false;
    }

    protected override FullSubentityPath[] SubGetSubentityPathsAtGsMarker(
        SubentityType type,
        GsMarker gsMark,
        CadPoint3D pickPoint,
        CadMatrix3D xform)
    {
        AssertReadEnabled();
        
        // Only solid face subentities are resolved; any other type gives an empty path list.
        if (type != SubentityType.SolidFaceType)
        {
            return [];
        }

        // For hierarchical representations, each nested marker containing the picked marker
        // becomes a solid face path rooted at this entity's ObjectId.
        var nestedView = RepresentationMediator?.ViewRepresentation as IHierarchicalViewRepresentation;
        if (nestedView is { } hierarchicalViewRepresentation)
        {
            return hierarchicalViewRepresentation.GetGsMarkersOfNestedRepresentationsContainingGsMarker(gsMark)
                .Select(gsMarker => new FullSubentityPath([ObjectId], SubentityType.SolidFaceType, gsMarker))
                .ToArray();
        }

        return [];
    }

    /// <summary>
    /// Expands a path's marker to all nested markers under its owner when the representation is
    /// hierarchical; otherwise the path's own marker is returned alone.
    /// </summary>
    protected override GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentPath)
    {
        ThrowIf.Argument.IsNull(fullSubentPath);
        AssertReadEnabled();

        var nestedView = RepresentationMediator?.ViewRepresentation as IHierarchicalViewRepresentation;
        if (nestedView is { } hierarchicalViewRepresentation)
        {
            return hierarchicalViewRepresentation.GetAllNestedGsMarkersOfGsMarkerOwner(fullSubentPath.GsMarker).ToArray();
        }

        return [fullSubentPath.GsMarker];
    }

    protected override void SubTransformSubentityPathsBy(
        FullSubentityPath[] fullSubentPaths,
        CadMatrix3D xform)
    {
        AssertWriteEnabled();
    }

    /// <summary>
    /// Subentity extents are always reported as zero extents, whatever path is asked for.
    /// </summary>
    protected override DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentPath)
    {
        AssertReadEnabled();
        return DbExtents.Zero;
    }

    #endregion Overrides of CadDbEntityBase

    #endregion Protected Methods
}
