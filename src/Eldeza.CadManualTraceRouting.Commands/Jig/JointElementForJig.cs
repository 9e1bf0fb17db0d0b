/*
 * Holds the geometry of one fitting as it is placed interactively: offsets from the start
 * position, to the trace centre and to the end position, a turn direction and an angle derived
 * from the fitting. The static CreateJointElement factory tries a symmetrical zero-angle shape
 * first, then a structure-axis layout, then the default layout.
 * TryRotateJigElementWithFixedAxisPosition never changes the current instance. It rotates the
 * underlying axial fitting and builds a new element through the same factory.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Geometry.Axes;
using Eldeza.Geometry;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    internal sealed partial class JointElementForJig
    {
        /// <summary>
        /// Точка пересечения проходимой оси трассы и проходимой оси фитинга, составляющего данный <see cref="JointElementForJig"/>.<para/>
        /// Подразумевается, что проходимая ось фитинга соответствует <see cref="AxialJointElement"/>.
        /// </summary>
        private readonly Position3D _traceAxesIntersection;

        private JointElementForJig(
            AxialJointElement? axialJointElement,
            in SpaceVector offsetFromStartPosition,
            in SpaceVector offsetToTraceCenter,
            in SpaceVector offsetToEndPosition,
            in Position3D traceAxesIntersection,
            in Vector3 angleDirection,
            bool fixedAngleDirection)
        {
            _traceAxesIntersection = traceAxesIntersection;

            AxialJointElement = axialJointElement;
            // The angle is Pi minus the fitting's own angle. A fitting angle of Pi gives 0 and one
            // of Pi/2 gives Pi/2. With no axial fitting the fallback of Pi also gives 0.
            Angle = Angle.Pi - (AxialJointElement?.JointElement.Angle ?? Angle.Pi);
            OffsetFromStartPosition = offsetFromStartPosition;
            OffsetToTraceCenter = offsetToTraceCenter;

            AngleDirection = angleDirection;
            FixedAngleDirection = fixedAngleDirection;
            OffsetToEndPosition = offsetToEndPosition;
        }

        public SpaceVector OffsetFromStartPosition { get; }

        public SpaceVector OffsetToEndPosition { get; }

        public SpaceVector OffsetToTraceCenter { get; }

        public Vector3 AngleDirection { get; }

        public Angle Angle { get; }

        public bool FixedAngleDirection { get; }

        /// <summary>
        /// When this is null, Angle is 0 and every rotation attempt returns false.
        /// </summary>
        public AxialJointElement? AxialJointElement { get; }

        /// <summary>
        /// Пытается поворачивать фитинг относительно проходимой оси трассы.<para/>
        /// Пересчитывает параметры фитинга таким образом, чтобы ось из которой исходит фитинг оставалась на месте, а к оси достижения трассы примыкал фитинг.
        /// </summary>
        public bool TryRotateJigElementWithFixedAxisPosition(
            Angle rotation,
            ConnectionForJointElement connectionForJointElement,
            TraceProductDescription traceToInsert,
            TraceAxisKind traceAxisKind,
            [MaybeNullWhen(false)] out JointElementForJig result)
        {
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));
            Guard.ThrowIf.Argument.IsNull(traceToInsert, nameof(traceToInsert));

            // The result is cleared up front so that every false return leaves it null, as
            // MaybeNullWhen(false) promises.
            result = null;

            if (FixedAngleDirection || AxialJointElement is null)
            {
                return false;
            }

            // The rotation keeps the axis the fitting leaves from in place. If the helper cannot
            // rotate the fitting, the attempt fails with no result.
            if (!AxialJointElementHelper.TryRotateAxialJointElementWithFixedFromAxisPosition(AxialJointElement, rotation, out var rotatedAxialJointElement))
            {
                return false;
            }

            // Only structure-axis tracing checks again that the rotated fitting still suits the
            // trace being inserted. Other axis kinds accept any successful rotation.
            if (traceAxisKind == TraceAxisKind.ByStructureAxis &&
                !rotatedAxialJointElement.JointElement.VerifyTraceDescriptionByStructureAxis(connectionForJointElement, traceToInsert))
            {
                return false;
            }

            result = CreateJointElement(rotatedAxialJointElement, connectionForJointElement, traceToInsert, traceAxisKind);
            return true;
        }

        public static JointElementForJig CreateJointElement(
            AxialJointElement axialJointElement,
            ConnectionForJointElement connectionForJointElement,
            TraceProductDescription traceToInsert,
            TraceAxisKind traceAxisKind)
        {
            Guard.ThrowIf.Argument.IsNull(axialJointElement, nameof(axialJointElement));
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));
            Guard.ThrowIf.Argument.IsNull(traceToInsert, nameof(traceToInsert));

            // A symmetrical zero-angle fitting takes precedence over the axis kind, which matters
            // only when this shortcut does not apply.
            if (TryCreateSymmetricalZeroAngle(axialJointElement, out var result))
            {
                return result;
            }

            if (traceAxisKind == TraceAxisKind.ByStructureAxis)
            {
                return CreateJointElementByStructureAxis(axialJointElement, connectionForJointElement, traceToInsert.Geometry);
            }

            // Every axis kind other than ByStructureAxis ends here, in an overload that receives
            // neither traceToInsert nor the axis kind.
            return CreateJointElement(axialJointElement, connectionForJointElement);
        }

        /// <summary>
        /// Finds where the fitting's end lands on the trace's start axis. The ray from the
        /// fitting's end along the fitting's start direction is intersected with the ray from the
        /// trace's begin connection point along that point's Z axis.
        /// </summary>
        private static Position3D GetAlignedEndJointElementPosition(TraceGeometry traceGeometry, in JointElement jointElement)
        {
            Position3D endJointElementPositionOriginal = jointElement.To.Position;
            Vector3 beginJointElementDirection = jointElement.From.Direction;
            TransformationMatrix originalZ = traceGeometry.BeginConnectionPoint.Matrix;
            Vector3 beginTraceDirectionOriginal = originalZ.ZAxis;

            // Parallel rays have no single intersection point, so the fitting's end position is
            // returned unchanged.
            if (beginJointElementDirection.IsParallel(in beginTraceDirectionOriginal))
            {
                return jointElement.To.Position;
            }

            return LineIntersectionHelper.GetSingleIntersectionPointForTwoRays(
                endJointElementPositionOriginal,
                beginJointElementDirection,
                originalZ.Translation,
                originalZ.ZAxis);
        }
    }
}
