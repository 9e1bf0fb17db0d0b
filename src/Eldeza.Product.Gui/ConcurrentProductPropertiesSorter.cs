/*
 * Produces the property list for a property page by flattening the properties of every loaded
 * family in the selection and ordering them by a per-family order table. Properties missing from
 * that table sort after all listed ones, and the stable ordering keeps their original family and
 * property sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Product.Gui
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductPropertiesSorter : IConcurrentProductPropertiesSorter
    {
        /// <summary>
        /// Returns an empty array for null input. Example: order table F1 maps P2 to 0 and P1 to 1,
        /// family F1 has P1, P2, P3; the result is P2, P1, P3, with P3 last via int.MaxValue.
        /// </summary>
        public IReadOnlyList<SingleFamilyProperty> GetSortedProductProperties(SelectedObjectsDescriptionData? selectedData)
        {
            if (selectedData is null)
            {
                return System.Array.Empty<SingleFamilyProperty>();
            }

            var familiesOfProduct = selectedData.Families;
            var familiesPropertiesOrder = selectedData.FamiliesPropertiesOrder;
            return SelectPropertyDescriptionsWithFamilies(familiesOfProduct)
                .OrderBy(property =>
                {
                    // The lookup goes first by family facade id, then by property id; failing
                    // either step gives int.MaxValue.
                    if (!familiesPropertiesOrder.TryGetValue(property.FacadeId, out var propsOfFamily) ||
                        !propsOfFamily.TryGetValue(property.PropertyDescription.PropertyId, out var order))
                    {
                        order = int.MaxValue;
                    }

                    return order;
                }).Select(p => new SingleFamilyProperty(p.FamilyId, p.PropertyDescription))
                .ToList();
        }

        /// <summary>
        /// Lazily yields one record per property, skipping family entries whose data is not loaded.
        /// </summary>
        private static IEnumerable<PropertyDescriptionWithFamily> SelectPropertyDescriptionsWithFamilies(
            IReadOnlyList<IDataCacheEntry<IFamilyDescriptionData>> familyCacheEntries)
        {
            for (var i = 0; i < familyCacheEntries.Count; i++)
            {
                if (familyCacheEntries[i].TryGetData(out var familyDescription))
                {
                    #pragma warning disable IDE0007
                    #pragma warning disable IDE0007
                    for (var j = 0; j < familyDescription.Properties.Count; j++)
                    {
                        var propertyDescription = familyDescription.Properties[j];
                        // Single requires exactly one owner family id and throws if there are none
                        // or several.
                        yield return new PropertyDescriptionWithFamily(familyDescription.FacadeId,
                            familyDescription.OwnerFamilyIds.Single(), propertyDescription);
                    }
                    #pragma warning restore IDE0007
                    #pragma warning restore IDE0007
                }
            }
        }

        /// <summary>
        /// Keeps the facade id for order lookup and the family id for the resulting
        /// SingleFamilyProperty.
        /// </summary>
        private readonly record struct PropertyDescriptionWithFamily(
            FamilyFacadeId FacadeId,
            FamilyId FamilyId,
            IPropertyDescriptionData PropertyDescription);
    }
}
