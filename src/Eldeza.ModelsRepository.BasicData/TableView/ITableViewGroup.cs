/*
 * Describes a table-view grouping level. A group refers to its parent by InstanceId, so groups can
 * nest through ParentGroupId. Each group carries a GroupUp flag, counter start settings, an index
 * and counts of blank rows before and after its subgroups.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(TableViewGroupEqualityComparer))]
    [PredefinedFamily("D61B6341-3F6E-45F3-A7E2-3B67D25D9B4B", FamilyNames.TableViewGroup)]
    public interface ITableViewGroup : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty(nameof(ParentGroupId), nameof(Resources.Strings.ParentGroupId), categoryName: FamilyNames.TableViewGroup, PropertyEditMode.Hidden)]
        InstanceId ParentGroupId { get; }
        /// <summary>
        /// Every property after ParentGroupId passes no edit mode, so each takes the FamilyProperty
        /// default rather than Hidden.
        /// </summary>
        [FamilyProperty(nameof(GroupUp), nameof(Resources.Strings.GroupUp), categoryName: FamilyNames.TableViewGroup)]
        bool GroupUp { get; }

        /// <summary>
        /// These two counter settings are filed under the Counter category rather than
        /// TableViewGroup. InitialValueSettingMethod is either StartOver or ContinuePrevious, and
        /// InitialCounterValue is a plain int, so it may be negative.
        /// </summary>
        [FamilyProperty(nameof(InitialValueSettingMethod), nameof(Resources.Strings.InitialValueSettingMethod), categoryName: FamilyNames.Counter)]
        InitialValueSettingMethod InitialValueSettingMethod { get; }

        [FamilyProperty(nameof(InitialCounterValue), nameof(Resources.Strings.InitialCounterValue), categoryName: FamilyNames.Counter)]
        int InitialCounterValue { get; }
        /// <summary>
        /// The two empty-row counts that follow are uint, so neither can be negative.
        /// </summary>
        [FamilyProperty(nameof(Index), nameof(Resources.Strings.Index), categoryName: FamilyNames.TableViewGroup)]
        int Index { get; }

        /// <summary>
        /// Количество пустых строк перед подгруппами
        /// </summary>
        [FamilyProperty(nameof(NumberOfEmptyRowsBeforeSubGroups), nameof(Resources.Strings.NumberOfEmptyRowsBeforeSubGroups), categoryName: FamilyNames.TableViewGroup)]
        uint NumberOfEmptyRowsBeforeSubGroups { get; }

        /// <summary>
        /// Количество пустых строк после подгрупп
        /// </summary>
        [FamilyProperty(nameof(NumberOfEmptyRowsAfterSubGroups), nameof(Resources.Strings.NumberOfEmptyRowsAfterSubGroups), categoryName: FamilyNames.TableViewGroup)]
        uint NumberOfEmptyRowsAfterSubGroups { get; }
    }
}
