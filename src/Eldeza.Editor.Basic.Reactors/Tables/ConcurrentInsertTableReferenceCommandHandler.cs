/*
 * Adds a table reference graphic to a target view as a write command, run under a transaction
 * labelled for adding a table reference. TryExecute checks, in order, that the target view is
 * reachable, that the source view passes TableReferenceSourceValidator, and that the source may be
 * placed on the target sheet. Only after all three checks pass does it create the reference and
 * set its source id and transformation. Every failure returns before that write, so a rejected
 * command adds nothing to the view.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.Editor.Basic.Reactors.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Tables
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentInsertTableReferenceCommandHandler :
        ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, InsertTableReferenceCommand>
    {
        public ConcurrentInsertTableReferenceCommandHandler(IConcurrentRepository repository)
            : base(repository, new TransactionInfo(TransactionDescription.AddingTableReference, TransactionMode.Default))
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        /// <inheritdoc />
        protected override bool TryExecute(
            InsertTableReferenceCommand command,
            RepositoryWriteAccess writeAccess,
            out EmptyOutput output,
            [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            // EmptyOutput carries no data, but the out parameter must still be assigned on every
            // path.
            output = default;
            errorMessages = null;
            if (!writeAccess.TryGetProductView(command.TargetViewId, out var targetView))
            {
                errorMessages = new[] { Strings.CannotAccessProductView };
                return false;
            }

            // Both validators read through writeAccess.ReadAccess and share the single error
            // variable. Each message is wrapped in a one-element array, and the first failing
            // check decides the message.
            if (TableReferenceSourceValidator.TryGetError(writeAccess.ReadAccess, command.SourceViewId, out var error))
            {
                errorMessages = new[] { error };
                return false;
            }

            // The target is passed read-only because this check only inspects it. The write to the
            // target happens below, after the check passes.
            if (PlaceOnSheetValidator.TryGetError(writeAccess.ReadAccess, targetView.AsReadOnly(), command.SourceViewId, out error))
            {
                errorMessages = new[] { error };
                return false;
            }

            // Adds a new ITableReference family to the target view and fills it through its
            // editable facade. SourceViewId is the same id that both validators above checked.
            targetView.AddPredefinedFamily<ITableReference>().EditableFacade()
                .SetProperty(graphic => graphic.SourceViewId, command.SourceViewId)
                .SetProperty(graphic => graphic.Transformation, command.Transformation);
            return true;
        }
    }
}
