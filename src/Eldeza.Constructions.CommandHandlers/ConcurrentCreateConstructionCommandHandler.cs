/*
 * Creates a construction product and a 3D view for it in one write transaction, and returns the
 * product's model id. The constructor checks both dependencies and keeps the view creator.
 * TryExecute builds the product through the factory from the command's kind, name and number, then
 * passes that product to the view creator, so the view step depends on the product already
 * existing. TryExecute has no path that returns false: it either ends with success and no
 * messages, or it stops with an exception from a call it makes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// Creates a new construction product together with a 3D view and returns the new product's model
/// id.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateConstructionCommandHandler :
    ConcurrentRollbackOnFailureCommandHandler<ModelId, CreateConstructionCommand>
{
    /// <summary>
    /// Assigned once in the constructor and used by each TryExecute call to add the view.
    /// </summary>
    private readonly IConcurrentDwgViewCreator _viewCreator;

    public ConcurrentCreateConstructionCommandHandler(IConcurrentRepository concurrentRepository,
        IConcurrentDwgViewCreator viewCreator) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.CreateConstruction, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
        Guard.ThrowIf.Argument.IsNull(viewCreator, nameof(viewCreator));
        _viewCreator = viewCreator;
    }

    protected override bool TryExecute(CreateConstructionCommand command, RepositoryWriteAccess writeAccess,
        out ModelId output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        IProduct product = ConstructionProductFactory.Create(writeAccess, command.Kind, command.ConstructionName,
            command.ConstructionNumber);
        // The view is created inside the same transaction, so a failure rolls back both the
        // product and its view.
        _viewCreator.CreateView(product, new ProductDwgViewCreationData(Strings.View3D, false));
        output = product.ProductId;
        errorMessages = null;
        return true;
    }
}
