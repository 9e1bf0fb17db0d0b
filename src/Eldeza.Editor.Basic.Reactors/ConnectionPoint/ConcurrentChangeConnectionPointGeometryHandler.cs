/*
 * Changes the geometry of an existing connection point instance inside a ChangingConnectionPoint
 * transaction in default mode, run through ConcurrentRollbackOnFailureProductCommandHandler.
 * TryExecute resolves the instance by the command id, then its product, and checks that this
 * product has the connection point family. Only after those checks does it write the
 * transformation, height, width and profile from the command. Each failed step returns false with
 * a one-message error list.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint
{
    /// <summary>
    /// Represents a concurrent change connection points geometry handler.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentChangeConnectionPointGeometryHandler :
        ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, ChangeConnectionPointGeometryCommand>
    {
        /// <summary>
        /// Initializes a new instance of the ConcurrentChangeConnectionPointGeometryHandler class.
        /// </summary>
        /// <param name="concurrentRepository">The concurrent repository.</param>
        public ConcurrentChangeConnectionPointGeometryHandler(IConcurrentRepository concurrentRepository)
            : base(concurrentRepository, new TransactionInfo(TransactionDescription.ChangingConnectionPoint, TransactionMode.Default))
        {
            Guard.ThrowIf.Argument.IsNull(concurrentRepository);
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="command"/> is null.</exception>
        protected override bool TryExecute(IProduct product,
            ChangeConnectionPointGeometryCommand command,
            RepositoryWriteAccess writeAccess,
            out EmptyOutput output,
            out IReadOnlyList<string> errorList)
        {
            Guard.ThrowIf.Argument.IsNull(command);
            // Output is assigned before any check because every return path must set it;
            // EmptyOutput carries no data.
            output = new EmptyOutput();

            if (!writeAccess.TryGetProductInstance(command.Id, out var productInstance))
            {
                errorList = new[] { Strings.CannotAccessProductInstance };
                return false;
            }

            // The product is looked up by the id on the instance's product reference, so the
            // family check below tests the repository's product rather than the instance itself.
            if (!writeAccess.TryGetProduct(productInstance.Product.ProductId, out var childProduct))
            {
                // This message comes from the RepositoryCommands.Base resources, unlike the other
                // two errors in this method.
                errorList = new[] { RepositoryCommands.Base.Resources.Strings.CannotAccessProduct };
                return false;
            }

            // Only the connection point family is checked in advance. A missing space graphic
            // model family is left to GetPredefinedFamilyOrThrow below, which throws.
            if (!childProduct.ContainsPredefinedFamilies<ISpaceConnectionPoint>())
            {
                errorList = new[] { Strings.CannotAccessFamily };
                return false;
            }

            productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>()
                .EditableFacade().SetProperty(t => t.Transformation, command.Transformation);

            productInstance.GetPredefinedFamilyOrThrow<ISpaceConnectionPoint>().EditableFacade()
                .SetProperty(c => c.Height, command.Height)
                .SetProperty(c => c.Width, command.Width)
                .SetProperty(c => c.Profile, command.ProfileType);

            // An empty list, not null, accompanies a true result.
            errorList = Array.Empty<string>();
            return true;
        }
    }
}
