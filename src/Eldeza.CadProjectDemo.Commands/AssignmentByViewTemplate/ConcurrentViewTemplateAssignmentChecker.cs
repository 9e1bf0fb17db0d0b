/*
 * Decides whether a ViewTemplateAssignment already matches the blacklist state of one product
 * instance in one view. Each flag present in the assignment is tested against the blacklist
 * checker. Assign flags require the instance not to be excluded, and exclude flags require it to
 * be excluded. Flags absent from the assignment pass automatically. One instance is shared per
 * matching project lifetime scope.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;


namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewTemplateAssignmentChecker : IConcurrentViewTemplateAssignmentChecker
{
    private readonly IConcurrentSpaceDwgViewBlacklistChecker _blacklistChecker;

    public ConcurrentViewTemplateAssignmentChecker(IConcurrentSpaceDwgViewBlacklistChecker blacklistChecker)
    {
        Guard.ThrowIf.Argument.IsNull(blacklistChecker, nameof(blacklistChecker));
        _blacklistChecker = blacklistChecker;
    }

    public bool IsAlreadyApplied(ViewTemplateAssignment assignment, ViewId viewId, ProductInstanceId id)
    {
        // A flag that is not set passes without running its check. A set flag yields the check's
        // answer.
        bool CheckFlag(ViewTemplateAssignment flag, Func<bool> check) => assignment.HasFlag(flag) == false || check();

        // The && chain short-circuits, so the blacklist is queried only up to the first failing
        // flag. Example: AssignLeader|ExcludeGraphicSymbol returns true only when the instance is
        // absent from leader exclusions and present in graphic symbol exclusions. No flags at all
        // returns true. AssignLeader together with ExcludeLeader needs opposite answers from the
        // same query.
        return CheckFlag(ViewTemplateAssignment.AssignLeader, () => _blacklistChecker.IsProductInstanceExcludedFromApplyingLeadersByViewTemplates(viewId, id) == false) &&
               CheckFlag(ViewTemplateAssignment.ExcludeLeader, () => _blacklistChecker.IsProductInstanceExcludedFromApplyingLeadersByViewTemplates(viewId, id)) &&
               CheckFlag(ViewTemplateAssignment.AssignGraphicSymbol, () => _blacklistChecker.IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates(viewId, id) == false) &&
               CheckFlag(ViewTemplateAssignment.ExcludeGraphicSymbol, () => _blacklistChecker.IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates(viewId, id));
    }
}
