/*
 * Shared flow for commands that add a view to a documentation set product. TryExecute refuses
 * products that have no documentation-set family. It then lets a derived class veto the addition
 * through CanAddTo, based on the set's current content. Finally it asks the derived class to
 * create the view and registers that view at the next free position of the set.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

internal abstract class ConcurrentAddDocumentationSetViewCommandHandlerBase<TCommand> : ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, TCommand>
    where TCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    protected ConcurrentAddDocumentationSetViewCommandHandlerBase(IConcurrentRepository repository, TransactionDescription transactionDescription)
        : base(repository, new(transactionDescription, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    protected sealed override bool TryExecute(IProduct product, TCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(command);

        // The command produces no data, so output stays the default on both success and failure.
        output = default;

        if(!(product.ContainsPredefinedFamilies<IDocumentationSet>()))
        {
            errorMessages = new[] { Resources.Strings.DocumentCanBeAddedOnlyToDocumentationSet };
            return false;
        }

        var rProduct = product.AsReadOnly();
        if(!(CanAddTo(DocumentationSetContentReader.Read(rProduct), out var errorMessage)))
        {
            errorMessages = new[] { errorMessage };
            return false;
        }

        // The position is read from the read-only product before CreateView runs.
        var position = DocumentationSetViewPositions.GetNextPosition(rProduct);
        DocumentationSetViewPositions.AddPosition(CreateView(product, command), position);
        errorMessages = null;
        return true;
    }

    /// <summary>
    /// Accepts every set by default; an override returns false with a message to refuse the
    /// addition, and TryExecute passes that message on as the only error.
    /// </summary>
    protected virtual bool CanAddTo(DocumentationSetContent content, [NotNullWhen(false)] out string? errorMessage)
    {
        errorMessage = null;
        return true;
    }

    protected abstract IProductView CreateView(IProduct documentationSet, TCommand command);
}
