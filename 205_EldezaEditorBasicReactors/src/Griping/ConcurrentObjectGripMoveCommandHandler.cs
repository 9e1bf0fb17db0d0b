using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Graph.Adjusting;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Moving;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;
using System.Linq;

namespace Eldeza.Editor.Basic.Reactors.Griping
{
    /// <summary>
    /// One instance per project scope; moves a grip and propagates the move to dependent objects in
    /// one transaction.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentObjectGripMoveCommandHandler :
        IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, GripObjectMoveCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentSpaceObjectGripsMover _spaceObjectGripsMover;
        private readonly IConcurrentGripPointAdapter _gripPointAdapter;
        private readonly IMovedObjectDependencyProvider _dependencyProvider;

        public ConcurrentObjectGripMoveCommandHandler(
            IConcurrentRepository repository,
            IConcurrentGripPointAdapter gripPointAdapter,
            IConcurrentSpaceObjectGripsMover spaceObjectGripsMover,
            IMovedObjectDependencyProvider dependencyProvider)
        {
            Guard.ThrowIf.Argument.IsNull(dependencyProvider, nameof(dependencyProvider));
            Guard.ThrowIf.Argument.IsNull(gripPointAdapter, nameof(gripPointAdapter));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(spaceObjectGripsMover, nameof(spaceObjectGripsMover));

            _repository = repository;
            _gripPointAdapter = gripPointAdapter;
            _spaceObjectGripsMover = spaceObjectGripsMover;
            _dependencyProvider = dependencyProvider;
        }

        public bool TryHandle(GripObjectMoveCommand input, out IFallibleCommandOutput<EmptyOutput> output)
        {
            Guard.ThrowIf.Argument.IsNull(input, nameof(input));

            // Set before the transaction runs, so output reports success even when the transaction
            // returns false.
            output = FallibleCommandOutput.Success();

            return _repository.TryExecuteTransaction(
                writeAccess =>
                {
                    // The moved grip is resolved inside the transaction so it reflects the same
                    // state that is then changed.
                    var movedGripEventArgs = _gripPointAdapter
                        .GetMovedGrip(writeAccess, input.Grip, input.Transformation);

                    // The grip's own object moves first; propagation below starts from these event
                    // args.
                    _spaceObjectGripsMover.ProcessGripMoved(writeAccess, movedGripEventArgs);

                    DoProcessGripMove(writeAccess, new GripMoveResult(input.Transformation, movedGripEventArgs, input.AdditionalParameters));
                },
                TransactionDescription.MoveGrip);
        }

        /// <summary>
        /// Propagates the move recursively to dependent objects; the additional parameters choose
        /// the propagation handler.
        /// </summary>
        private void DoProcessGripMove(RepositoryWriteAccess writeAccess, GripMoveResult gripMoveResult)
        {
            var propagatingHandler = _dependencyProvider.BuildMovePropagatingHandler(gripMoveResult.AdditionalParameters);

            var changedInstanceIds = propagatingHandler.ProcessObjectsMoveRecursively(writeAccess,
                    [
                        gripMoveResult.EventArgs,
                    ]
                );

            // A set, so an object changed through several paths is counted once.
            var changedIds = changedInstanceIds
                .Select(e => e.Id)
                .ToHashSet();

            var movedEntities = gripMoveResult.EventArgs.Select(e => e.Id).ToArray();

            // Objects changed only by propagation, not moved directly by the grip.
            var notMovedEntities = changedIds
                .Except(movedEntities)
                .ToArray();
        }
    }
}
