using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Room.Reactors;

/// <summary>
/// Shared base of the commands that edit one room's outline: the room instance and its room family are found, the
/// outline edited and written back; a missing room or a refused edit rolls the transaction back with its error.
/// </summary>
internal abstract class ConcurrentRoomOutlineCommandHandlerBase<TCommand>
    : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, TCommand>
    where TCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    protected ConcurrentRoomOutlineCommandHandlerBase(IConcurrentRepository repository, TransactionDescription transactionDescription)
        : base(repository, new TransactionInfo(transactionDescription, TransactionMode.Default))
    {
    }

    /// <summary>
    /// The room the command edits.
    /// </summary>
    protected abstract ProductInstanceId GetRoomId(TCommand command);

    /// <summary>
    /// Returns true with the edited outline and a null message, or false with a message.
    /// </summary>
    protected abstract bool TryEditOutline(TCommand command, ReadOnlyList<Position3D> outline,
        out ConstantList<Position3D> editedOutline, [MaybeNullWhen(true)] out string errorMessage);

    protected override bool TryExecute(TCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(writeAccess);

        output = default;
        if (!writeAccess.TryGetProductInstance(GetRoomId(command), out var instance) ||
            !instance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<IRoom> room))
        {
            errorMessages = new[] { Strings.CannotAccessProductInstance };
            return false;
        }

        if (!TryEditOutline(command, new ReadOnlyList<Position3D>(room.Facade().ReferencePoints), out var editedOutline, out var errorMessage))
        {
            errorMessages = new[] { errorMessage };
            return false;
        }

        room.EditableFacade().SetProperty(r => r.ReferencePoints, editedOutline.AsReadOnly());
        errorMessages = null;
        return true;
    }
}
