/*
 * Handles an add-grip-point command by adding a space-grip predefined family to the target product
 * and setting its grip size and transformation from the command. It derives from the
 * rollback-on-failure product command handler base and passes transaction info with the
 * object-gripping description and default mode. One instance is kept per project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using System;
using System.Collections.Generic;

namespace Eldeza.Editor.Basic.Reactors.Griping
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddGripPointCommandHandler
        : ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, AddGripPointCommand>
    {
        public ConcurrentAddGripPointCommandHandler(IConcurrentRepository concurrentRepository)
            : base(concurrentRepository, new TransactionInfo(
                TransactionDescription.ObjectGripping, TransactionMode.Default))
        {
            Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
        }

        /// <summary>
        /// Always reports success once the guards pass, and does not use writeAccess.
        /// </summary>
        protected override bool TryExecute(
            IProduct product,
            AddGripPointCommand command,
            RepositoryWriteAccess writeAccess,
            out EmptyOutput output,
            out IReadOnlyList<string> errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // A new family is added on every call, so handling the same command twice adds two
            // grips. Both properties are set through the editable facade in one chain.
            product.AddPredefinedFamily<Eldeza.ModelsRepository.BasicData.ISpaceGrip>()
                .EditableFacade()
                .SetProperty(g => g.GripSize, command.GripSize)
                .SetProperty(g => g.Transformation, command.Transformation);

            // EmptyOutput carries no data, so default is enough. Success comes with an empty,
            // non-null error list.
            output = default;
            errorMessages = Array.Empty<string>();
            return true;
        }
    }
}
