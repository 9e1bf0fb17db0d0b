/*
 * Marks a family filter as erroneous when a sibling on the same facade under the same instance
 * filter contradicts it. A contradiction means one is a NotContains filter whose absence location
 * covers where the other, a Contains filter, requires the family. The loop stops at the first such
 * sibling and returns true with a localized message. Otherwise error is empty and the result is
 * false.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;
using static Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyListStatic;
using static Eldeza.TemplateConfigurationTreeView.Items.Resources.Strings;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FamilyFilterIsExcludedByOtherFilterErrorProvider : ITemplateConfigurationFamilyFilterErrorProvider
{
    public bool DoesTreeItemHaveError(TemplateConfigurationFamilyFilterItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem);

        foreach (var otherFilter in ((FilteringTreeViewItemNode<TemplateConfigurationFamilyFilterItem>)treeItem.GetParentOrThrow<TemplateConfigurationInstanceFilterItem>()).Items.ToReadOnly())
        {
            // The item itself and siblings on other facades are skipped. The exclusivity check
            // runs in both directions, so either item of a conflicting pair reports the error when
            // it is validated.
            if (AreFiltersSameOrHaveDifferentFamilyFacadeId(otherFilter, treeItem) ||
                !AreFiltersMutuallyExclusive(treeItem, otherFilter))
            {
                continue;
            }

            error = FilterContainsMutuallyExclusiveFamilyFilters;

            return true;
        }

        error = string.Empty;

        return false;
    }

    private static bool AreFiltersSameOrHaveDifferentFamilyFacadeId(TemplateConfigurationFamilyFilterItem first, TemplateConfigurationFamilyFilterItem second) =>
        first.Equals(second) ||
        first.FacadeData.FacadeId != second.FacadeData.FacadeId;

    /// <summary>
    /// For example, take Contains at SpecificLevel 0 against NotContains with AbsenceFamilyLocation
    /// Self. The first direction fails on the conditions. The second direction reaches Self, and
    /// IsSelfLocation is true for level 0, so the two filters are exclusive.
    /// </summary>
    private static bool AreFiltersMutuallyExclusive(TemplateConfigurationFamilyFilterItem first, TemplateConfigurationFamilyFilterItem second) =>
        IsFirstFilterMutuallyExclusiveWithSecond(first, second) ||
        IsFirstFilterMutuallyExclusiveWithSecond(second, first);

    private static bool IsFirstFilterMutuallyExclusiveWithSecond(TemplateConfigurationFamilyFilterItem first, TemplateConfigurationFamilyFilterItem second)
    {
        // Two Contains filters or two NotContains filters never conflict here. Only a NotContains
        // filter passed as first can produce a match.
        if (first.Condition != FilterByFamilyCondition.NotContains ||
            second.Condition != FilterByFamilyCondition.Contains)
        {
            return false;
        }

        // Self conflicts only with a self location. AllLevels
        // conflicts with every "applies" filter. Other values throw.
        return first.AbsenceFamilyLocation switch
               {
                   AbsenceFamilyLocation.Self     => ValidatorHelper.IsSelfLocation(second),
                   AbsenceFamilyLocation.AllLevels  => true,
                   _                                             => throw new ArgumentOutOfRangeException()
               };
    }
}
