/*
 * Handles a command to rotate a product instance around one of its connection points. Under a read
 * connection it finds the product instance, then finds the connection point whose position matches
 * the command's selected point. It copies that point's position and the Z axis of its matrix.
 * After the read connection is disposed, it hands these values to the rotation service, which
 * makes the change in its own transaction. If a lookup fails, the command returns a failed output
 * with a message from Strings, while TryHandle still returns true.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Rotating;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Rotating;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
    ConcurrentRotateAroundConnectionPointReactor : IConcurrentRepositoryCommandHandler<
    IFallibleCommandOutput<EmptyOutput>, RotateAroundConnectionPointCommand>
{
    readonly IConcurrentRotateProductInstanceService _rotateProductInstanceService;
    readonly IConcurrentRepository _repository;
    readonly IConcurrentConnectionPointInstanceFromRepositoryProvider _connectionPointInstanceFromRepositoryProvider;

    public ConcurrentRotateAroundConnectionPointReactor(
        IConcurrentRotateProductInstanceService rotateProductInstanceService,
        IConcurrentRepository repository,
        IConcurrentConnectionPointInstanceFromRepositoryProvider connectionPointInstanceFromRepositoryProvider)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointInstanceFromRepositoryProvider, nameof(connectionPointInstanceFromRepositoryProvider));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(rotateProductInstanceService, nameof(rotateProductInstanceService));
        _rotateProductInstanceService = rotateProductInstanceService;
        _repository = repository;
        _connectionPointInstanceFromRepositoryProvider = connectionPointInstanceFromRepositoryProvider;
    }

    public bool TryHandle(RotateAroundConnectionPointCommand input,
        out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));

        Position3D selectedPoint;
        Vector3 axis;
        using(var readConnection = _repository.ReadConnection(true))
        {
            // Returning true with a Fail output marks the command as handled. The failure reaches
            // the caller through the output, not through the return value.
            if (!readConnection.TryGetProductInstance(input.ProductInstance, out var productInstanceInfo))
            {
               output = FallibleCommandOutput.Fail(Strings.NoComponentInstanceSelected);
               return true;
            }
            // A connection point matches when its position equals the selected point within
            // Meter.Epsilon, so tiny coordinate differences still find it. The predicate ignores
            // its second argument.
            if (!_connectionPointInstanceFromRepositoryProvider.TryGetConnectionPointOfProductInstanceByPredicate(
                    readConnection, productInstanceInfo,
                    (connectionPointParameters, _) => input.SelectedPoint.Equals(connectionPointParameters.Position, Meter.Epsilon),
                    out var connectionPointInstance))
            {
               output = FallibleCommandOutput.Fail(Strings.NoConnectionPointSelected);
               return true;
            }
            // Position and axis are copied into locals so they outlive the read connection. The
            // rotation below runs only after that connection is disposed.
            selectedPoint = connectionPointInstance.Position;
            // The rotation axis is the connection point's local Z axis, read from its matrix.
            axis = connectionPointInstance.Matrix.ZAxis;
        }


        _rotateProductInstanceService.Rotate(input.ProductInstance,
            selectedPoint,
            input.Angle,
            axis);

        // Rotate returns nothing, so success is reported whenever it returns without throwing.
        output = FallibleCommandOutput.Success();
        return true;
    }
}
