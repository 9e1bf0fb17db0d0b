/*
 * Fallible batch request carrying TransformedObjects entries from the associativity model for
 * moved space-placed objects. It differs from MoveSpaceObjectCommand, which holds an id and matrix
 * pair per object, but both use the same display name.
 */
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.RepositoryCommands.Base;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Moving
{
    /// <summary>
    /// Команда транслирующая изменения по перемещению размещённых в пространстве объектов
    /// </summary>
    public sealed class AssociativeMoveSpaceObjectCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        public AssociativeMoveSpaceObjectCommand(ConstantList<TransformedObjects> transformedObjects)
        {
            // A default-initialized list struct is rejected, so a constructed command always holds
            // an initialized batch.
            Guard.ThrowIf.Argument.IsStructNotInitialized(transformedObjects.IsValid);
            this.TransformedObjects = transformedObjects;
        }

        public ConstantList<TransformedObjects> TransformedObjects { get; }

        public string Name => Strings.MoveObjectsCommand;
    }
}
