/*
 * Immutable request to add one 3D point to the view clip reference identified by a FamilyId, with
 * a fallible empty result.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.ViewReferences
{
    /// <summary>
    /// Implements IViewClipReferencePointCommand, as the remove-point command does.
    /// </summary>
    public sealed class AddPointToViewClipReferenceCommand : IFallibleRepositoryCommand<EmptyOutput>, IViewClipReferencePointCommand
    {
        /// <summary>
        /// Neither argument is guarded; both are stored exactly as passed.
        /// </summary>
        public AddPointToViewClipReferenceCommand(FamilyId viewClipReferenceId, Position3D position)
        {
            ViewClipReferenceId = viewClipReferenceId;
            Position = position;
        }

        public string Name => Strings.AddPointToViewClipReferenceCommand;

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
