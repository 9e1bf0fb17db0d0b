/*
 * Describes a filter record whose only data is the InstanceId of a filter-by-property record,
 * marked hidden.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(TableViewFilterByReferencedObjectEqualityComparer))]
    [PredefinedFamily("B496BC6C-4A6C-4615-9FA2-1849C225B3E5", FamilyNames.TableViewFilterByReferencedObject)]
    public interface ITableViewFilterByReferencedObject : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        /// <summary>
        /// The FamilyProperty name is the literal "PropertyFilterId", which differs from the C#
        /// name FilterByPropertyId and does not follow a rename of it.
        /// </summary>
        [FamilyProperty("PropertyFilterId", nameof(Resources.Strings.FilterByPropertyId), categoryName: FamilyNames.TableViewFilterByReferencedObject, PropertyEditMode.Hidden)]
        InstanceId FilterByPropertyId { get; }
    }
}
