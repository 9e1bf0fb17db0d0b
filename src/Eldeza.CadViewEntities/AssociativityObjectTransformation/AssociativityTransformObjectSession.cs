/*
 * Runs the associative move of the selected drawing objects in one view during a grip drag, either
 * as preview copies or as a move of the real objects. Both paths ask the associativity service to
 * move the selection and turn its result into traces and joints keyed by drawing ObjectId. The
 * preview path then creates, updates and erases copies in model space, while the real path
 * publishes the result as an event. The paths share the last successful move arguments: an invalid
 * real move first retries the position and offset of the last valid preview, and an invalid
 * preview leaves the last valid one on screen.
 */
using Eldeza.AssociativityObjects.Services;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Projection;
using Eldeza.CadGeometryConverters;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using static Eldeza.CadPlatform.CadPrimitivesFactory;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed partial class AssociativityTransformObjectSession : IAssociativityTransformObjectResettableSession
{
    /// <summary>
    /// Maps instance ids to drawing ObjectIds and view representations; every result object whose
    /// id has no ObjectId here is dropped.
    /// </summary>
    private readonly IConcurrentReadOnlyDwgViewDocumentObjectIdMap _dwgViewDocumentObjectIdMap;
    private readonly IAssociativityRepoObjectService _associativityObjectService;
    /// <summary>
    /// Converts the selected ObjectIds into instance ids on demand, through
    /// GetOrConvertSelectionSet.
    /// </summary>
    private readonly SelectionSetCache _selectionSet;
    private readonly ILinearVolumeMeshProvider _meshProvider;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _mediatorFactory;
    private readonly IFakeObjectTransformer _fakeObjectTransformer;
    /// <summary>
    /// Maps the ObjectId of each real object with a preview to the preview's ObjectId and to the
    /// result dictionary it came from, traces or joints.
    /// </summary>
    private readonly Dictionary<ObjectId, (ObjectId, FakeObjectType)> _fakeObjects = new();

    /// <summary>
    /// Arguments of the last preview move the associativity service accepted; null while none is
    /// known, and the real path reuses it when its own move is invalid.
    /// </summary>
    private LastMoveArgs? _fakeLastMoveArgs;
    /// <summary>
    /// Arguments of the last real move that was published, so that a repeated identical call
    /// publishes nothing.
    /// </summary>
    private LastMoveArgs? _realLastMoveArgs;

    public AssociativityTransformObjectSession(IConcurrentReadOnlyDwgViewDocumentObjectIdMap dwgViewDocumentObjectIdMap,
        IAssociativityRepoObjectService associativityObjectService,
        SelectedObjectIdsCollection selectionSetIds,
        ViewId viewId,
        ILinearVolumeMeshProvider meshProvider,
        IConcurrentEventPublisher eventPublisher, ILifetime lifetime,
        IConcurrentTemporaryViewRepresentationMediatorFactory mediatorFactory,
        IFactory<ViewId, IFakeObjectTransformer> fakeObjectTransformerFactory)
    {
        ThrowIf.Argument.IsNull(fakeObjectTransformerFactory);

        ThrowIf.Argument.IsNull(dwgViewDocumentObjectIdMap);
        ThrowIf.Argument.IsNull(associativityObjectService);
        ThrowIf.Argument.IsNull(meshProvider);
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(lifetime);
        ThrowIf.Argument.IsNull(mediatorFactory);
        _dwgViewDocumentObjectIdMap = dwgViewDocumentObjectIdMap;
        _associativityObjectService = associativityObjectService;
        _selectionSet = new SelectionSetCache(dwgViewDocumentObjectIdMap, selectionSetIds);
        // Preview traces build their meshes through this caching wrapper (see CreateMediator), not
        // through the injected provider directly.
        _meshProvider = new LinearVolumeCachingMeshProvider(meshProvider, 100);
        _mediatorFactory = mediatorFactory;
        // One transformer per view, created for the given lifetime; it adjusts every preview
        // result before it is drawn.
        _fakeObjectTransformer = fakeObjectTransformerFactory.Create(lifetime, viewId);
        _eventPublisher = eventPublisher;
    }

    public bool TryTransformRealObjects(OpenCadObjectService openService, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset)
    {
        // The same position and offset as the last published move means the event already went
        // out, so the call succeeds without publishing again.
        if (_realLastMoveArgs?.SameAs(in positionToMove, in offset) is true)
        {
            return true;
        }

        var associativeMoveResult = TryGetTransformedBoundObjects(openService, gripOwnerId, in positionToMove, in offset, out var transformedCadObjects);

        switch (associativeMoveResult)
        {
            // False tells the caller to treat the grip as an ordinary move; clearing the stored
            // arguments makes the next matching call compute again.
            case MovementStatus.MovingUnconnectedObject:
            case MovementStatus.DataMissing:
                _realLastMoveArgs = null;
                return false;
            case MovementStatus.Success:
                _realLastMoveArgs = new LastMoveArgs(in positionToMove, in offset);
                break;
            case MovementStatus.Invalid:
                // An invalid real move first replays the preview's last accepted move. For
                // example, if the preview accepted offset (1,0,0) and the release comes at
                // (1.2,0,0), which is invalid, the objects are moved as at (1,0,0).
                if (_fakeLastMoveArgs is not null && TryApplyLastSuccessMovement(openService, gripOwnerId, _fakeLastMoveArgs.PositionToMove, _fakeLastMoveArgs.Offset))
                {
                    return true;
                }

                // Without a usable earlier move, every connected object is shifted rigidly by the
                // offset, and these arguments are stored so an identical repeat is skipped.
                _realLastMoveArgs = new LastMoveArgs(in positionToMove, in offset);
                transformedCadObjects = MoveAllConnectedObjects(openService, offset);

                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(associativeMoveResult), associativeMoveResult, null);
        }

        // Every branch that reaches this point has set the result: Success through the out value
        // and Invalid through MoveAllConnectedObjects.
        ThrowIf.Variable.IsNull(transformedCadObjects);

        TransformRealObjects(in transformedCadObjects);

        return true;
    }

    /// <summary>
    /// Keeps preview copies in step with the drag: it computes the move, erases, creates or updates
    /// copies to match it, and returns false when the caller should fall back to an ordinary move.
    /// </summary>
    public bool TryTransformFakeObjects(OpenCadObjectService openService, CadDatabaseCookie database, InstanceId gripOwnerId,
        in Position3D positionToMove, in SpaceVector offset, double dwgScale)
    {
        ThrowIf.Argument.IsNull(database);

        // Stored arguments from a move on other data must not stop this move from being computed,
        // nor be reused as a valid earlier move.
        if (!_associativityObjectService.IsPreviousMoveOnSameData())
        {
            _fakeLastMoveArgs = null;
        }

        if (_fakeLastMoveArgs?.SameAs(in positionToMove, in offset) is true)
        {
            return true;
        }

        var movementStatus = TryGetTransformedBoundObjects(openService, gripOwnerId, in positionToMove, in offset, out var transformedCadObjects);

        switch (movementStatus)
        {
            case MovementStatus.MovingUnconnectedObject:
            case MovementStatus.DataMissing:
                _fakeLastMoveArgs = null;
                // Previews from earlier calls are erased, so none stay visible while the caller
                // moves the grip in the ordinary way.
                ResetFakeObjects(openService);
                return false;
            case MovementStatus.Success:
                // A zero offset with no earlier accepted move would draw copies identical to the
                // originals, so nothing is created yet.
                if (_fakeLastMoveArgs is null && offset.IsZero())
                {
                    return true;
                }

                _fakeLastMoveArgs = new LastMoveArgs(in positionToMove, in offset);
                break;
            case MovementStatus.Invalid:
                // The copies already drawn for the last accepted move stay as they are, so the
                // preview holds at the last valid position.
                if (WasACorrectMoveEarlier())
                {
                    return true;
                }

                // This fallback does not store the arguments, so later invalid moves keep falling
                // back until the service accepts one.
                transformedCadObjects = MoveAllConnectedObjects(openService, offset);

                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(movementStatus), movementStatus, null);
        }

        ThrowIf.Variable.IsNull(transformedCadObjects);

        transformedCadObjects = _fakeObjectTransformer.TransformObjects(transformedCadObjects);

        // The copies must be created first: TransformTraces and TransformJoints only touch real
        // objects that already have an entry in the preview map.
        UpdateFakeObjects(openService, database, transformedCadObjects);
        var transformedTraces = (ReadOnlyDictionary<ObjectId, TransformedTrace>)transformedCadObjects.Traces;
        TransformTraces(openService, transformedTraces);

        var transformedJoints = (ReadOnlyDictionary<ObjectId, TransformedJoint>)transformedCadObjects.Joints;
        TransformJoints(openService, transformedJoints, dwgScale);

        return true;
    }

    /// <summary>
    /// Replays a given move through the associativity service and publishes it only on Success; any
    /// other status returns false and leaves the stored real arguments as they were.
    /// </summary>
    private bool TryApplyLastSuccessMovement(OpenCadObjectService openService, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset)
    {
        if (_realLastMoveArgs?.SameAs(in positionToMove, in offset) is true)
        {
            return true;
        }

        var associativeMoveResult = TryGetTransformedBoundObjects(openService, gripOwnerId, in positionToMove, in offset, out var transformedCadObjects);

        if (associativeMoveResult != MovementStatus.Success)
        {
            return false;
        }

        _realLastMoveArgs = new LastMoveArgs(in positionToMove, in offset);

        ThrowIf.Variable.IsNull(transformedCadObjects);

        TransformRealObjects(in transformedCadObjects);

        return true;
    }

    private bool WasACorrectMoveEarlier()
    {
        return _fakeLastMoveArgs is not null;
    }

    /// <summary>
    /// Pushes the new trace data into each existing trace preview; traces with no preview, or whose
    /// preview cannot be opened for write, are skipped.
    /// </summary>
    private void TransformTraces(OpenCadObjectService openService, ReadOnlyDictionary<ObjectId, TransformedTrace> traces)
    {
        foreach (var (realObjectId, transformedTrace) in traces)
        {
            if (_fakeObjects.TryGetValue(realObjectId, out var fakeObject) &&
                openService.TryOpen<SchematicTraceEntity>(fakeObject.Item1, OpenMode.ForWrite, out var schematicTraceEntity))
            {
                using (schematicTraceEntity.ToCookie())
                {
                    schematicTraceEntity.SetNewTraceData(transformedTrace);
                }
            }
        }
    }

    /// <summary>
    /// Shows each joint's preview copy shifted by the joint's offset: a copy is drawn through its
    /// local matrix, which becomes the offset's translation in drawing units (the offset in metres
    /// times the drawing's scale).
    /// </summary>
    private void TransformJoints(OpenCadObjectService openService, ReadOnlyDictionary<ObjectId, TransformedJoint> joints, double dwgScale)
    {
        foreach (var (realObjectId, transformedJoint) in joints)
        {
            if (_fakeObjects.TryGetValue(realObjectId, out var fakeObject) &&
                openService.TryOpen<SpaceRigidViewEntity>(fakeObject.Item1, OpenMode.ForWrite, out var fakeJoint))
            {
                using (fakeJoint.ToCookie())
                {
                    var shift = transformedJoint.Offset.ToCadVector(dwgScale);
                    // The matrix is rebuilt from the joint's whole offset on every call, with unit
                    // axes, so successive drag steps replace the shift instead of adding to it.
                    fakeJoint.LocalTransformMatrix = new CadMatrix3D(new CadPoint3D(shift.X, shift.Y, shift.Z),
                        CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis);
                }
            }
        }
    }

    /// <summary>
    /// Erases every preview that can still be opened and then empties the map in all cases, so no
    /// entry outlives this call.
    /// </summary>
    public void ResetFakeObjects(OpenCadObjectService openService)
    {
        foreach (var (_, fakeObject) in _fakeObjects)
        {
            if (openService.TryOpen<ICadDbEntity>(fakeObject.Item1, OpenMode.ForWrite, out var fakeObjectToErase))
            {
                using (fakeObjectToErase.ToCookie())
                {
                    fakeObjectToErase.Erase(true);
                }
            }
        }

        _fakeObjects.Clear();
    }

    /// <summary>
    /// Drops previews whose objects left the result, then creates copies for result objects that
    /// have none yet; existing copies are kept for the later update steps.
    /// </summary>
    private void UpdateFakeObjects(OpenCadObjectService openService, CadDatabaseCookie database, in TransformedCadObjects transformedCadObjects)
    {
        RemoveUnknownFakeObjects(transformedCadObjects, openService);

        // The model space is opened for write only to append new copies; both handles are released
        // when the method returns.
        using var _ = openService.OpenBlockTableOrThrow(database, OpenMode.ForRead);
        var blockTable = _.Object;
        using var __ = openService.OpenModelSpaceOrThrow(blockTable, OpenMode.ForWrite);
        var dbBlockTableRecord = __.Object;
        foreach (var (realTraceId, transformedTrace) in transformedCadObjects.Traces)
        {
            // Objects that already have a preview, or that cannot be opened, get no new copy.
            if (_fakeObjects.ContainsKey(realTraceId) || !openService.TryOpen<SpaceRigidViewEntity>(realTraceId, OpenMode.ForRead, out var realTrace))
            {
                continue;
            }

            using var ___ = realTrace.ToCookie();
            // A trace preview needs the real object's DWG view data; without it no copy is made
            // and the trace is not shown in the preview.
            var dwgViewDataEntry = realTrace.RepresentationMediator?.ViewRepresentation.DwgViewDataEntry;
            if (dwgViewDataEntry is not null)
            {
                var fakeNodeId = CreateSchematicTraceEntity(dbBlockTableRecord, dwgViewDataEntry, transformedTrace);
                _fakeObjects.Add(realTraceId, (fakeNodeId, FakeObjectType.Trace));
            }
        }

        // Joint previews are plain copies of the real entity; their shift is applied afterwards by
        // TransformJoints.
        foreach (var (realJointId, _) in transformedCadObjects.Joints)
        {
            if (_fakeObjects.ContainsKey(realJointId) || !openService.TryOpen<SpaceRigidViewEntity>(realJointId, OpenMode.ForRead, out var realJoint))
            {
                continue;
            }

            using var ___ = realJoint.ToCookie();
            var fakeJointId = CreateFakeObject(dbBlockTableRecord, realJoint);
            _fakeObjects.Add(realJointId, (fakeJointId, FakeObjectType.Joint));
        }
    }

    private static ObjectId CreateFakeObject(IDbBlockTableRecord modelSpace, SpaceRigidViewEntity realObject)
    {
        var schematicTraceEntity = modelSpace.NewEntry<SpaceRigidViewEntity>().CreateEntity<SpaceRigidViewEntity>().Append();
        using var _ = schematicTraceEntity.ToCookie();
        var fakeJoint = _.Object;
        // The copy starts from the real entity's state, so before its local matrix is set it draws
        // exactly where the original does.
        fakeJoint.CopyFrom(realObject);
        return fakeJoint.ObjectId;
    }

    /// <summary>
    /// Builds a trace preview bound to the model space's database and to a temporary mediator over
    /// the real trace's view data, then fills it with the moved trace data.
    /// </summary>
    private ObjectId CreateSchematicTraceEntity(IDbBlockTableRecord modelSpace, IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry, TransformedTrace transformedTrace)
    {
        var schematicTraceEntity = modelSpace.NewEntry<SchematicTraceEntity>().CreateEntity<SchematicTraceEntity>().Append();
        using var _ = schematicTraceEntity.ToCookie();
        var fakeTrace = _.Object;
        PredefinedDatabaseProvider modelDatabase = new(modelSpace.GetDatabase());
        var mediator = CreateMediator(dwgViewDataEntry);
        fakeTrace.SetupEntity(modelDatabase, mediator);
        fakeTrace.SetNewTraceData(transformedTrace);
        return fakeTrace.ObjectId;
    }

    /// <summary>
    /// Erases each preview whose real object is no longer in the matching result dictionary and
    /// removes those entries from the map.
    /// </summary>
    private void RemoveUnknownFakeObjects(TransformedCadObjects transformedCadObjects, OpenCadObjectService openService)
    {
        var removableObjects = new List<ObjectId>();

        foreach (var (realObjectId, fakeObject) in _fakeObjects)
        {
            // A preview is kept only if its object appears in the same kind of result it was made
            // for; a trace now reported as a joint loses its trace preview and gets a joint copy.
            switch (fakeObject.Item2)
            {
                case FakeObjectType.Trace:
                {
                    if (transformedCadObjects.Traces.ContainsKey(realObjectId))
                    {
                        continue;
                    }

                    break;
                }
                case FakeObjectType.Joint:
                {
                    if (transformedCadObjects.Joints.ContainsKey(realObjectId))
                    {
                        continue;
                    }

                    break;
                }
            }

            // Keys are collected here and removed only after the loop over the map has finished.
            removableObjects.Add(realObjectId);

            if (openService.TryOpen<ICadDbEntity>(fakeObject.Item1, OpenMode.ForWrite, out var entityToErase))
            {
                using var _ = entityToErase.ToCookie();
                entityToErase.Erase(true);
            }
        }

        foreach (var objectId in removableObjects)
        {
            _fakeObjects.Remove(objectId);
        }
    }

    /// <summary>
    /// Publishes the trace and joint values as lists in one associative move event; the ObjectId
    /// keys are not included.
    /// </summary>
    private void TransformRealObjects(in TransformedCadObjects transformedCadObjects)
    {
        var transformedObjects = new TransformedObjects(
            transformedCadObjects.Traces.Values.ToList(),
            transformedCadObjects.Joints.Values.ToList());

        var eventArgs = new Eldeza.Editor.Basic.Events.Moving.AssociativeMoveSpaceObjectEventArgs(transformedObjects);

        _eventPublisher.Publish(typeof(object), eventArgs);
    }

    private MovementStatus TryGetTransformedBoundObjects(
        OpenCadObjectService openService,
        InstanceId gripOwnerId,
        in Position3D positionToMove,
        in SpaceVector offset,
        out TransformedCadObjects? transformCadObjectsData)
    {
        transformCadObjectsData = null;

        // The selection is converted on each call through the cache, so the service always
        // receives instance ids.
        var selectedObjectIds = _selectionSet.GetOrConvertSelectionSet(openService);

        // Grips on a topmost graphic symbol never go through the associativity service; the caller
        // handles them as an ordinary move, as it does an unconnected object.
        if (_dwgViewDocumentObjectIdMap.TryGetViewRepresentationIfTopmost(gripOwnerId, out var viewRepresentation) && viewRepresentation is IGraphicSymbolViewRepresentation)
        {
            return MovementStatus.MovingUnconnectedObject;
        }

        // The service returns the moved traces and joints along with a status that picks which
        // branch below applies.
        var (transformedObjects, movementStatus) = _associativityObjectService.Move(selectedObjectIds, in positionToMove, in offset);

        switch (movementStatus)
        {
            case MovementStatus.Success:
                break;
            case MovementStatus.MovingUnconnectedObject:
                // When the selection is not connected, every selected instance is moved rigidly
                // by the offset as a joint, and the result still runs through the single-joint
                // check below.
                transformedObjects = MoveAllAsJoints(selectedObjectIds, in offset);
                break;
            case MovementStatus.Invalid:
            case MovementStatus.DataMissing:
                return movementStatus;
            default:
                throw new ArgumentOutOfRangeException(nameof(movementStatus), movementStatus, null);
        }

        // Counts are taken after conversion, which drops objects without an ObjectId. If two
        // unconnected instances are selected but only one maps, one joint remains and the move
        // counts as unconnected.
        var transformedTraces = ConvertTransformedObjects(transformedObjects.Traces, trace => new(trace.Id));
        var transformedJoints = ConvertTransformedObjects(transformedObjects.Joints, joint => joint.Id);

        // A selection that resolves to a single joint and no traces counts as an unconnected
        // move, so the caller falls back to the plain grip behaviour instead of an associative
        // move.
        if (transformedTraces.Count == 0 && transformedJoints.Count == 1)
        {
            return MovementStatus.MovingUnconnectedObject;
        }

        transformCadObjectsData = new(transformedTraces, transformedJoints);
        return MovementStatus.Success;
    }

    /// <summary>
    /// Gives each selected id a joint with the same offset and returns no traces; for example,
    /// three selected ids give three joints shifted by the same vector.
    /// </summary>
    private static TransformedObjects MoveAllAsJoints(ReadOnlyList<ProductInstanceOrFamilyId> instanceIds, in SpaceVector offset)
    {
        var transformedJoints = new TransformedJoint[instanceIds.Count];

        for (var i = 0; i < instanceIds.Count; i++)
        {
            transformedJoints[i] = new(instanceIds[i], offset);
        }

        return new(Array.Empty<TransformedTrace>(), transformedJoints);
    }

    /// <summary>
    /// Every object the service reports as connected to the selection becomes a joint moved rigidly
    /// by the offset, and the trace dictionary is left empty.
    /// </summary>
    private TransformedCadObjects MoveAllConnectedObjects(OpenCadObjectService openService, SpaceVector offset)
    {
        var selectedObjectIds = _selectionSet.GetOrConvertSelectionSet(openService);

        var connectedObjects = _associativityObjectService.GetConnectedObjects(selectedObjectIds);

        var transformedJoints = ConvertTransformedObjects(connectedObjects,
            id => new TransformedJoint(id, offset),
            joint => joint.Id);

        return new TransformedCadObjects(ConstantDictionary<ObjectId, TransformedTrace>.Empty, transformedJoints);
    }

    /// <summary>
    /// Keys objects by ObjectId without changing them; it passes an identity selector to the
    /// overload below.
    /// </summary>
    private ConstantDictionary<ObjectId, TObject> ConvertTransformedObjects<TObject>(
        IReadOnlyList<TObject> objects,
        Func<TObject, ProductInstanceOrFamilyId> idProvider)
    {
        return ConvertTransformedObjects(objects, @object => @object, idProvider);
    }

    private ConstantDictionary<ObjectId, TOutObject> ConvertTransformedObjects<TInObject, TOutObject>(
        IReadOnlyList<TInObject> objects,
        Func<TInObject, TOutObject> selector,
        Func<TOutObject, ProductInstanceOrFamilyId> instanceIdProvider)
    {
        // The input count is only an upper bound on the size, since objects without an ObjectId
        // are skipped.
        var builder = ConstantDictionary.CreateBuilder<ObjectId, TOutObject>(objects.Count);

        foreach (var inObject in objects.ToReadOnly())
        {
            var outObject = selector(inObject);

            // The ObjectId is looked up from the converted object's id, not from the input object,
            // so the selector decides which id is used.
            if (_dwgViewDocumentObjectIdMap.TryGetObjectId(instanceIdProvider(outObject).AsUntyped(), out var objectId))
            {
                builder.Add(objectId, outObject);
            }
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Each trace preview gets its own view representation over the caching mesh provider, wrapped
    /// in a temporary mediator from the factory.
    /// </summary>
    private ITemporaryViewRepresentationMediator<SchematicTraceViewRepresentation> CreateMediator(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        SchematicTraceViewRepresentation viewRepresentation = new(_meshProvider, dwgViewDataEntry);
        return _mediatorFactory.Create(viewRepresentation);
    }

    /// <summary>
    /// Records which result dictionary a preview belongs to, so RemoveUnknownFakeObjects checks the
    /// right one.
    /// </summary>
    private enum FakeObjectType
    {
        Trace,
        Joint
    }
}
