using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings
{
    /// <summary>
    /// The other half of <see cref="ConcurrentInsertNextTraceSegmentCommandHandler"/>: the connection the next segment
    /// continues from, written from its caller; no file of the first commit holds it.
    /// </summary>
    internal sealed partial class ConcurrentInsertNextTraceSegmentCommandHandler
    {
        /// <summary>
        /// The inserted (or merged) segment's end nearest the axis end given; when the fitting took the whole segment
        /// and no segment was inserted, the fitting's outlet, whose trace axis point is the axis start moved by the
        /// fitting's offset for the trace (where the segment would have started). False when neither was inserted or
        /// the segment has no description.
        /// </summary>
        private bool TryGetResultingConnectionPoint(
            InsertNextTraceSegmentCommand command,
            TraceSegmentInsertionPlan plan,
            IProductInstance? insertedJointElement,
            IProductInstance? insertedTrace,
            RepositoryWriteAccess writeAccess,
            [NotNullWhen(true)] out TraceConnectionPointParameters? resultingConnectionPoint)
        {
            var traceAxis = command.TraceAxis;
            if (insertedTrace is not null)
            {
                return _traceConnectionPointProvider.TryGetFromLinearSegment(
                    insertedTrace, traceAxis.Kind, traceAxis.End, writeAccess.ReadAccess, out resultingConnectionPoint);
            }

            if (insertedJointElement is not null &&
                plan.ConnectionToPreviousTrace?.JointElementPlacement is { } jointElementPlacement)
            {
                resultingConnectionPoint = _traceConnectionPointProvider.GetFromJointElement(
                    jointElementPlacement.JointElement, insertedJointElement.Id,
                    traceAxis.Start + jointElementPlacement.OffsetForTrace, traceAxis.Kind);
                return true;
            }

            resultingConnectionPoint = null;
            return false;
        }
    }
}
