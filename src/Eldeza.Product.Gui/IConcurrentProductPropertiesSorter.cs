using System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache.PropertyPage;

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// Orders the properties of the selected objects' families.
    /// </summary>
    public interface IConcurrentProductPropertiesSorter
    {
        IReadOnlyList<SingleFamilyProperty> GetSortedProductProperties(SelectedObjectsDescriptionData? selectedData);
    }
}
