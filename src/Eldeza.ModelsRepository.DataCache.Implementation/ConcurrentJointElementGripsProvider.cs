/*
 * Finds world-space grip positions for a joint element. It walks every reachable nested instance
 * depth-first with an explicit stack and multiplies each level's transformation onto its parent's.
 * It collects a connection point from each nested instance that has exactly one connection-point
 * drawable family. The joint element's own first connection point is added last.
 * JointElementFactory.GetUniqueTrunkCenters then reduces the collected points to the returned
 * list.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RouteTrace;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация интерфейса поставщика ручек элемента соединений
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementGripsProvider : IConcurrentJointElementGripsProvider {
    public IReadOnlyList<Position3D> GetGripPositions(IProductInstanceData instance, TransformationMatrixStruct parentWorldTransformation) {
        Guard.ThrowIf.Argument.IsNull(instance);

        // Parent world matrix times the local matrix. The same order is used at every nesting
        // level in PushNestedInstances.
        var jointElementWorldTransformation = parentWorldTransformation * instance.Transformation;

        var connectionPoints = new List<ConnectionPointInstance>();
        // Items are popped in reverse push order, so the collected points do not follow the order
        // of NestedInstancesData.
        var stack = new Stack<(IProductInstanceData data, TransformationMatrixStruct worldTransformation)>();
        PushNestedInstances(stack, instance, jointElementWorldTransformation);

        while (stack.Count > 0) {
            var (data, worldTransformation) = stack.Pop();

            // An instance with zero connection-point families, or with two or more, adds nothing,
            // but its children are still pushed and visited.
            if (TryGetSingleConnectionPoint(data, out var connectionPoint)) {
                connectionPoints.Add(new(worldTransformation, connectionPoint));
            }

            PushNestedInstances(stack, data, worldTransformation);
        }

        // The root is never pushed onto the stack, so it is checked only here. It uses the first
        // usable entry rather than requiring a single one.
        if (TryGetFirstConnectionPoint(instance, out var jointElementConnectionPoint)) {
            connectionPoints.Add(new(jointElementWorldTransformation, jointElementConnectionPoint));
        }

        return JointElementFactory.GetUniqueTrunkCenters(connectionPoints);
    }

    private static void PushNestedInstances(Stack<(IProductInstanceData data, TransformationMatrixStruct worldTransformation)> stack, IProductInstanceData data, TransformationMatrixStruct transformation) {
        foreach (var entry in data.NestedInstancesData) {
            // An entry whose data cannot be obtained is skipped, and so is its whole subtree.
            if (entry.TryGetData(out var nestedInstance)) {
                stack.Push((nestedInstance, transformation * nestedInstance.Transformation));
            }
        }
    }

    /// <summary>
    /// Stops with false at the second matching entry. For example, two connection-point entries
    /// give false, and one entry with no facade data also gives false.
    /// </summary>
    private static bool TryGetSingleConnectionPoint(IProductInstanceData data, [NotNullWhen(true)] out ISpaceConnectionPoint? connectionPoint) {
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>>? connectionPointEntry = null;

        foreach (var drawingData in data.DrawableFamiliesData) {
            if (drawingData is IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>> entry) {
                if (connectionPointEntry is not null) {
                    connectionPoint = null;
                    return false;
                }

                connectionPointEntry = entry;
            }
        }

        // The out value must be assigned before the && below, which can short-circuit without
        // calling TryGetFacade.
        connectionPoint = default;

        return connectionPointEntry is not null && TryGetFacade(connectionPointEntry, out connectionPoint);
    }

    private static bool TryGetFirstConnectionPoint(IProductInstanceData data, [NotNullWhen(true)] out ISpaceConnectionPoint? connectionPoint) {
        foreach (var drawingData in data.DrawableFamiliesData) {
            if (drawingData is IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>> entry && TryGetFacade(entry, out connectionPoint)) {
                return true;
            }
        }

        connectionPoint = null;

        return false;
    }

    private static bool TryGetFacade(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>> entry, [NotNullWhen(true)] out ISpaceConnectionPoint? connectionPoint) {
        // A null at either step of the chain leaves connectionPoint null, and the method returns
        // false.
        connectionPoint = entry.GetData()?.FamilyCache?.GetData();

        return connectionPoint is not null;
    }
}
