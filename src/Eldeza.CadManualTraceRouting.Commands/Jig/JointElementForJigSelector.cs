/*
 * Helpers for picking the joint element and the positions while a trace is routed interactively.
 * They work from the routing view model's settings, the object target reported for the
 * environment, and stored product instance data. One chain finds where a new trace joins an
 * existing one: it reads the trace's axis ends and projects the routing positions onto that axis.
 * It then takes the nearest connection point from the axes and nested-instance grips and moves
 * that point onto the projection. Separate checks decide whether an incut is allowed and whether
 * the first offered angle satisfies the selected point fixation.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;
using Eldeza.CadPlatform;
using Eldeza.CadTraceRouting.Common.MonitorInputPoint;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.PointFixation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed partial class JointElementForJigSelector : IJointElementForJigSelector
    {
        private readonly IConcurrentManualTraceRoutingViewModel _manualTraceRoutingViewModel;
        private readonly IInformationToRouteTraceProvider _informationProvider;

        private readonly IConcurrentProductInstanceDataProvider _productInstanceProvider;
        private readonly IConcurrentObjectTargetReactor _targetReactor;
        private readonly IConcurrentJointElementGripsProvider _jointElementGripsProvider;

        public JointElementForJigSelector(
            IConcurrentProductInstanceDataProvider productInstanceProvider,
            IConcurrentObjectTargetReactor targetReactor,
            IConcurrentManualTraceRoutingViewModel manualTraceRoutingViewModel,
            IConcurrentJointElementGripsProvider jointElementGripsProvider
        )
        {
            // Every dependency is checked before any is stored, and the view model must be
            // non-null before its InformationToRouteTraceProvider is read below.
            Guard.ThrowIf.Argument.IsNull(targetReactor, nameof(targetReactor));
            Guard.ThrowIf.Argument.IsNull(productInstanceProvider, nameof(productInstanceProvider));
            Guard.ThrowIf.Argument.IsNull(manualTraceRoutingViewModel, nameof(manualTraceRoutingViewModel));
            Guard.ThrowIf.Argument.IsNull(jointElementGripsProvider, nameof(jointElementGripsProvider));

            _manualTraceRoutingViewModel = manualTraceRoutingViewModel;
            // The provider is read once here, so if the view model later exposes a different
            // provider, this field keeps the first one.
            _informationProvider = manualTraceRoutingViewModel.InformationToRouteTraceProvider;
            _productInstanceProvider = productInstanceProvider;
            _targetReactor = targetReactor;
            _jointElementGripsProvider = jointElementGripsProvider;
        }

        /// <summary>
        /// Returns false only when the incut option is on, a target exists and
        /// CanTransverselyIncutTrace rejects it. In every other case it returns true with empty
        /// geometry and drawAxis true, so routing goes on without an incut check.
        /// </summary>
        private bool CanTransverselyIncutTraceIfNeeded(
            CadEnvironment cadEnvironment,
            TraceProductDescription traceToInsert,
            bool currentAxisDirectionFixed,
            in Position3D acquiredStartPositionCandidate,
            in Position3D acquiredCurrentPoint,
            ref Position3D acquiredEndPositionCandidate,
            out IReadOnlyList<Polyline3D> geometryOfNextJointElement,
            out bool drawAxis
        )
        {
            geometryOfNextJointElement = System.Array.Empty<Polyline3D>();
            drawAxis = true;

            if (_manualTraceRoutingViewModel.RouteAndIncutUsingOnlyExistingAngles)
            {
                var objectTarget = _targetReactor.GetTarget(cadEnvironment);
                if (objectTarget.HasValue)
                {
                    var target = objectTarget.Value;
                    if (!CanTransverselyIncutTrace(
                            target,
                            traceToInsert,
                            currentAxisDirectionFixed,
                            acquiredStartPositionCandidate,
                            acquiredCurrentPoint,
                            ref acquiredEndPositionCandidate,
                            out var vectorBetweenTarget,
                            out geometryOfNextJointElement
                        ))
                    {
                        return false;
                    }

                    // Runs after the incut check because it reads acquiredEndPositionCandidate,
                    // which that check receives by ref and can change. The axis is then drawn only
                    // when this reports the angle as available.
                    drawAxis = AngleAvailableForInsertion(
                        acquiredStartPositionCandidate,
                        acquiredEndPositionCandidate,
                        vectorBetweenTarget
                    );
                }
            }

            return true;
        }

        /// <summary>
        /// Takes the first joint element from GetVectorsAndJointAngle and accepts it only if four
        /// conditions hold: the selected point fixation can fix it, the fixed projection is
        /// non-zero, the projection does not turn back along the previous trace, and it runs along
        /// the element's angle direction. On false, acquiredJointElement may be null, and
        /// currentVector and projection hold their latest values.
        /// </summary>
        private bool TryGetJointElementSatisfyingFixation(
            in Position3D acquiredStartPositionCandidate,
            in Position3D acquiredCurrentPoint,
            in Vector3 previousTraceVector,
            ConnectionForJointElement connectionForJointElement,
            TraceProductDescription traceToInsert,
            ConstantList<JointElementForJig> availableAngles,
            bool isNotMouseInput,
            Distance requestedTraceLength,
            [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out JointElementForJig acquiredJointElement,
            out IReadOnlyList<JointElementForJig> jointElementForJigs,
            out SpaceVector currentVector,
            out SpaceVector projection
        )
        {
            projection = SpaceVector.Zero;

            (currentVector, jointElementForJigs) = GetVectorsAndJointAngle(
                acquiredStartPositionCandidate,
                acquiredCurrentPoint,
                previousTraceVector,
                connectionForJointElement,
                traceToInsert,
                availableAngles
            );

            // Only the first element of the list is tried; an empty list ends the search with a
            // null element.
            acquiredJointElement = jointElementForJigs.FirstOrDefault();
            if (acquiredJointElement == null)
            {
                return false;
            }

            IPointFixation pointFixation = _manualTraceRoutingViewModel.SelectedPointFixation;
            var angleDirection = acquiredJointElement.AngleDirection.Normalize();
            // TryFix receives the direction, the current vector and the projection by ref and can
            // rewrite them in place; it also gets the requested length and whether the input came
            // from the mouse.
            if (!pointFixation.TryFix(ref angleDirection, ref currentVector, isNotMouseInput, requestedTraceLength, ref projection))
            {
                return false;
            }

            if (projection.IsZero() == true)
            {
                return false;
            }

            var projectionNormalized = projection.Normalize();
            // For example, with the previous trace running along +X, a projection along -X is
            // rejected as a reversal. Any projection not codirectional with the element's angle
            // direction is rejected too.
            if (projectionNormalized.IsCodirectional(-previousTraceVector) ||
                !projectionNormalized.IsCodirectional(acquiredJointElement.AngleDirection))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a movable connection on an existing trace. It looks up the trace instance, takes
        /// its axis begin and end, and finds the connection point nearest the projected routing
        /// position. It then records that point's distances to both axis ends. Each failure returns
        /// false with null and default outputs.
        /// </summary>
        private bool TryGetConnectionWithAxisForJointElement(
            in ProductInstanceId traceId,
            in Position3D startPosition,
            in Position3D currentPosition,
            [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out ConnectionForJointElement connectionForJointElement,
            out Position3D beginAxis,
            out Position3D endAxis
        )
        {
            connectionForJointElement = null;
            beginAxis = default;
            endAxis = default;

            var traceInstance = _productInstanceProvider.TryGetProductInstanceData(traceId);
            if (traceInstance == null)
            {
                return false;
            }

            if (!TryGetAxisBeginEnd(traceInstance, out beginAxis, out endAxis))
            {
                return false;
            }

            if (!TryGetNearestConnectionPointByRoutingAndAxisParameters(
                    traceInstance,
                    beginAxis,
                    endAxis,
                    startPosition,
                    currentPosition,
                    out var connectionPointParameters)
            )
            {
                return false;
            }

            // For an axis from (0,0,0) to (10,0,0) with the connection at (3,0,0), the two
            // distances are 3 and 7.
            connectionForJointElement = new ConnectionForJointElement(
                traceId,
                connectionPointParameters, connectionPointParameters,
                connectionPointParameters.Position.DistanceTo(beginAxis), connectionPointParameters.Position.DistanceTo(endAxis),
                connectionPointParameters.Position,
                movableConnection: true
            );

            return true;
        }

        /// <summary>
        /// Uses only the first centered axis and needs at least two points on it. Begin is the
        /// first point and end the last, so for points A, B, C the result is A and C and inner
        /// points are ignored.
        /// </summary>
        private static bool TryGetAxisBeginEnd(IProductInstanceData traceInstance, out Position3D begin, out Position3D end)
        {
            var centeredTraceAxes = traceInstance.CenteredTraceAxes;

            begin = default;
            end = default;
            if (centeredTraceAxes.Count == 0)
            {
                return false;
            }

            if (!centeredTraceAxes[0].TryGetData(out var firstAxis) || firstAxis.Axis.Count < 2)
            {
                return false;
            }

            begin = firstAxis.Axis[0];
            var axis = firstAxis.Axis;
            end = axis[axis.Count - 1];
            return true;
        }

        /// <summary>
        /// Collects candidate connection points. First come those of every centered axis that has
        /// data; then comes one point per grip position of each nested instance, copied from the
        /// first axis's first connection point. It returns an empty sequence when there are no
        /// axes, the first axis has no data, or the first axis has no connection points, even if
        /// later axes have some.
        /// </summary>
        private IEnumerable<ConnectionPointParameters> GetConnectionPoints(IProductInstanceData traceInstance)
        {
            var connections = Enumerable.Empty<ConnectionPointParameters>();
            if (traceInstance.CenteredTraceAxes.Count == 0)
            {
                return connections;
            }

            if (!traceInstance.CenteredTraceAxes[0].TryGetData(out CenteredTraceAxis axis))
            {
                return connections;
            }

            var axisConnectionPoints = axis.ConnectionPointParameters;
            if (axisConnectionPoints.Count == 0)
            {
                return connections;
            }

            // This first point is the template for the nested-instance points below, which is why
            // it must exist before anything is collected.
            var baseConnectionPoint = axisConnectionPoints[0];

            for (int i = 0; i < traceInstance.CenteredTraceAxes.Count; i++)
            {
                if (traceInstance.CenteredTraceAxes[i].TryGetData(out CenteredTraceAxis centeredTraceAxis))
                {
                    connections = connections.Concat(centeredTraceAxis.ConnectionPointParameters);
                }
            }

            var combinedTransformation = TransformationMatrixStruct.Identity * traceInstance.Transformation;
            for (int i = 0; i < traceInstance.NestedInstancesData.Count; i++)
            {
                if (traceInstance.NestedInstancesData[i].TryGetData(out IProductInstanceData nestedInstanceData))
                {
                    // Grips are fetched now, inside the loop, while the translated parameters
                    // built from them are created lazily when the result is enumerated.
                    var nestedInstanceTranslations = _jointElementGripsProvider.GetGripPositions(nestedInstanceData, combinedTransformation);
                    if (nestedInstanceTranslations.Count != 0)
                    {
                        /*
                         * для вложенных инстанций (коутов) считаем, что профиль, ширина и высота как у
                         * точек соединения базовой инстанции. В общем случае для вложенного инстанса
                         * уже не должно быть точек соединения
                         */
                        IEnumerable<ConnectionPointParameters> connectionPointParameters = nestedInstanceTranslations
                            .Select(position => GetTranslatedConnectionPointParameters(baseConnectionPoint, position));
                        connections = connections.Concat(connectionPointParameters);
                    }
                }
            }

            return connections;
        }

        /// <summary>
        /// Keeps the base point's X, Y and Z axes, profile, width, height and alignment slot count,
        /// and replaces only its origin with the given translation.
        /// </summary>
        private static ConnectionPointParameters GetTranslatedConnectionPointParameters(
            in ConnectionPointParameters baseConnectionPoint,
            in Position3D translation)
        {
            var transformationMatrix = baseConnectionPoint.Matrix;
            TransformationMatrix transform = new TransformationMatrix(
                translation,
                transformationMatrix.XAxis, transformationMatrix.YAxis, transformationMatrix.ZAxis
            );
            return new ConnectionPointParameters(
                transform, baseConnectionPoint.Profile,
                baseConnectionPoint.Width, baseConnectionPoint.Height, baseConnectionPoint.AlignmentSlotCount
            );
        }

        /// <summary>
        /// Projects the current position onto the line through the axis ends. If that projection
        /// lands inside the segment and the start position's projection does too, the start
        /// projection is used instead. The nearest connection point to the chosen spot is then
        /// moved onto it, keeping that point's other parameters.
        /// </summary>
        private bool TryGetNearestConnectionPointByRoutingAndAxisParameters(
            IProductInstanceData traceInstance,
            in Position3D beginAxis,
            in Position3D endAxis,
            in Position3D startPosition,
            in Position3D currentPosition,
            out ConnectionPointParameters output)
        {
            output = default;
            var nearest = currentPosition.NearestPointAtLine(beginAxis, endAxis);

            // Example: for an axis (0,0,0) to (10,0,0), a current point (4,2,0) projects to
            // (4,0,0), which is inside. A start point (12,1,0) projects to (12,0,0), which is
            // outside, so (4,0,0) stays. When the current projection itself is outside, the start
            // is not checked and the outside point is used.
            if (nearest.InInterval(beginAxis, endAxis))
            {
                var nearestCandidate = startPosition.NearestPointAtLine(beginAxis, endAxis);

                if (nearestCandidate.InInterval(beginAxis, endAxis))
                {
                    nearest = nearestCandidate;
                }
            }

            if (!TryGetNearestConnectionPointByPosition(traceInstance, nearest, out var nearestConnectionPointParameters))
            {
                return false;
            }

            output = nearestConnectionPointParameters.ChangeTranslation(nearest);

            return true;
        }

        /// <summary>
        /// A linear scan for the closest connection point. The strict comparison keeps the first of
        /// equally distant points, and an empty sequence returns false with a default output.
        /// </summary>
        private bool TryGetNearestConnectionPointByPosition(
            IProductInstanceData traceInstance,
            in Position3D targetPosition,
            out ConnectionPointParameters output
        )
        {
            output = default;
            bool needToReturnValue = false;
            Distance minDistance = Distance.MaxValue;

            foreach (var connectionPointParameters in GetConnectionPoints(traceInstance))
            {
                var distance = targetPosition.DistanceTo(connectionPointParameters.Position);
                if (distance.LessThan(minDistance))
                {
                    needToReturnValue = true;
                    output = connectionPointParameters;
                    minDistance = distance;
                }
            }

            return needToReturnValue;
        }

        bool IJointElementForJigSelector.SelectJointElementsAndPositions(
            CadEnvironment cadEnvironment,
            in Position3D currentPoint,
            bool isNotMouseInput,
            out bool drawAxis,
            out JointElementForJig acquiredJointElement,
            out IReadOnlyList<JointElementForJig> jointElementForJigs,
            out IReadOnlyList<Polyline3D> geometryOfNextJointElement,
            out Position3D acquiredCurrentPoint,
            out Position3D acquiredStartPositionCandidate,
            out Position3D acquiredEndPositionCandidate
        ) => SelectJointElementsAndPositions(
            cadEnvironment,
            currentPoint,
            isNotMouseInput,
            out drawAxis,
            out acquiredJointElement,
            out jointElementForJigs,
            out geometryOfNextJointElement,
            out acquiredCurrentPoint,
            out acquiredStartPositionCandidate,
            out acquiredEndPositionCandidate
        );
    }
}
