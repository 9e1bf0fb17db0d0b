/*
 * Shared flow for commands that change one vertex of a view clip reference's outline. TryExecute
 * looks up the reference by id and maps the command's point through the inverse of the reference's
 * transformation. It then asks the derived handler's TryEditContour for a new outline and stores
 * that outline as the reference's base contour. Derived handlers pass in their transaction
 * description, which the constructor pairs with the default transaction mode.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Reactors.Resources;

namespace Eldeza.Editor.Basic.Reactors.ViewReferences;

internal abstract class ConcurrentViewClipReferencePointCommandHandlerBase<TCommand>
    : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, TCommand>
    where TCommand : IViewClipReferencePointCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    /// <summary>
    /// Receives the current outline and a point already in the reference's frame. On success it
    /// returns the new outline and a null message; on failure it returns a message that becomes the
    /// command's only error.
    /// </summary>
    protected abstract bool TryEditContour(ConstantList<Position3D> contour, Position3D position,
                                           out ConstantList<Position3D> editedContour,
                                           [MaybeNullWhen(true)] out string errorMessage);

    protected ConcurrentViewClipReferencePointCommandHandlerBase(IConcurrentRepository repository,
                                                                 TransactionDescription transactionDescription)
        : base(repository, new TransactionInfo(transactionDescription, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
    }

    /// <summary>
    /// Reads the clip reference's outline, lets the derived handler edit it with the command's
    /// point (brought from the drawing into the reference's own frame, where the outline is kept)
    /// and writes the edited outline back.
    /// </summary>
    protected override bool TryExecute(TCommand command, RepositoryWriteAccess writeAccess,
                                       [MaybeNullWhen(false)] out EmptyOutput output,
                                       [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        Guard.ThrowIf.Argument.IsNull(writeAccess, nameof(writeAccess));

        output = default;

        // A missing id and a family that is not a view clip reference both produce the same
        // cannot-access error.
        if (!writeAccess.TryGetPredefinedFamily(command.ViewClipReferenceId, out var family)
            || !typeof(IViewClipReference).IsAssignableFrom(family.PredefinedFamilyDescription.IfaceType))
        {
            errorMessages = new[] { Strings.CannotAccessFamily };
            return false;
        }

        var clipReference = family.AsPredefined<IViewClipReference>();
        var facade = clipReference.Facade();
        // For example, if the transformation only shifts by (10, 0, 0), a drawing point at (12, 3,
        // 0) becomes (2, 3, 0) in the reference's frame.
        var position = facade.Transformation.Inverse().Transform(command.Position);

        if (!TryEditContour(facade.BaseContour.ToConstantList(), position, out var editedContour, out var errorMessage))
        {
            errorMessages = new[] { errorMessage };
            return false;
        }

        // The outline is written back only after the edit succeeds; a failed edit returns before
        // any property is set.
        clipReference.EditableFacade().SetProperty(reference => reference.BaseContour, editedContour.AsReadOnly());

        errorMessages = null;
        return true;
    }
}
