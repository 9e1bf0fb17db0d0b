/*
 * Moves a documentation set view one step up or down in its set's ordering, inside a transaction
 * described as moving a documentation set view. TryExecute first reads the order of the product
 * that owns the view, then asks that order for a shifted list of view ids. It then writes each
 * view's index in that list back as its stored position. If the owning product has no
 * documentation set family, or the view is not in its order, it returns an error message. If the
 * order refuses the move, the command still succeeds but writes nothing.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    /// <summary>
    /// The container shares one handler instance within each lifetime scope tagged with
    /// IProjectLifetimeTag.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentMoveDocumentationSetViewCommandHandler : //
        ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, MoveDocumentationSetViewCommand>
    {
        /// <summary>
        /// The base receives TransactionInfo with the MovingDocumentationSetView description and
        /// TransactionMode.Default.
        /// </summary>
        public ConcurrentMoveDocumentationSetViewCommandHandler(IConcurrentRepository repository) //
            : base(repository, new TransactionInfo(TransactionDescription.MovingDocumentationSetView, TransactionMode.Default))
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        protected override bool TryExecute(MoveDocumentationSetViewCommand command, RepositoryWriteAccess writeAccess,
            out EmptyOutput output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));

            output = default;

            // Both failure cases in TryReadSetOrder map to the same message: a product that is not
            // a documentation set, and a view missing from the set's order.
            if (!TryReadSetOrder(writeAccess, command.ViewId, out DocumentationSetOrder? order))
            {
                errorMessages = new[] { Strings.OnlyDocumentationSetViewCanBeMoved };
                return false;
            }

            // When TryMove returns false, no position is written and the method still falls
            // through to success.
            if (TryMove(order, command, out ConstantList<ViewId> newSubtypeOrder))
            {
                // Every view in the new order gets its position rewritten, not only the moved one,
                // so the stored positions match the list indices; a returned list [A, C, B] stores
                // 0 on A, 1 on C and 2 on B.
                for (int position = 0; position < newSubtypeOrder.Count; position++)
                {
                    DocumentationSetViewPositions.SetPosition(writeAccess.GetProductView(newSubtypeOrder[position]), position);
                }
            }

            errorMessages = null;

            return true;
        }

        /// <summary>
        /// The product is looked up by the model id of the view's data object. It must contain
        /// predefined IDocumentationSet families before DocumentationSetOrderReader reads its
        /// order. When the view is absent, a non-null order is still returned together with false.
        /// </summary>
        private static bool TryReadSetOrder(RepositoryWriteAccess writeAccess, ViewId viewId, [MaybeNullWhen(false)] out DocumentationSetOrder order)
        {
            if (writeAccess.TryGetProduct(viewId.DataObjectId.ModelId, out IProduct? productDocumentationSet) &&
                productDocumentationSet.ContainsPredefinedFamilies<IDocumentationSet>())
            {
                order = DocumentationSetOrderReader.Read(productDocumentationSet.AsReadOnly());
                return order.Contains(viewId);
            }
            else
            {
                order = null;
                return false;
            }
        }

        /// <summary>
        /// An unknown Direction value throws ArgumentOutOfRangeException naming the command, rather
        /// than reporting a command error.
        /// </summary>
        private static bool TryMove(DocumentationSetOrder order, MoveDocumentationSetViewCommand command, out ConstantList<ViewId> newSubtypeOrder)
        {
            switch (command.Direction)
            {
                case DocumentationSetViewMoveDirection.Up:
                    return order.TryMoveUp(command.ViewId, out newSubtypeOrder);

                case DocumentationSetViewMoveDirection.Down:
                    return order.TryMoveDown(command.ViewId, out newSubtypeOrder);

                default:
                    throw new ArgumentOutOfRangeException(nameof(command), command.Direction, null);
            }
        }
    }
}
