/*
 * Applies a grip-move command inside one repository transaction by walking each grip event in the
 * command. Events that hold any server-side grip pass those grips, with the event offset, to the
 * grip point adapter. All other events turn the offset into a translation and hand it to the
 * space-object grips mover for the event's object and each dependent the dependency provider
 * returns. The handler keeps no state beyond its four injected services, and the transaction's
 * result becomes the method's return value.
 */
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
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;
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

        /// <summary>
        /// Every dependency is required; a null one throws before any field is assigned.
        /// </summary>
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
                    foreach (var gripEvent in input.GripEvents)
                    {
                        // A server-side grip is moved by its grip group's provider; the other
                        // grips move their object by the grip's offset.
                        if (gripEvent.Grips.Any(g => g.Mode == GripMode.ServerSideGrip))
                        {
                            // The grip's id is wrapped as a family id, and its index selects which
                            // point of that family moves by the offset.
                            foreach (var grip in gripEvent.Grips.Where(g => g.Mode == GripMode.ServerSideGrip))
                                _gripPointAdapter.TryMoveGripPoint(writeAccess, new FamilyId(grip.Id), grip.Index, gripEvent.Offset);
                            // Skipping the rest of the loop body means an event with a server-side
                            // grip never reaches the mover, even for grips in it with another
                            // mode.
                            continue;
                        }

                        // Identity axes with the origin at the offset give a translation-only
                        // matrix; for example, an offset of (5, 0, 0) shifts every moved point 5
                        // units along X with no rotation.
                        var transform = new TransformationMatrix(Position3D.Zero + gripEvent.Offset, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
                        // The event's single id goes in as a one-item list; each object the
                        // provider returns, in its order, gets the same transform plus its own
                        // additional parameters.
                        foreach (var moved in _dependencyProvider.GetOrderedMovedObjectsWithDependencies(ConstantList.Create(gripEvent.Id), writeAccess.ReadAccess))
                            _spaceObjectGripsMover.GripMoved(writeAccess, moved.Id, gripEvent.ViewId, gripEvent.Grips, transform, moved.AdditionalParameters);
                    }
                },
                TransactionDescription.ObjectGripping);
        }
    }
}
