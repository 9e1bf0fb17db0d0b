/*
 * Inserts a connection point into a product and then writes the command's geometry onto the new
 * instance. The three overrides serve ConcurrentInsertProductInstanceCommandHandlerBase.
 * TryGetInsertedProduct finds or imports the product that carries the connection point.
 * FormatInsertionError wraps an error description in the connection-point insertion message.
 * OnInstanceInserted copies the transformation, profile, width and height from the command. The
 * base receives the repository, the inserter and the AddingConnectionPoint transaction
 * description, and one instance exists per project lifetime scope.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.Editor.Basic.Reactors.InsertProductInstance;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.ProgramRepository;
using Prisarix.Common;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint
{
    /// <summary>
    /// Represents a concurrent add connection point command handler.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddConnectionPointCommandHandler :
        ConcurrentInsertProductInstanceCommandHandlerBase<AddConnectionPointCommand>
    {
        /// <summary>
        /// Finds the command's connection-point product in the program repositories or imports it;
        /// only TryGetInsertedProduct reads it.
        /// </summary>
        private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;

        /// <summary>
        /// Initializes a new instance of the ConcurrentAddConnectionPointCommandHandler class.
        /// </summary>
        /// <param name="concurrentRepository">The concurrent repository.</param>
        /// <param name="productInstanceInserter">The product instance inserter.</param>
        /// <param name="programRepositoriesImportHelper">The program repositories import helper.</param>
        public ConcurrentAddConnectionPointCommandHandler(
            IConcurrentRepository concurrentRepository,
            IProductInstanceInserter productInstanceInserter,
            IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
            : base(concurrentRepository, productInstanceInserter, TransactionDescription.AddingConnectionPoint)
        {
            // These checks run after the base constructor has already been given the same
            // repository and inserter; only the helper is stored by this class.
            Guard.ThrowIf.Argument.IsNull(productInstanceInserter);
            Guard.ThrowIf.Argument.IsNull(programRepositoriesImportHelper);
            Guard.ThrowIf.Argument.IsNull(concurrentRepository);
            _programRepositoriesImportHelper = programRepositoriesImportHelper;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="command"/> is null.</exception>
        protected override bool TryGetInsertedProduct(
            RepositoryWriteAccess writeAccess,
            AddConnectionPointCommand command,
            [MaybeNullWhen(false)] out IProduct product,
            [MaybeNullWhen(true)] out string errorMessage)
        {
            Guard.ThrowIf.Argument.IsNull(command);

            // The helper gets command.ProductWithConnectionPoint and the cloning access taken from
            // the current write access, and fills product when it finds or imports that product.
            if (!_programRepositoriesImportHelper.TryGetOrImportProgramProduct(
                 command.ProductWithConnectionPoint,
                 writeAccess.GetCloningRepositoryAccess(),
                 out product))
            {
                // On failure product is reset to default, so callers see null as
                // MaybeNullWhen(false) declares. The fixed CannotAccessConnectionPoint message is
                // returned instead of any detail from the helper.
                product = default;
                errorMessage = Strings.CannotAccessConnectionPoint;
                return false;
            }

            // On success the message is null, matching MaybeNullWhen(true), and product keeps the
            // value the helper produced.
            errorMessage = default;
            return true;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="errorDescription"/> is null.</exception>
        protected override string FormatInsertionError(string errorDescription)
        {
            Guard.ThrowIf.Argument.IsNull(errorDescription);
            // The description is embedded in the connection-point insertion message, which is why
            // a null description is rejected first rather than formatted.
            return Strings.CannotInsertConnectionPoint(errorDescription);
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="productInstance"/> is null
        /// - or - <paramref name="command"/> is null.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="productInstance"/> does not have a space graphic model facade.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="productInstance"/> does not have a space connection point facade.</exception>
        protected override void OnInstanceInserted(AddConnectionPointCommand command,
            IProduct destinationProduct,
            IProductInstance productInstance,
            IProductView productView)
        {
            Guard.ThrowIf.Argument.IsNull(productInstance);
            Guard.ThrowIf.Argument.IsNull(command);

            // The transformation goes on the space graphic model family. If the instance lacks
            // that family, GetPredefinedFamilyOrThrow throws InvalidOperationException and the
            // connection point properties below are not written.
            productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(t => t.Transformation, command.Transformation);

            // Profile, width and height are copied straight from the command through one chained
            // editable facade, with no range checks on the dimensions here.
            productInstance.GetPredefinedFamilyOrThrow<ISpaceConnectionPoint>().EditableFacade()
                .SetProperty(c => c.Profile, command.ProfileType)
                .SetProperty(c => c.Width, command.Width)
                .SetProperty(c => c.Height, command.Height);
        }
    }
}
