/*
 * Removes template leader references from views when their leaders are erased. Handle groups the
 * erase events by view and looks each view up through the write access. It then passes the set of
 * leader ids erased from that view. Views that cannot be found are skipped without recording an
 * error.
 */
using Eldeza.Constructions;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[ObjectEraseEventHandler]
internal sealed class TemplateLeaderEraseEventHandler : ObjectEraseEventHandler<EraseTemplateLeaderEventArgs>
{
    public override void Handle(IEnumerable<EraseTemplateLeaderEventArgs> eraseEventArgs,
                                RepositoryWriteAccess writeAccess,
                                HashSet<EraseError> eraseErrors)
    {
        Guard.ThrowIf.Argument.IsNull(eraseEventArgs);
        Guard.ThrowIf.Argument.IsNull(eraseErrors);

        // The events are grouped by view first, so each view is visited once, with only its own
        // leaders, even when several of its leaders are erased in the same batch.
        foreach(var leadersOfView in eraseEventArgs.GroupBy(eraseEventArg => eraseEventArg.ViewId))
        {
            if(writeAccess.TryGetProductView(leadersOfView.Key, out var view))
                EraseFoundLeaderReferencesFromView(view, leadersOfView.Select(eraseEventArg => eraseEventArg.LeaderFamilyId).ToConstantSet(), eraseErrors);
        }
    }

    private static void EraseFoundLeaderReferencesFromView(IProductView view,
                                                           ReadOnlySet<FamilyId> leadersToFind,
                                                           HashSet<EraseError> eraseErrors)
    {
        // The list is borrowed from a pool and returned when the handler is disposed at the end of
        // the method.
        using var handler = Eldeza.CollectionsObjectPools.ListPool<FamilyId>.Instance.GetHandler(out var leaderReferencesIdsToErase);
        foreach(var templateLeaderReference in view.GetPredefinedFamilies<ITemplateLeaderReference>())
        {
            // Each reference is matched by the leader id it builds together with the view's id.
            var leaderId = templateLeaderReference.Facade().CreateTemplatedLeaderId(view.Id);
            if(leadersToFind.Contains(leaderId))
            {
                leaderReferencesIdsToErase.Add(templateLeaderReference.Id);
            }
        }

        // Removal happens only after the scan, so the view's families are not changed while they
        // are being enumerated.
        foreach(var id in leaderReferencesIdsToErase)
        {
            if(!view.RemoveFamily(id))
                eraseErrors.Add(EraseError.NonExistingObject);
        }

        // If the number of found references differs from the number of sought leaders, an error is
        // recorded; for example, 3 leaders with 2 found references give NonExistingObject, and
        // because eraseErrors is a set, repeated errors collapse into one entry.
        if(leaderReferencesIdsToErase.Count != leadersToFind.Count)
            eraseErrors.Add(EraseError.NonExistingObject);
    }
}
