/*
 * Applies a translation grip drag to a product instance and then repairs its links. GripMoved
 * accepts the drag only when every grip is in translation mode. The private step composes the drag
 * onto the instance's stored matrix, then tries to adjust its connection points and, only if that
 * fails, tries to cut the instance across a trace. Whichever of the two succeeds supplies the
 * instance id passed to the connection-to-trace handlers; if neither succeeds, only the matrix
 * changes. One instance is shared per project scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Graph.Adjusting;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;
using Eldeza.ServerUtils.Trace.ConnectToTraceHandler;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Moving;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceSpaceObjectGripsMover : IConcurrentProductInstanceSpaceObjectGripsMover
{
    private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;
    private readonly IConcurrentConnectionPointInstanceAdjuster _connectionAdjuster;
    private readonly IConcurrentTraceCutter _traceCutter;
    private readonly IConcurrentConnectionToTraceHandlerAggregator _connectionToTraceHandlerAggregator;

    public ConcurrentProductInstanceSpaceObjectGripsMover(
        IConcurrentConnectionPointInstanceAdjuster connectionAdjuster, IConcurrentTraceCutter traceCutter,
        IConcurrentConnectionToTraceHandlerAggregator connectionToTraceHandlerAggregator,
        IConcurrentProductInstanceTransformer productInstanceTransformer)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceTransformer, nameof(productInstanceTransformer));
        Guard.ThrowIf.Argument.IsNull(connectionAdjuster, nameof(connectionAdjuster));
        Guard.ThrowIf.Argument.IsNull(traceCutter, nameof(traceCutter));
        Guard.ThrowIf.Argument.IsNull(connectionToTraceHandlerAggregator, nameof(connectionToTraceHandlerAggregator));

        _connectionAdjuster = connectionAdjuster;
        _traceCutter = traceCutter;
        _connectionToTraceHandlerAggregator = connectionToTraceHandlerAggregator;
        _productInstanceTransformer = productInstanceTransformer;
    }

    public void GripMoved(
        RepositoryWriteAccess repositoryAccess, ProductInstanceId instanceId, ViewId viewId,
        ConstantList<InstanceGrip> grips, TransformationMatrix transform)
    {
        // ConstantList is a struct, so an uninitialized default value is rejected here before All
        // enumerates it.
        Guard.ThrowIf.Argument.IsStructNotInitialized(grips.IsValid, nameof(grips));
        Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

        // Handled only when every grip is in Translation mode. A mix of modes, or any other mode,
        // does nothing. An empty list passes All and is handled.
        if (grips.All(x => x.Mode == GripMode.Translation))
        {
            GripTransformMoved(repositoryAccess, instanceId, viewId, grips, transform);
        }
    }

    private void GripTransformMoved(
        RepositoryWriteAccess repositoryAccess, ProductInstanceId productInstanceId, ViewId viewId,
        ReadOnlyList<InstanceGrip> grips, TransformationMatrix transform)
    {
        var productInstance = repositoryAccess.GetProductInstance(productInstanceId);
        var transformationMatrix = _productInstanceTransformer.GetTransformationMatrix(productInstance.AsReadOnly());
        // The drag is multiplied on the left of the existing matrix. For pure translations the
        // order does not matter: a stored (1,0,0) and a drag of (0,2,0) give (1,2,0).
        _productInstanceTransformer.SetTransformationMatrix(productInstance, transform * transformationMatrix);
        // The connection and trace steps run only after the new matrix is stored, and the trace
        // cut is attempted only when no connection was adjusted.
        if (_connectionAdjuster.TryAdjustConnection(
                repositoryAccess, productInstanceId, grips, out var initialConnectedInstanceId))
        {
            _connectionToTraceHandlerAggregator.ApplyAll(
                repositoryAccess, productInstanceId, initialConnectedInstanceId);
        }
        else if (_traceCutter.TryTransverselyIncutObjectToTrace(
                     repositoryAccess, productInstanceId, viewId, grips, transform,
                     out var traceCutterObjectId))
        {
            // The handlers receive the top instance of the cut object rather than the cut object's
            // own id.
            _connectionToTraceHandlerAggregator.ApplyAll(
                repositoryAccess, productInstanceId, traceCutterObjectId.GetTopInstanceId());
        }
    }
}
