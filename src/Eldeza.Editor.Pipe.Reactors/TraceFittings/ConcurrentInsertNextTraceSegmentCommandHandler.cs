/*
 * Inserts one trace segment in a pipe routing transaction and returns the connection point where
 * the following segment can attach. The command's product and view are resolved, the view is
 * configured for the requested system and construction, an insertion plan is computed from the
 * previous connection and the joint element whitelist, and the segment is inserted. The outgoing
 * point is then derived from the plan, the inserted joint element and the inserted trace. Each
 * failing step sets exactly one localized message and returns false, so later steps never run on
 * partial results.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Editor.Pipe.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentInsertNextTraceSegmentCommandHandler :
        ConcurrentRollbackOnFailureCommandHandler<InsertedTraceSegmentData, InsertNextTraceSegmentCommand>
    {
        /// <summary>
        /// Sets the view's system and construction before any segment is planned or inserted.
        /// </summary>
        private readonly IConcurrentViewForTraceRoutingConfigurator _viewForTraceRoutingConfigurator;
        /// <summary>
        /// Held here for use when deriving the outgoing connection point after insertion.
        /// </summary>
        private readonly IConcurrentTraceConnectionPointProvider _traceConnectionPointProvider;
        private readonly IConcurrentTraceSegmentInsertionPlanCalculator _traceSegmentInsertionPlanCalculator;
        private readonly IConcurrentTraceSegmentInserter _traceSegmentInserter;

        public ConcurrentInsertNextTraceSegmentCommandHandler(
            IConcurrentRepository repository,
            IConcurrentViewForTraceRoutingConfigurator viewForTraceRoutingConfigurator,
            IConcurrentTraceConnectionPointProvider traceConnectionPointProvider,
            IConcurrentTraceSegmentInsertionPlanCalculator traceSegmentInsertionPlanCalculator,
            IConcurrentTraceSegmentInserter traceSegmentInserter) : base(
            repository, new TransactionInfo(TransactionDescription.RoutingPipe, TransactionMode.Default))
        {
            // The repository has already been passed to the base constructor by the time this
            // check runs, since the base call executes before this body.
            ThrowIf.Argument.IsNull(repository, nameof(repository));
            ThrowIf.Argument.IsNull(viewForTraceRoutingConfigurator, nameof(viewForTraceRoutingConfigurator));
            ThrowIf.Argument.IsNull(traceConnectionPointProvider, nameof(traceConnectionPointProvider));
            ThrowIf.Argument.IsNull(traceSegmentInsertionPlanCalculator, nameof(traceSegmentInsertionPlanCalculator));
            ThrowIf.Argument.IsNull(traceSegmentInserter, nameof(traceSegmentInserter));
            _viewForTraceRoutingConfigurator = viewForTraceRoutingConfigurator;
            _traceConnectionPointProvider = traceConnectionPointProvider;
            _traceSegmentInsertionPlanCalculator = traceSegmentInsertionPlanCalculator;
            _traceSegmentInserter = traceSegmentInserter;
        }

        /// <summary>
        /// Same sequence as the closing handler up to insertion, but instead of connecting an end
        /// it reports the connection point where the next segment can continue.
        /// </summary>
        protected override bool TryExecute(InsertNextTraceSegmentCommand command, RepositoryWriteAccess writeAccess,
            out InsertedTraceSegmentData output, out IReadOnlyList<string>? errorMessages)
        {
            ThrowIf.Argument.IsNull(command, nameof(command));
            // Stays null on success; every failure path replaces it with a one-element array.
            errorMessages = null;
            // Output stays default until every step succeeds; callers must check the return value
            // before reading it.
            output = default!;
            // Both ids must resolve together; the resolved product and view are used by every
            // later write.
            if (!writeAccess.TryResolveProductAndView(command.ProductId, command.ViewId, out var product, out var view))
            {
                errorMessages = new[] { Strings.CanNotAccessTheTraceProduct };
                return false;
            }

            // Writes go through the same write access as the insertion, so the view changes belong
            // to the same transaction.
            if (!_viewForTraceRoutingConfigurator.TryConfigureView(product, view, command.SystemAndConstruction,
                    writeAccess))
            {
                errorMessages = new[] { Strings.CanNotApplyTheTraceSystemAndConstruction };
                return false;
            }

            // Planning only reads the repository; the previous connection and the whitelist decide
            // where the segment starts and which joint element products it may use.
            if (!_traceSegmentInsertionPlanCalculator.TryPlanSegmentInsertion(
                    writeAccess.ReadAccess, command.TraceToInsertId, command.TraceAxis,
                    command.PreviousTraceConnection, command.JointElementProductsWhitelist,
                    out var traceSegmentInsertionPlan))
            {
                errorMessages = new[] { Strings.CanNotPlaceTheTraceSegment };
                return false;
            }

            // The same product and view pair is the target for the inserted segment and its joint
            // element.
            var targetProductInfo = new TargetProductInfo(product, view);
            // Unlike the closing handler, a plan without a placement is not rejected, and the
            // inserted joint element is kept because it may supply the resulting connection point.
            if (!_traceSegmentInserter.TryInsertSegment(
                    targetProductInfo, writeAccess, command.TraceToInsertId, traceSegmentInsertionPlan,
                    out var insertedJointElement, out var insertedTrace))
            {
                errorMessages = new[] { Strings.CanNotPlaceTheTraceSegment };
                return false;
            }

            // Failing to derive the outgoing connection point is reported with the same placement
            // message as a failed insertion.
            if (!TryGetResultingConnectionPoint(
                    command, traceSegmentInsertionPlan, insertedJointElement, insertedTrace, writeAccess,
                    out var resultingConnectionPoint))
            {
                errorMessages = new[] { Strings.CanNotPlaceTheTraceSegment };
                return false;
            }

            // Built only after the connection point is derived, so a successful result always
            // carries the point.
            output = new InsertedTraceSegmentData(resultingConnectionPoint);
            return true;
        }
    }
}
