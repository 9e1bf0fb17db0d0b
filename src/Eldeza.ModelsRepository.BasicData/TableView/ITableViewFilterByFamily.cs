/*
 * Describes a filter-by-family record. Each instance refers to a filter by InstanceId and names a
 * selected family facade. It also carries a condition, a family location with a uint level, an
 * absence-location setting and an int index. Every property is get-only and marked
 * PropertyEditMode.Hidden, so none of them is declared editable here.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(TableViewFilterByFamilyEqualityComparer))]
    [PredefinedFamily("B16A48CE-7EB8-44AA-9DC3-3CE069C2D941", FamilyNames.TableViewFilterByFamily)]
    public interface ITableViewFilterByFamily : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty(nameof(FilterId), nameof(Resources.Strings.FilterId), categoryName: FamilyNames.TableViewFilterByFamily, PropertyEditMode.Hidden)]
        InstanceId FilterId { get; }

        /// <summary>
        /// The name passed to FamilyProperty is the literal "SelectedFamilyId", not nameof() as
        /// elsewhere, so renaming SelectedFamilyFacadeId leaves that name unchanged and the two
        /// must be kept apart in mind when searching.
        /// </summary>
        [FamilyProperty("SelectedFamilyId", nameof(Resources.Strings.SelectedFamilyId), categoryName: FamilyNames.TableViewFilterByFamily, PropertyEditMode.Hidden)]
        FamilyFacadeId SelectedFamilyFacadeId { get; }

        [FamilyProperty(nameof(FamilyCondition), nameof(Resources.Strings.ImposedCondition), categoryName: FamilyNames.TableViewFilterByFamily, PropertyEditMode.Hidden)]
        FilterByFamilyCondition FamilyCondition { get; }

        [FamilyProperty(nameof(FamilyLocation), nameof(Resources.Strings.FamilyLocation), categoryName: FamilyNames.TableViewFilterByFamily, PropertyEditMode.Hidden)]
        FamilyLocation FamilyLocation { get; }

        /// <summary>
        /// FamilyLocationLevel is a uint, so it can never hold a negative level; 0 is the lowest
        /// value it can take.
        /// </summary>
        [FamilyProperty(nameof(FamilyLocationLevel), nameof(Resources.Strings.FamilyLocationLevel), categoryName: FamilyNames.TableViewFilterByFamily, PropertyEditMode.Hidden)]
        uint FamilyLocationLevel { get; }

        [FamilyProperty(nameof(AbsenceFamilyLocation), nameof(Resources.Strings.AbsenceFamilyLocation), categoryName: FamilyNames.TableViewFilterByFamily, PropertyEditMode.Hidden)]
        AbsenceFamilyLocation AbsenceFamilyLocation { get; }

        [FamilyProperty(nameof(Index), nameof(Resources.Strings.Index), categoryName: FamilyNames.TableViewFilterByFamily, PropertyEditMode.Hidden)]
        int Index { get; }
    }
}
