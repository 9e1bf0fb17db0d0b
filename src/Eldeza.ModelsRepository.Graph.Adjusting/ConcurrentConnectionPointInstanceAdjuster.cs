/*
 * Snaps a product instance onto a connection point it was dragged to, or onto a trace surface when
 * no connection point matches. TryAdjustConnection resolves the dragged instance's product and
 * takes the first grip that is a connection point. It then looks in the product for another
 * connection point at the same position. If it finds one, IsNeedTransform decides whether
 * TransformProductInstance must move the instance and which roll angles it may use. Otherwise the
 * connection direction is aligned against a trace surface normal. All moves go through the
 * injected transformer, and the instance that was mated with is reported back.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RouteTrace;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Graph.Adjusting
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    sealed class ConcurrentConnectionPointInstanceAdjuster : IConcurrentConnectionPointInstanceAdjuster
    {
        private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;
        private readonly IConcurrentConnectionPointInstanceFromRepositoryProvider _connectionPointInstanceProvider;
        private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;

        public ConcurrentConnectionPointInstanceAdjuster(IConcurrentProductInstanceTransformer productInstanceTransformer,
            IConcurrentConnectionPointInstanceFromRepositoryProvider connectionPointInstanceProvider, IConcurrentTraceDescriptionProvider traceDescriptionProvider)
        {
            Guard.ThrowIf.Argument.IsNull(traceDescriptionProvider);
            Guard.ThrowIf.Argument.IsNull(productInstanceTransformer);
            Guard.ThrowIf.Argument.IsNull(connectionPointInstanceProvider);

            _productInstanceTransformer = productInstanceTransformer;
            _connectionPointInstanceProvider = connectionPointInstanceProvider;
            _traceDescriptionProvider = traceDescriptionProvider;
        }

        #region IConcurrentConnectionPointInstanceAdjuster Members

        /// <summary>
        /// Returns false without moving anything when the product, the instance, a connection-point
        /// grip or its connection point instance can't be found, or when both points share one top
        /// instance. On success the out value holds the top instance owning the mated point, or the
        /// trace found by the surface fallback.
        /// </summary>
        public bool TryAdjustConnection(RepositoryWriteAccess writeAccess, ProductInstanceId productInstanceId,
            ReadOnlyList<InstanceGrip> grips, out ProductInstanceId victimInstanceId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(grips.IsValid, nameof(grips));

            // Set first so that every early false return leaves it Empty.
            victimInstanceId = ProductInstanceId.Empty;

            // The product is found by the model id of the instance's data object, and connection
            // points are searched within that product.
            var productId = productInstanceId.DataObjectId.ModelId;
            var readAccess = writeAccess.ReadAccess;
            if (!readAccess.TryGetProduct(productId, out var product))
            {
                return false;
            }
            if (!writeAccess.TryGetProductInstance(productInstanceId, out var targetProductInstance))
            {
                return false;
            }
            var connectionPointId = GetConnectionPointByGripIndex(grips, readAccess);
            if (!connectionPointId.HasValue)
            {
                return false;
            }
            // thisConnection is the connection point instance whose family is the dragged grip's
            // family.
            if (!_connectionPointInstanceProvider.TryGetConnectionPointOfProductByPredicate(readAccess, product,
                (_, familyId) => familyId.Equals(connectionPointId.Value), out
                var thisConnection))
            {
                return false;
            }
            // A mate is any other connection point family whose position equals thisConnection's
            // within Meter.Epsilon.
            if (!_connectionPointInstanceProvider.TryGetConnectionPointOfProductByPredicate(readAccess, product,
                (connectionPointParameter, familyId) =>
                    AreConnectionPointsSame(connectionPointParameter, familyId, thisConnection), out var
                    targetConnection))
            {
                // With nothing to mate with, the instance is turned so its connection faces a
                // trace surface at the same point, and that result and trace id are returned
                // directly.
                return TryAdjustConnectionAtTraceSurface(readAccess, thisConnection, product, targetProductInstance,
                    out victimInstanceId);
            }
            // Two points on the same top instance would mate the product with itself, so nothing
            // is moved.
            if (IsConnectionsOfTheSameProductInstance(thisConnection, targetConnection))
            {
                return false;
            }
            ConstantList<Angle>? availableAngles;
            // Even when no transform is needed, the mate is still reported as a success.
            if (IsNeedTransform(thisConnection.Parameters, targetConnection.Parameters, out availableAngles))
            {
                TransformProductInstance(thisConnection.Parameters, targetConnection.Parameters, targetProductInstance,
                    availableAngles);
            }
            // The victim is the topmost instance that contains the mated connection point's
            // family.
            var topInstanceId = targetConnection.FamilyId.AsUntyped().GetTopInstanceId();
            victimInstanceId = new ProductInstanceId(in topInstanceId);
            return true;
        }

        /// <summary>
        /// Turns the connection so its direction ends up opposite to the surface normal found at
        /// its position. Example: with direction +Z and normal +Z, the reversed normal is -Z. The
        /// cross product is zero and the dot product is negative, so the frame's Z is flipped
        /// around X.
        /// </summary>
        private bool TryAdjustConnectionAtTraceSurface(Connection.IRepositoryReadAccess readAccess,
            ConnectionPointInstance targetConnection, Products.IReadOnlyProduct product, Products.IProductInstance targetProductInstance, out ProductInstanceId traceId)
        {
            var position = targetConnection.Position;
            if (!TryFindNormalAtTraceSurface(readAccess, product, position, out var normal, out traceId))
            {
                return false;
            }
            normal = -normal;
            var axis = targetConnection.Direction;
            var axesCrossProduct = axis.CrossProduct(in normal);
            TransformationMatrix matrix;
            // A zero cross product means the vectors are parallel. The dot product then tells
            // whether they already agree (nothing moves, but the call still succeeds) or point
            // opposite ways.
            if (axesCrossProduct.IsZero())
            {
                if (axis.DotProduct(in normal) > 0)
                {
                    return true;
                }
                matrix = targetConnection.Matrix.RevertZDirectionAroundX();
            }
            else
            {
                // Otherwise the frame is rotated about the cross product axis by the angle from
                // the reversed normal to the direction, measured around that axis.
                var angle = normal.AngleTo(in axis, in axesCrossProduct);
                matrix = targetConnection.Matrix.RotateCoordinateSystem(axesCrossProduct, angle);
            }
            // Composing the target frame with the inverse of the current frame gives a relative
            // transform, which is applied to the whole instance.
            matrix *= targetConnection.Matrix.Inverse();
            _productInstanceTransformer.TransformBy(targetProductInstance, matrix);
            return true;
        }

        /// <summary>
        /// Walks the trace descriptions of each nested instance in order and stops at the first one
        /// that reports a normal at the point; the trace id is that description's top instance.
        /// When nothing matches, both out values stay default.
        /// </summary>
        private bool TryFindNormalAtTraceSurface(IRepositoryReadAccess readAccess, IReadOnlyProduct product, Position3D traceSurfacePoint, out Vector3 normal, out ProductInstanceId traceId)
        {
            normal = default;
            traceId = default;
            foreach (var productInstance in product.NestedInstances)
            {
                var traceInstanceDescriptions = _traceDescriptionProvider.GetTraceInstanceDescriptions(productInstance, readAccess);
                foreach (var traceInstanceDescription in traceInstanceDescriptions)
                {
                    if (traceInstanceDescription.TryGetNormalAtSurfacePoint(in traceSurfacePoint, out normal))
                    {
                        traceId = traceInstanceDescription.Id.GetTopInstanceId();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the top context ids of both connection families; if either context is empty,
        /// the points are treated as belonging to different instances.
        /// </summary>
        private static bool IsConnectionsOfTheSameProductInstance(ConnectionPointInstance thisConnection,
            ConnectionPointInstance otherConnection)
        {
            var thisId = thisConnection.FamilyId.ContextId;
            var otherId = otherConnection.FamilyId.ContextId;
            if (thisId.IsEmpty() || otherId.IsEmpty())
            {
                return false;
            }
            return thisId.GetTopContextId().Equals(otherId.GetTopContextId());
        }

        /// <summary>
        /// Mated points face each other, so the other direction is negated before comparing.
        /// Returns whether the instance must move and, when a roll has to be chosen, the candidate
        /// angles. Example: a 200 by 100 profile meeting a 100 by 200 one gives differing
        /// wider-flags, so the candidates are HalfPi and PiAndHalf.
        /// </summary>
        private static bool IsNeedTransform(in ConnectionPointParameters thisConnection,
            in ConnectionPointParameters otherConnection, out ConstantList<Angle>? availableAngles)
        {
            availableAngles = null;
            var otherConnectionDirection = -otherConnection.Direction;
            var thisConnectionDirection = thisConnection.Direction;
            // For matching geometry the parameters supply the allowed angles. A move is needed if
            // any angles are given or if the directions aren't already opposite.
            if (thisConnection.GeometryEquals(otherConnection))
            {
                availableAngles = thisConnection.GetAvailableAngles(otherConnection);
                return availableAngles != null || !otherConnectionDirection.IsCodirectional(in thisConnectionDirection);
            }
            if (otherConnectionDirection.IsCodirectional(in thisConnectionDirection))
            {
                // When the points already face each other and a profile is round, rolling changes
                // nothing, so no move is needed.
                if (thisConnection.IsCircleProfile() || otherConnection.IsCircleProfile())
                {
                    return false;
                }
            }
            // A profile counts as wide when its width exceeds its height by more than
            // Length.Epsilon; equal sides count as not wide.
            var isOtherWider = otherConnection.Width.GreaterThan(otherConnection.Height, Length.Epsilon);
            var isThisWider = thisConnection.Width.GreaterThan(thisConnection.Height, Length.Epsilon);
            if (isOtherWider == isThisWider)
            {
                availableAngles = ZeroAndPiAngles;
            }
            else
            {
                availableAngles = HalfPiAngles;
            }
            return true;
        }

        /// <summary>
        /// Moves the instance so its connection frame lands on the other connection's frame turned
        /// to face it. It may then roll the instance about the other connection's axis by the
        /// candidate angle closest to the current roll.
        /// </summary>
        private void TransformProductInstance(in ConnectionPointParameters thisConnection, in ConnectionPointParameters otherConnection, IProductInstance targetProductInstance, ConstantList<Angle>? availableAngles)
        {
            // totalMatrix combines the reversed other frame with the inverse of this frame,
            // mapping this connection onto the other one facing back.
            var otherMatrix = RevertDirection(otherConnection.Matrix);
            var thisMatrix = thisConnection.Matrix.Inverse();
            var totalMatrix = otherMatrix * thisMatrix;
            Angle? optimalAngle = null;
            if (availableAngles != null)
            {
                var otherZAxis = thisConnection.Direction;
                var directionZAxis = otherMatrix.ZAxis;
                // The roll is measured only when this direction already matches the reversed other
                // Z axis; otherwise the first candidate is taken.
                if (otherZAxis.IsCodirectional(in directionZAxis))
                {
                    var min = Radian.MaxValue;
                    var xAxis = otherMatrix.YAxis;
                    var targetXAxis = thisMatrix.YAxis;
                    // Angle between the two frames' Y axes around that Z axis; its absolute value
                    // is compared with each candidate. Example: with candidates 0 and Pi and a
                    // measured -2.9 rad, the differences are 2.9 and about 0.24, so Pi is chosen.
                    var matrixAngle = xAxis.AngleTo(in targetXAxis, in otherZAxis);
                    foreach (var angle in availableAngles.Value)
                    {
                        var diff = Radian.Abs(angle.Radian - Radian.Abs(matrixAngle.Radian));
                        // The strict comparison keeps the earlier candidate when two are tied.
                        if (diff.LessThan(min, Radian.Zero))
                        {
                            optimalAngle = angle;
                            min = diff;
                        }
                    }
                }
                else
                {
                    optimalAngle = availableAngles.Value.FirstOrDefault();
                }
            }

            // The base transform is applied before the roll, because the roll reads the instance's
            // updated transformation matrix.
            _productInstanceTransformer.TransformBy(targetProductInstance, totalMatrix);

            if (optimalAngle != null)
            {
                var transformationMatrix = _productInstanceTransformer.GetTransformationMatrix(targetProductInstance.AsReadOnly());
                var otherTranslation = otherMatrix.Translation;
                var otherZAxis = otherMatrix.ZAxis;
                // The roll pivots on the other connection's position about its Z axis and replaces
                // the instance's matrix outright.
                var newMatrix = transformationMatrix.RotateCoordinateSystem(otherTranslation,
                    otherZAxis,
                    optimalAngle.Value);
                _productInstanceTransformer.SetTransformationMatrix(targetProductInstance,
                    newMatrix);
            }
        }

        /// <summary>
        /// Candidate rolls for profiles with the same orientation (0, Pi) and with crossed
        /// orientation (HalfPi, PiAndHalf).
        /// </summary>
        private static readonly ConstantList<Angle> ZeroAndPiAngles = ConstantList.Create(Angle.Zero, Angle.Pi);
        private static readonly ConstantList<Angle> HalfPiAngles = ConstantList.Create(Angle.HalfPi, Angle.PiAndHalf);

        #endregion

        /// <summary>
        /// A different family at the same position within Meter.Epsilon counts as the mate;
        /// excluding the same family stops a point from matching itself.
        /// </summary>
        private static bool AreConnectionPointsSame(in ConnectionPointParameters connectionPointParameters,
            FamilyId familyId, ConnectionPointInstance target)
        {
            return !familyId.Equals(target.FamilyId) &&
                   connectionPointParameters.Position.Equals(target.Position, Meter.Epsilon);
        }

        /// <summary>
        /// Negating X and Z while keeping Y turns the frame half a turn about Y, so Z points the
        /// other way and the frame keeps its handedness.
        /// </summary>
        private static TransformationMatrix RevertDirection(TransformationMatrix matrix)
        {
            var translation = matrix.Translation;
            var xAxis = matrix.XAxis;
            var yAxis = matrix.YAxis;
            var zAxis = matrix.ZAxis;

            var revertedX = -xAxis;
            var revertedZ = -zAxis;

            return new TransformationMatrix(in translation, in revertedX, in yAxis, in revertedZ);
        }

        /// <summary>
        /// Returns the id of the first grip whose predefined family has a family type implementing
        /// ISpaceConnectionPoint, or null when the list is empty or no grip qualifies.
        /// </summary>
        private static FamilyId? GetConnectionPointByGripIndex(ReadOnlyList<InstanceGrip> grips,
            Connection.IRepositoryReadAccess readAccess)
        {
            IReadOnlyPredefinedFamily family = default;
            foreach (var gripInstanceId in grips)
            {
                var familyId = new FamilyId(gripInstanceId.Id);
                if (readAccess.TryGetPredefinedFamily(familyId, out family) &&
                    typeof(ISpaceConnectionPoint).IsAssignableFrom(family.FamilyDescription.FamilyType))
                {
                    return familyId;
                }
            }
            return null;
        }
    }
}
