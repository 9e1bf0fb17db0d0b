/*
 * An immutable value holding three lists of family ids: graphic symbols, leaders and stamp parts.
 * The constructor checks every id for its template kind through FamilyByTemplateIdProvider, so a
 * constructed instance holds only matching ids. Count sums the three lists.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events;

public readonly record struct FamilyByTemplateIds
{
    public FamilyByTemplateIds(ConstantList<FamilyId> graphicSymbolIds, ConstantList<FamilyId> leaderIds, ConstantList<FamilyId> stampPartIds)
    {
        // A default ConstantList fails its IsValid check and is rejected. A
        // default(FamilyByTemplateIds) skips this constructor entirely, so its lists go unchecked.
        Guard.ThrowIf.Argument.IsStructNotInitialized(graphicSymbolIds.IsValid, nameof(graphicSymbolIds));
        Guard.ThrowIf.Argument.IsStructNotInitialized(leaderIds.IsValid, nameof(leaderIds));
        Guard.ThrowIf.Argument.IsStructNotInitialized(stampPartIds.IsValid, nameof(stampPartIds));
        // Graphic symbols and leaders follow the same rule, and either a view template or a leader
        // template is accepted for both lists.
        Guard.ThrowIf.Precondition.Failed(AreOfTemplateKinds(graphicSymbolIds, ViewOrLeaderTemplateKinds), $"Non templated graphic symbol id present");
        Guard.ThrowIf.Precondition.Failed(AreOfTemplateKinds(leaderIds, ViewOrLeaderTemplateKinds), $"Non templated leader id present");
        // Stamp parts must be parts of a table placed in a stamp; one wrong id anywhere in a list
        // fails the whole constructor.
        Guard.ThrowIf.Precondition.Failed(stampPartIds.All(FamilyByTemplateIdProvider.IsFamilyByTableStampPart), $"Not a stamp part id present");
        GraphicSymbolIds = graphicSymbolIds;
        LeaderIds = leaderIds;
        StampPartIds = stampPartIds;
    }

    public ConstantList<FamilyId> GraphicSymbolIds
    {
        get;
    }

    public ConstantList<FamilyId> LeaderIds
    {
        get;
    }

    public ConstantList<FamilyId> StampPartIds
    {
        get;
    }

    public int Count
    {
        get
        {
            // Ids that appear in several lists are counted once per list. For example, 2 + 1 + 0
            // gives 3.
            return GraphicSymbolIds.Count + LeaderIds.Count + StampPartIds.Count;
        }
    }

    /// <summary>
    /// Returns false at the first id whose kind keeps no allowed flag. An empty list returns true.
    /// </summary>
    static bool AreOfTemplateKinds(ConstantList<FamilyId> familyIds, FamilyByTemplateKind allowedKinds)
    {
        foreach (var item in familyIds)
        {
            // For example, a ByViewTemplate id masked with ByViewTemplate|ByLeaderTemplate keeps
            // ByViewTemplate and passes. A masked result equal to WithoutTemplate fails the list.
            if ((FamilyByTemplateIdProvider.GetTemplateKind(item) & allowedKinds) == FamilyByTemplateKind.WithoutTemplate)
            {
                return false;
            }
        }

        return true;
    }

    const FamilyByTemplateKind ViewOrLeaderTemplateKinds = FamilyByTemplateKind.ByViewTemplate | FamilyByTemplateKind.ByLeaderTemplate;
}
