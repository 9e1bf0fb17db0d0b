/*
 * Immutable request to remove the 3D point at a given position from the view clip reference
 * identified by a FamilyId.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.ViewReferences
{
    public sealed class RemovePointFromViewClipReferenceCommand : IFallibleRepositoryCommand<EmptyOutput>, IViewClipReferencePointCommand
    {
        /// <summary>
        /// Takes no guards and mirrors the add-point command, sharing
        /// IViewClipReferencePointCommand with it.
        /// </summary>
        public RemovePointFromViewClipReferenceCommand(FamilyId viewClipReferenceId, Position3D position)
        {
            ViewClipReferenceId = viewClipReferenceId;
            Position = position;
        }

        public string Name => Strings.RemovePointFromViewClipReferenceCommand;

        public FamilyId ViewClipReferenceId
        {
            get;
        }

        public Position3D Position
        {
            get;
        }
    }
}
