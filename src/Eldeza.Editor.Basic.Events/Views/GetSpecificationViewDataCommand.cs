/*
 * Immutable request for the specification content of the view with the given ViewId, answered with
 * a SpecificationContent.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class GetSpecificationViewDataCommand : IRepositoryCommand<SpecificationContent>
    {
        /// <summary>
        /// The view id is not guarded.
        /// </summary>
        public GetSpecificationViewDataCommand(ViewId viewId)
        {
            ViewId = viewId;
        }

        public ViewId ViewId
        {
            get;
        }

        public string Name => Strings.GetSpecificationViewDataCommand;
    }
}
