/*
 * Fallible batch request holding one MoveSpaceObjectEventArgs per moved object, each pairing an
 * object id with a transformation matrix. It has no output and shares its display name with the
 * associative move command.
 */
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.RepositoryCommands.Base;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Moving
{
    /// <summary>
    /// Команда транслирующая изменения по перемещению размещённых в пространстве объектов
    /// </summary>
    public sealed class MoveSpaceObjectCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        public ConstantList<MoveSpaceObjectEventArgs> MoveArgs { get; }

        public MoveSpaceObjectCommand(ConstantList<MoveSpaceObjectEventArgs> moveArgs)
        {
            // Throws when the list's IsValid flag is false; the entries themselves were already
            // validated by their own constructor.
            Guard.ThrowIf.Argument.IsStructNotInitialized(moveArgs.IsValid);
            this.MoveArgs = moveArgs;
        }

        public string Name => Strings.MoveObjectsCommand;
    }
}
