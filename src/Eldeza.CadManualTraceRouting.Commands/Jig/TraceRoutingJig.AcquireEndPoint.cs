using Eldeza.CadCommands;
using Eldeza.CadManualTraceRouting.Commands.Resources;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    /// <summary>
    /// The drag of one segment, written from the command's call (no file of the first commit holds it): at
    /// each cursor point the selector picks the joint element and the segment, which the jig draws.
    /// </summary>
    internal sealed partial class TraceRoutingJig
    {
        /// <summary>
        /// Drags the end of the next segment from <paramref name="inputStartPosition"/>. On a normal end,
        /// the outs hold the last segment the selector gave: its start and end, the point it was given
        /// (<paramref name="axisReferencePosition"/>) and the trace center at its start; with none, the
        /// start and end are both <paramref name="inputStartPosition"/>.
        /// </summary>
        public DragResult AcquireEndPoint(
            CadCommandEnvironmentProvider provider,
            CadDocumentCookie document,
            IConcurrentManualTraceRoutingViewModel traceRoutingViewModel,
            IJointElementForJigSelector jointElementForJigSelector,
            Position3D inputStartPosition,
            out Position3D startPosition,
            out Position3D endPosition,
            out Position3D axisReferencePosition,
            out Position3D? radius)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(traceRoutingViewModel, nameof(traceRoutingViewModel));
            Guard.ThrowIf.Argument.IsNull(jointElementForJigSelector, nameof(jointElementForJigSelector));

            SegmentSelection? lastSelection = null;
            Position3D? lastSampledPoint = null;
            var dragResult = _jig.AcquirePoint(
                document,
                _parameters.DwgViewDataEntry.GetDwgScaleOrDefault(),
                inputStartPosition,
                new(Strings.SelectEndPoint),
                CursorType,
                InputControls,
                (entity, point, _) =>
                {
                    entity.SetupEntityIfNeeded(_databaseProvider, _mediator);
                    lastSampledPoint = point;
                    if (TrySelectSegment(provider.CadEnvironment, jointElementForJigSelector, point, isNotMouseInput: false, out var selection))
                    {
                        lastSelection = selection;
                    }
                },
                out var acquiredPoint,
                out _);

            // A typed point never passed through the sampler, so its segment is selected here as input not
            // given by the mouse.
            if (dragResult.DragStatus is DragStatus.Normal
                && !acquiredPoint.Equals(lastSampledPoint)
                && TrySelectSegment(provider.CadEnvironment, jointElementForJigSelector, acquiredPoint, isNotMouseInput: true, out var typedSelection))
            {
                lastSelection = typedSelection;
            }

            if (dragResult.DragStatus is not DragStatus.Normal || lastSelection is not { } segment)
            {
                startPosition = inputStartPosition;
                endPosition = inputStartPosition;
                axisReferencePosition = acquiredPoint;
                radius = null;
                return dragResult;
            }

            traceRoutingViewModel.SetUsedJointElements(segment.JointElementForJigs);
            startPosition = segment.StartPosition;
            endPosition = segment.EndPosition;
            axisReferencePosition = segment.CurrentPoint;
            radius = segment.StartPosition + segment.JointElement.OffsetToTraceCenter;
            return dragResult;
        }

        private bool TrySelectSegment(
            CadEnvironment cadEnvironment,
            IJointElementForJigSelector jointElementForJigSelector,
            Position3D point,
            bool isNotMouseInput,
            out SegmentSelection selection)
        {
            selection = default;
            if (!jointElementForJigSelector.SelectJointElementsAndPositions(
                    cadEnvironment, point, isNotMouseInput,
                    out bool drawAxis, out var jointElement, out var jointElementForJigs, out var geometryOfNextJointElement,
                    out var currentPoint, out var startPosition, out var endPosition))
            {
                return false;
            }

            // The drawing shows the segment only where the selector allows one to be inserted, and the
            // joint element it would route through.
            _representation.AxisPoints.Clear();
            if (drawAxis)
            {
                _representation.AxisPoints.Add(startPosition);
                _representation.AxisPoints.Add(endPosition);
            }

            _representation.JointElementLines.Clear();
            _representation.JointElementLines.AddRange(geometryOfNextJointElement);

            selection = new SegmentSelection(jointElement, jointElementForJigs, currentPoint, startPosition, endPosition);
            return true;
        }

        private readonly record struct SegmentSelection(
            JointElementForJig JointElement,
            IReadOnlyList<JointElementForJig> JointElementForJigs,
            Position3D CurrentPoint,
            Position3D StartPosition,
            Position3D EndPosition);
    }
}
