/*
 * Reads the position of a construction without writing. It opens a read connection, finds the host
 * product by the model id of the construction's top object, locates the construction in that
 * product's tree and returns the translation of its absolute transformation matrix.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetConstructionPositionCommandHandler :
    IConcurrentRepositoryCommandHandler<Position3D, GetConstructionPositionCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentGetConstructionPositionCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        _repository = repository;
    }

    public bool TryHandle(GetConstructionPositionCommand input, out Position3D output)
    {
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));
        // Callers get Position3D.Zero whenever the method returns false.
        output = Position3D.Zero;
        var constructionId = input.ConstructionId;
        using IRepositoryReadConnection connection = _repository.ReadConnection(true);

        // Because || short-circuits, the tree search runs only when the host product was found.
        if (!connection.TryGetProduct(constructionId.TopObjectId.ModelId, out IReadOnlyProduct? hostProduct) ||
            !ConstructionNavigation.TryGetConstructionInTree(hostProduct, constructionId, out _,
                out TransformationMatrix absoluteMatrix))
        {
            return false;
        }

        // Only the translation part of the absolute matrix is returned; rotation and scale are not
        // part of the output.
        output = absoluteMatrix.Translation;
        return true;
    }
}
