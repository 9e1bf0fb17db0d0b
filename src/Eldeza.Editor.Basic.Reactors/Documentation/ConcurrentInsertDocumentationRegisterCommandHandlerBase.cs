using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Shared handler that places a register of type TRegister on a drawing sheet view and links it to
/// the documentation set that owns that view.
/// </summary>
internal abstract class ConcurrentInsertDocumentationRegisterCommandHandlerBase<TRegister, TCommand>
    : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, TCommand>
    where TRegister : class, IDocumentationRegister, IMultipleFamilyFacade
    where TCommand : InsertDocumentationRegisterCommand
{
    protected ConcurrentInsertDocumentationRegisterCommandHandlerBase(IConcurrentRepository repository)
        : base(repository, ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.InsertDocumentationRegisterTransaction)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
    }

    protected sealed override bool TryExecute(
        TCommand command,
        RepositoryWriteAccess writeAccess,
        out EmptyOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        output = default;
        errorMessages = null;

        // Checks run in order: view access, placement rules, then the owning product, and the
        // first failure returns its own message.
        if (!writeAccess.TryGetProductView(command.TargetViewId, out var targetView))
        {
            errorMessages = [Resources.Strings.CannotAccessProductView];
            return false;
        }

        if (PlaceOnSheetValidator.TryGetTargetError(targetView.AsReadOnly(), out var placementError))
        {
            errorMessages = [placementError];
            return false;
        }

        // The view's model id names the owning documentation set, which must be available.
        if (!writeAccess.TryGetProduct(command.TargetViewId.ModelId,
            out var documentationSet, ObjectAccessStrategy.Available))
        {
            errorMessages = [RepositoryCommands.Base.Resources.Strings.CannotAccessProduct];
            return false;
        }

        // New products (and their families' instances) are assigned negative ids,
        // so the standard means of product identification (by id) won't work for them.

        // To overcome this, standard facades are used to work with product properties.
        // They have good support for new products and new instances
        // because NullPresence (which is used with new instances when appropriate)
        // is associated with Product/ProductInstance: Association.

        // So need to associate a register product with documentation set
        // with the help of simple facade wrapper

        targetView.AddPredefinedFamily<TRegister>()
            .EditableFacade()
            .SetProperty(r => r.Transformation, command.Transformation)
            .SetProperty(r => r.DocumentationSetId, documentationSet.Id.RepositoryObjectId);

        return true;
    }
}
