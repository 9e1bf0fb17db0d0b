/*
 * Names a leader to erase by its family id together with the view holding it, so both ids are
 * needed.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Erasing;

public sealed class EraseTemplateLeaderEventArgs : EraseEventArgs
{
    public EraseTemplateLeaderEventArgs(FamilyId leaderFamilyId, ViewId viewId)
    {
        LeaderFamilyId = leaderFamilyId;
        ViewId = viewId;
    }

    public FamilyId LeaderFamilyId { get; }
    public ViewId ViewId { get; }
}
