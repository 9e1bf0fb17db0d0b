/*
 * Maps moved traces and joints from model coordinates into one view's camera. The matrix used is
 * the inverse of the projection matrix from that view's cached DWG view data. Traces get their
 * begin and end sections and axes transformed as points. Joint offsets are transformed as
 * direction vectors. The result is a new TransformedCadObjects keyed by the same object ids.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FakeObjectTransformer : IFakeObjectTransformer {
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
    /// <summary>
    /// Fixed at construction, so every call of this instance maps into the same view.
    /// </summary>
    private readonly ViewId _viewId;

    public FakeObjectTransformer(IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache, ViewId viewId) {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);

        _dwgViewDataCache = dwgViewDataCache;
        _viewId = viewId;
    }

    /// <summary>
    /// The moved traces and joints as the view's drawing holds them: from the model into the view's
    /// camera, by the inverse of the view's projection matrix (identity for a view without
    /// projection or without data), as the view's projecting draw takes the model.
    /// </summary>
    public TransformedCadObjects TransformObjects(TransformedCadObjects transformedObjects) {
        Guard.ThrowIf.Argument.IsNull(transformedObjects);

        _dwgViewDataCache.TryGetCachedData(_viewId.AsUntyped(), out var viewData);
        TransformationMatrix modelToCamera = viewData.GetProjectionTransformationMatrix().Inverse();

        // Each builder is sized to the source count because each source entry yields exactly one
        // result entry under the same id.
        var traces = ConstantDictionary.CreateBuilder<ObjectId, TransformedTrace>(transformedObjects.Traces.Count);
        foreach (var (objectId, trace) in transformedObjects.Traces) {
            // The record copy keeps every other trace member and replaces only the four geometric
            // ones.
            traces.Add(objectId, trace with {
                BeginTrace = trace.BeginTrace.Transform(modelToCamera),
                EndTrace = trace.EndTrace.Transform(modelToCamera),
                BeginAxis = modelToCamera.Transform(trace.BeginAxis),
                EndAxis = modelToCamera.Transform(trace.EndAxis)
            });
        }

        // Subtracting the image of the origin removes the matrix's translation, so offsets move as
        // vectors. Example: for a pure shift by (5,0,0), offset (1,2,3) maps to (6,2,3), the
        // origin maps to (5,0,0), and the offset stays (1,2,3).
        var origin = modelToCamera.Transform(new Position3D(Meter.Zero, Meter.Zero, Meter.Zero));
        var joints = ConstantDictionary.CreateBuilder<ObjectId, TransformedJoint>(transformedObjects.Joints.Count);
        foreach (var (objectId, joint) in transformedObjects.Joints) {
            var moved = modelToCamera.Transform(new Position3D(joint.Offset.X, joint.Offset.Y, joint.Offset.Z));
            joints.Add(objectId, joint with { Offset = new SpaceVector(moved.X - origin.X, moved.Y - origin.Y, moved.Z - origin.Z) });
        }

        // The builders become the constant dictionaries held by the returned record.
        return new TransformedCadObjects(traces.MoveToConstant(), joints.MoveToConstant());
    }
}
