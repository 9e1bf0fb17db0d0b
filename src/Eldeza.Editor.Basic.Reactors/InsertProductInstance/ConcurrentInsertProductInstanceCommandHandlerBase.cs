/*
 * Shared base for commands that place an instance of one product into another product within a
 * given view. TryExecute runs under a default-mode transaction whose description comes from the
 * subclass. It resolves the view, asks the subclass for the product to insert, and passes both to
 * the instance inserter. It then lets the subclass react and returns the new instance id. Each
 * failing step returns false with a single error message, and later steps are skipped.
 */
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.InsertProductInstance
{
    public abstract class ConcurrentInsertProductInstanceCommandHandlerBase<TCommand> 
        : ConcurrentRollbackOnFailureProductCommandHandler<ProductInstanceId, TCommand>
        where TCommand : ProductCommand, IPlaceInView, IRepositoryCommand<IFallibleCommandOutput<ProductInstanceId>>
    {
        /// <summary>
        /// Performs the actual insertion, and TryExecute delegates that step to it.
        /// </summary>
        private readonly IProductInstanceInserter _productInstanceInserter;

        protected ConcurrentInsertProductInstanceCommandHandlerBase(
            IConcurrentRepository repository,
            IProductInstanceInserter productInstanceInserter,
            TransactionDescription transactionDescription)
            : base(repository, new TransactionInfo(transactionDescription, TransactionMode.Default))
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceInserter, nameof(productInstanceInserter));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            _productInstanceInserter = productInstanceInserter;
        }

        /// <summary>
        /// Subclass contract: return true with a product, or false with a message, which the caller
        /// receives unchanged.
        /// </summary>
        protected abstract bool TryGetInsertedProduct(
            RepositoryWriteAccess writeAccess,
            TCommand command,
            [MaybeNullWhen(false)] out IProduct product,
            [MaybeNullWhen(true)] out string errorMessage);

        /// <summary>
        /// Used only when the inserter fails, to turn its raw error into the message returned to
        /// the caller.
        /// </summary>
        protected abstract string FormatInsertionError(string errorDescription);

        /// <summary>
        /// Called only after a successful insertion and before the id is returned. It receives the
        /// destination product, not the inserted one.
        /// </summary>
        protected abstract void OnInstanceInserted(TCommand command, IProduct destinationProduct, IProductInstance productInstance, IProductView productView);

        protected override bool TryExecute(
            IProduct product,
            TCommand command,
            RepositoryWriteAccess writeAccess,
            out ProductInstanceId output,
            [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));

            // Set first, so every failure path returns the default id.
            output = default;

            // The view is checked before the subclass is asked for a product, so a missing view
            // fails without calling TryGetInsertedProduct.
            if (!writeAccess.TryGetProductView(command.ViewId, out var view))
            {
                errorMessages = new[] { Resources.Strings.CannotAccessProductView };
                return false;
            }

            if (!TryGetInsertedProduct(writeAccess, command, out var instanceProduct, out string errorMessage))
            {
                errorMessages = new[] { errorMessage };
                return false;
            }

            // The product taken from the command is the destination, and the subclass's product
            // becomes the instance.
            if (!_productInstanceInserter.TryAddProductInstance(
                    product,
                    instanceProduct,
                    view,
                    out var instance,
                    out string error))
            {
                // When the inserter fails, its error goes through FormatInsertionError, and the
                // result becomes the one-element error list.
                errorMessages = new[] { FormatInsertionError(error) };
                return false;
            }

            // Runs before the output is set, so an exception here leaves the method without
            // returning an id.
            OnInstanceInserted(command, product, instance, view);

            output = instance.Id;
            // On success the error list is null, as the MaybeNullWhen(true) attribute permits,
            // rather than empty.
            errorMessages = null;

            return true;
        }

        /// <summary>
        /// The default returns InsertionDetails.Empty, and subclasses may override it to supply
        /// details for a command.
        /// </summary>
        protected virtual InsertionDetails GetInsertionDetails(TCommand command)
        {
            return InsertionDetails.Empty;
        }
    }
}
