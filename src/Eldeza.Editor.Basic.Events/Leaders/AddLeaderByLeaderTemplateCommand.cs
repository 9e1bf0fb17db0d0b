/*
 * Immutable request to add a leader in a view from a chosen leader template, attached to one
 * product instance at the given position parameters. It holds only these values and a display
 * name, and it has no behavior of its own. Its output type is EmptyOutput, and it is declared as
 * fallible.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Leaders
{
    public sealed class AddLeaderByLeaderTemplateCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
       
        public AddLeaderByLeaderTemplateCommand(ViewId viewId,
            ProductInstanceId productInstanceToAttachLeader,
            ViewId selectedLeaderTemplate,
            LeaderPositionParameters positionParameters)
        {
            ViewId = viewId;
            ProductInstanceToAttachLeader = productInstanceToAttachLeader;
            SelectedLeaderTemplate = selectedLeaderTemplate;
            PositionParameters = positionParameters;
        }

        public string Name => Strings.AddLeaderByLeaderTemplate;
        public ViewId ViewId { get; }
        public ProductInstanceId ProductInstanceToAttachLeader { get; }
        /// <summary>
        /// The template is referenced by a ViewId, not by a model or product id, so callers pass
        /// the identifier of the template's view.
        /// </summary>
        public ViewId SelectedLeaderTemplate { get; }
        public LeaderPositionParameters PositionParameters { get; }
    }
}
