/*
 * Flags a family filter as duplicated when a sibling under the same instance filter targets the
 * same facade with the same condition. For Contains filters, the sibling must also match by
 * location, where self-like locations and any-level count as one. For NotContains filters, a
 * shared facade and condition is enough. The result is a boolean plus a localized message in the
 * out error, which is empty when no duplicate is found.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.Enumerators;
using Prisarix.StructLinq;
using Eldeza.Localization;
using static Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyListStatic;
using static Eldeza.TemplateConfigurationTreeView.Items.Resources.Strings;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FamilyFilterIsDuplicatedErrorProvider : ITemplateConfigurationFamilyFilterErrorProvider
{
    public bool DoesTreeItemHaveError(TemplateConfigurationFamilyFilterItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem);

        // Siblings are read from the parent instance filter node, and GetParentOrThrow throws when
        // the item has no such parent. The != check in the predicate removes the item itself from
        // the candidates.
        var possibleFilters =
            ((FilteringTreeViewItemNode<TemplateConfigurationFamilyFilterItem>)treeItem.GetParentOrThrow<TemplateConfigurationInstanceFilterItem>()).Items.
            ToReadOnly().
            Where(item =>
                  AreDifferentFiltersWithSameFacadeAndCondition(item, treeItem));

        // A condition other than these two throws ArgumentOutOfRangeException even when there are
        // no candidate siblings.
        bool doesFilterHaveError = treeItem.Condition switch
        {
            FilterByFamilyCondition.Contains              => possibleFilters.Any(item => AreLocationsIdentical(item, treeItem)),
            FilterByFamilyCondition.NotContains => possibleFilters.Any(),
            _                                            => throw new ArgumentOutOfRangeException()
        };

        error = doesFilterHaveError
                    ? FamilyFilterLocationIsNotUniqueError
                    : string.Empty;

        return doesFilterHaveError;
    }

    private static bool AreDifferentFiltersWithSameFacadeAndCondition(
        TemplateConfigurationFamilyFilterItem first,
        TemplateConfigurationFamilyFilterItem second) =>
            first != second &&
            first.FacadeData.FacadeId == second.FacadeData.FacadeId &&
            first.Condition == second.Condition;

    /// <summary>
    /// Equal locations match, except that SpecificLevel also needs equal levels, so level 1
    /// and level 2 differ. Different locations still match when both are self or any-ancestor.
    /// </summary>
    private static bool AreLocationsIdentical(
        TemplateConfigurationFamilyFilterItem first,
        TemplateConfigurationFamilyFilterItem second)
    {
        if (first.FamilyLocation == second.FamilyLocation)
        {
            // For example, two SpecificLevel filters at level 1 match, and Self against Self
            // matches because the level is not compared for it.
            return first.FamilyLocation != ModelsRepository.DataProvider.FamilyLocation.SpecificLevel ||
                   first.FamilyLocationLevel == second.FamilyLocationLevel;
        }

        // For example, Self and SpecificLevel at level 0 both count as self,
        // so they collide.
        return IsSelfOrAnyLevelLocation(first) &&
               IsSelfOrAnyLevelLocation(second);
    }

    /// <summary>
    /// AnyLevel against SpecificLevel 2 does not collide, because level 2 is neither self nor
    /// any-level. AnyLevel against Self does collide.
    /// </summary>
    private static bool IsSelfOrAnyLevelLocation(TemplateConfigurationFamilyFilterItem familyFilterItem) =>
        ValidatorHelper.IsSelfLocation(familyFilterItem) ||
        familyFilterItem.FamilyLocation == ModelsRepository.DataProvider.FamilyLocation.AnyLevel;
}
