using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.ViewReferences;

/// <summary>
/// Shared base for commands that add or remove one clip outline point. It derives from the
/// rollback-on-failure handler, so a false TryEditContour should leave the reference unchanged.
/// </summary>
internal abstract class ConcurrentViewClipReferencePointCommandHandlerBase<TCommand>
    : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, TCommand>
    where TCommand : IViewClipReferencePointCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    /// <summary>
    /// Contract: return true with the edited contour and a null message, or false with a message
    /// and default contour.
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
}
