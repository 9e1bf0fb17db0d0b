/*
 * Inserts a trace segment that closes a run and connects its far end, as one routed pipe command.
 * TryExecute runs five steps in a fixed order: resolve the product and view, apply the command's
 * system and construction to the view, plan the insertion, insert the segment, then connect it.
 * Every step receives the same write access, and the inserter and connector share one
 * TargetProductInfo built from the resolved product and view. The first step that fails stops the
 * command, returning false with a single localized message that names that step.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Editor.Pipe.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings
{
    /// <summary>
    /// One handler per project lifetime scope; each command runs in a pipe routing transaction that the
    /// base class rolls back whenever TryExecute returns false.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentInsertClosingTraceSegmentCommandHandler :
        ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, InsertClosingTraceSegmentCommand>
    {
        /// <summary>
        /// The four collaborators are called in field order inside TryExecute. None of them is
        /// optional, because every step must succeed for the command to succeed.
        /// </summary>
        private readonly IConcurrentViewForTraceRoutingConfigurator _viewForTraceRoutingConfigurator;
        private readonly IConcurrentTraceSegmentInsertionPlanCalculator _traceSegmentInsertionPlanCalculator;
        private readonly IConcurrentTraceSegmentInserter _traceSegmentInserter;
        private readonly IConcurrentClosingTraceSegmentConnector _closingTraceSegmentConnector;

        /// <summary>
        /// The base class receives the repository and a transaction description of the routing pipe
        /// kind in default mode. The guard on the repository runs only after the base constructor
        /// has already received it.
        /// </summary>
        public ConcurrentInsertClosingTraceSegmentCommandHandler(
            IConcurrentRepository repository,
            IConcurrentViewForTraceRoutingConfigurator viewForTraceRoutingConfigurator,
            IConcurrentTraceSegmentInsertionPlanCalculator traceSegmentInsertionPlanCalculator,
            IConcurrentTraceSegmentInserter traceSegmentInserter,
            IConcurrentClosingTraceSegmentConnector closingTraceSegmentConnector) : base(
            repository, new TransactionInfo(TransactionDescription.RoutingPipe, TransactionMode.Default))
        {
            ThrowIf.Argument.IsNull(repository, nameof(repository));
            ThrowIf.Argument.IsNull(viewForTraceRoutingConfigurator, nameof(viewForTraceRoutingConfigurator));
            ThrowIf.Argument.IsNull(traceSegmentInsertionPlanCalculator, nameof(traceSegmentInsertionPlanCalculator));
            ThrowIf.Argument.IsNull(traceSegmentInserter, nameof(traceSegmentInserter));
            ThrowIf.Argument.IsNull(closingTraceSegmentConnector, nameof(closingTraceSegmentConnector));
            _viewForTraceRoutingConfigurator = viewForTraceRoutingConfigurator;
            _traceSegmentInsertionPlanCalculator = traceSegmentInsertionPlanCalculator;
            _traceSegmentInserter = traceSegmentInserter;
            _closingTraceSegmentConnector = closingTraceSegmentConnector;
        }

        protected override bool TryExecute(InsertClosingTraceSegmentCommand command, RepositoryWriteAccess writeAccess,
            out EmptyOutput output, out IReadOnlyList<string>? errorMessages)
        {
            ThrowIf.Argument.IsNull(command, nameof(command));
            // Both out values are set before any early return, so every failure path leaves a
            // valid output. errorMessages stays null only when the command succeeds.
            output = new EmptyOutput();
            errorMessages = null;
            // The product and the view are resolved together from their ids. A failure here means
            // the pair could not be resolved, and nothing has been written yet.
            if (!writeAccess.TryResolveProductAndView(command.ProductId, command.ViewId, out var product, out var view))
            {
                errorMessages = new[] { Strings.CanNotAccessTheTraceProduct };
                return false;
            }

            // The view is configured before any planning or insertion. If the system and
            // construction cannot be applied, the command stops before any segment geometry is
            // touched.
            if (!_viewForTraceRoutingConfigurator.TryConfigureView(product, view, command.SystemAndConstruction,
                    writeAccess))
            {
                errorMessages = new[] { Strings.CanNotApplyTheTraceSystemAndConstruction };
                return false;
            }

            // Planning only reads the model. It works from the trace to insert, its axis, the
            // connection to the previous trace and a whitelist of products allowed as joint
            // elements.
            if (!_traceSegmentInsertionPlanCalculator.TryPlanSegmentInsertion(
                    writeAccess.ReadAccess, command.TraceToInsertId, command.TraceAxis,
                    command.PreviousTraceConnection, command.JointElementProductsWhitelist,
                    out var traceSegmentInsertionPlan))
            {
                errorMessages = new[] { Strings.CanNotPlaceTheTraceSegment };
                return false;
            }

            // A plan can succeed and still carry no placement. That case is reported as a segment
            // too short to close, which is a different message from a plan that fails outright.
            if (!traceSegmentInsertionPlan.Placement.HasValue)
            {
                errorMessages = new[] { Strings.CanNotCloseTooShortTraceSegment };
                return false;
            }

            var targetProductInfo = new TargetProductInfo(product, view);
            // A successful insert that yields no trace is treated as a failure and gets the
            // placement message. This guarantees the connector never receives a null trace.
            if (!_traceSegmentInserter.TryInsertSegment(targetProductInfo, writeAccess, command.TraceToInsertId,
                    traceSegmentInsertionPlan, out _, out var insertedTrace) ||
                insertedTrace is null)
            {
                errorMessages = new[] { Strings.CanNotPlaceTheTraceSegment };
                return false;
            }

            // Rotation at the joint element is allowed only when the plan has no connection to a
            // previous trace and the axis itself permits rotation. For example, a plan that
            // connects to a previous trace gives false even if CanRotateTrace is true.
            var connectionToJointElementCanBeRotated = !traceSegmentInsertionPlan.ConnectionToPreviousTrace.HasValue &&
                                                       command.TraceAxis.CanRotateTrace;
            // The connector joins the newly inserted trace to the command's end connection and end
            // joint element. It uses the same target product and view as the insertion.
            if (!_closingTraceSegmentConnector.TryConnect(targetProductInfo, writeAccess, insertedTrace,
                    command.TraceAxis, command.EndTraceConnection, command.EndJointElementId,
                    connectionToJointElementCanBeRotated))
            {
                errorMessages = new[] { Strings.CanNotCloseTheTraceSegment };
                return false;
            }

            output = default;
            return true;
        }
    }
}
