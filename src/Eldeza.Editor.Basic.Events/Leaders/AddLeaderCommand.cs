/*
 * Immutable request to add a leader of an explicit LeaderType in a view, placed by position
 * parameters and bound to one product instance. Unlike the template-based variant, it implements
 * the plain IRepositoryCommand rather than the fallible one. None of its arguments are checked
 * here.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Leaders
{
    public sealed class AddLeaderCommand : IRepositoryCommand<EmptyOutput>
    {
        public AddLeaderCommand(ViewId viewId, LeaderPositionParameters positionParameters, ProductInstanceId boundProductInstanceId, LeaderType leaderType)
        {
            this.ViewId = viewId;
            this.PositionParameters = positionParameters;
            this.BoundProductInstanceId = boundProductInstanceId;
            this.LeaderType = leaderType;
        }

        public ViewId ViewId { get; }
        public LeaderPositionParameters PositionParameters { get; }
        public ProductInstanceId BoundProductInstanceId { get; }
        public LeaderType LeaderType { get; }
        public string Name => Strings.AddLeader;

    }
}
