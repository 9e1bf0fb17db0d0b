/*
 * Builds joint elements from the connection points of one item. Exactly two points give linear
 * elements in both directions with zero trunk length. Three or more points are grouped into
 * coaxial axes, trunks are picked from axes whose ends are mirrored, and each trunk end is paired
 * with every other point as a branch. Each element needs a joint angle from JointElementHelper,
 * and pairs without one are dropped. The other public methods reuse CreateJointElements to expand
 * elements into rotation variations or to collect distinct trunk centers.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

public static partial class JointElementFactory
{
    private const int ConnectionsCountForLinearJointElement = 2;

    private static readonly PositionEqualityComparer PositionComparer = new();


    /// <summary>
    /// Linear and branching generation cover disjoint counts (exactly 2 versus more than 2), so at
    /// most one contributes, and 0 or 1 points give an empty sequence. The null check runs at call
    /// time, while generation is deferred until enumeration.
    /// </summary>
    public static IEnumerable<JointElement> CreateJointElements(ProductId jointElementProduct, IReadOnlyList<ConnectionPointInstance> connectionPointInstances)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointInstances);

        return CreateLinearJointElements(jointElementProduct, connectionPointInstances)
            .Concat(CreateBranchingJointElements(jointElementProduct, connectionPointInstances));
    }


    public static IEnumerable<JointElement> CreateWorldVariationsForFromSide(
        ProductId jointElementProduct,
        IReadOnlyList<ConnectionPointInstance> connectionPointInstances,
        ConnectionPointParameters targetConnection)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointInstances);
        Guard.ThrowIf.Argument.IsStructNotInitialized(targetConnection.IsInitialized);

        return CreateJointElements(jointElementProduct, connectionPointInstances)
            .SelectMany(localVariation => localVariation.GetRelocatedRotationVariationsForFromSide(targetConnection));
    }


    public static IReadOnlyList<Position3D> GetUniqueTrunkCenters(IReadOnlyList<ConnectionPointInstance> connectionPointInstances)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointInstances);

        var jointElements = CreateJointElements(ProductId.Empty, connectionPointInstances);

        // The set, using PositionComparer, filters out repeated centers while the list keeps them
        // in first-seen order. Elements without a trunk center are skipped.
        var uniqueTrunkCenters = new HashSet<Position3D>(PositionComparer);
        var result = new List<Position3D>();

        foreach (var jointElement in jointElements)
        {
            if (jointElement.TryGetTrunkCenter(out var center) && uniqueTrunkCenters.Add(center))
            {
                result.Add(center);
            }
        }

        return result;
    }


    private static IEnumerable<JointElement> CreateLinearJointElements(ProductId jointElementProductId, IReadOnlyList<ConnectionPointInstance> connectionInstances)
    {
        if (connectionInstances.Count != ConnectionsCountForLinearJointElement)
        {
            yield break;
        }

        var firstConnection = connectionInstances[0];
        var lastConnection = connectionInstances[^1];

        // Both orderings are tried, so two points A and B can give up to two elements: A to B and
        // B to A.
        if (TryCreateJointElement(jointElementProductId, firstConnection, lastConnection, Distance.Zero, out var firstToLast))
        {
            yield return firstToLast;
        }

        if (TryCreateJointElement(jointElementProductId, lastConnection, firstConnection, Distance.Zero, out var lastToFirst))
        {
            yield return lastToFirst;
        }
    }


    private static IEnumerable<JointElement> CreateBranchingJointElements(ProductId jointElementProductId, IReadOnlyList<ConnectionPointInstance> connections)
    {
        if (connections.Count <= ConnectionsCountForLinearJointElement)
        {
            yield break;
        }

        var allCoaxialConnections =
            SelectTheMostSeparatedCoaxialConnectionPoints(connections.ToReadOnly());

        var trunks = SelectTrunksFromAxes(allCoaxialConnections);
        if (trunks.Count == 0)
        {
            yield break;
        }

        foreach (var (trunkFrom, trunkTo) in trunks)
        {
            var trunkToMatrix = trunkTo.Matrix;

            bool NotFirstAndNotLast(ConnectionPointInstance connection) =>
                !connection.Equals(trunkFrom) && !connection.Equals(trunkTo);

            bool IsBranchOnTrunkToAxis(ConnectionPointInstance branch) =>
                NotFirstAndNotLast(branch) &&
                IsBranchOnTrunkAxis(trunkToMatrix, branch.Matrix);

            // A trunk is skipped when any other point passes IsBranchOnTrunkAxis against the
            // trunkTo matrix.
            if (allCoaxialConnections.HasAnyPoint(IsBranchOnTrunkToAxis))
            {
                continue;
            }

            // Trunk length is the straight distance between the two trunk translations and is
            // stored on every element made from this trunk.
            var trunkLength = trunkFrom.Matrix.Translation.DistanceTo(trunkToMatrix.Translation);

            // Each trunk end serves as the from point for every non-trunk point on any axis. A
            // trunk with two branches therefore yields up to 2 × 2 = 4 elements.
            foreach (var from in ElementsEnumerable.Create(trunkFrom, trunkTo))
            {
                foreach (var branch in allCoaxialConnections.GetConnectionPointsWhere(NotFirstAndNotLast))
                {
                    if (TryCreateJointElement(jointElementProductId, from, branch, trunkLength, out var element))
                    {
                        yield return element;
                    }
                }
            }
        }
    }


    private static List<Trunk> SelectTrunksFromAxes(ConnectionPointsAxes axes)
    {
        var result = new List<Trunk>();

        foreach (var axis in axes)
        {
            var first = axis.Begin;
            var last = axis.End;

            // Single-point axes and axes with a flagged end cannot become trunks.
            if (axis.IsDegenerate || axis.Connected)
            {
                continue;
            }

            // Ends that share a translation discard every trunk found so far and stop the scan, so
            // the caller produces no branching elements at all.
            if (first.Matrix.Translation.Equals(last.Matrix.Translation, Meter.Epsilon))
            {
                result.Clear();
                break;
            }

            // Only ends whose parameters ArePointsMirrored form a trunk, which is stored in
            // Begin-to-End order.
            if (ConnectionPointsHelper.ArePointsMirrored(first.Parameters, last.Parameters))
            {
                result.Add(new Trunk(first, last));
            }
        }

        return result;
    }


    private static bool TryCreateJointElement(ProductId jointElementProductId, ConnectionPointInstance from, ConnectionPointInstance to, Distance trunkLength, out JointElement result)
    {
        result = default;

        var fromMatrix = from.Matrix;
        var toMatrix = to.Matrix;

        // Without a joint angle the pair produces no element, and result stays default.
        if (!JointElementHelper.TryCalculateJointAngle(fromMatrix, toMatrix, out var jointAngle))
        {
            return false;
        }


        result = new JointElement(jointElementProductId, jointAngle, from.Parameters,
            to.Parameters, trunkLength);

        return true;
    }


    private static ConnectionPointsAxes SelectTheMostSeparatedCoaxialConnectionPoints(ReadOnlyList<ConnectionPointInstance> connections)
    {
        // Points are fed in list order, and each goes to the first aligned axis, so that order
        // decides which axis each point joins.
        var builder = ConnectionPointsAxes.CreateBuilder();

        foreach (var connectionPoint in connections)
        {
            builder.AddConnection(connectionPoint);
        }

        return builder.BuildAxes();
    }
}
