/*
 * Owns the parts of an interactive trace-routing jig for one project document. These are a jig
 * from the environment's factory, a database provider over the document's database, a line trace
 * axis representation, and the mediator created for that representation. Disposal releases the
 * jig.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Prisarix.CadInterop.Jiging;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    internal sealed partial class TraceRoutingJig : Disposable
    {
        private const JigCursorType CursorType = JigCursorType.Traverse;

        private const UserInputControls InputControls = UserInputControls.EmptyInputIsOk;

        private readonly PredefinedDatabaseProvider _databaseProvider;
        private readonly Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> _jig;
        private readonly ProjectDocumentCommandParameters _parameters;
        private readonly LineTraceAxisJigRepresentation _representation;
        private readonly ITemporaryViewRepresentationMediator<LineTraceAxisJigRepresentation> _mediator;

        public TraceRoutingJig(
            CadEnvironment environment,
            ProjectDocumentCommandParameters parameters,
            IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory
        )
        {
            // All three arguments are checked before any is used; an uninitialized environment
            // struct is rejected because its JigFactory is read below.
            Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
            Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            _jig = environment.JigFactory.Create<JigSpaceViewEntity>();
            _databaseProvider = new PredefinedDatabaseProvider(parameters.Document.Database);
            _parameters = parameters;
            // The mediator is created for this representation instance, which the class also keeps
            // in _representation.
            _representation = new LineTraceAxisJigRepresentation(_parameters.DwgViewDataEntry);
            _mediator = viewRepresentationMediatorFactory.Create(_representation);
        }

        /// <summary>
        /// Only the jig is disposed here; this method releases none of the other fields.
        /// </summary>
        protected override void FreeManagedResources() => _jig.Dispose();
    }
}
