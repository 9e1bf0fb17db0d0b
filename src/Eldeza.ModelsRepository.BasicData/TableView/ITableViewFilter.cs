/*
 * Declares a get-only facade for a table-view filter record that holds just two values: the
 * InstanceId of a group and an int position index.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// Of the filter families here, this is the plainest: no family, property or expression data,
    /// only the two hidden fields below.
    /// </summary>
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(TableViewFilterEqualityComparer))]
    [PredefinedFamily("E081F464-58C4-46BC-AA0D-D165EBC1F1FD", FamilyNames.TableViewFilter)]
    public interface ITableViewFilter : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty(nameof(GroupId), nameof(Resources.Strings.GroupId), categoryName: FamilyNames.TableViewFilter, PropertyEditMode.Hidden)]
        InstanceId GroupId { get; }

        [FamilyProperty(nameof(Index), nameof(Resources.Strings.Index), categoryName: FamilyNames.TableViewFilter, PropertyEditMode.Hidden)]
        int Index { get; }
    }
}
