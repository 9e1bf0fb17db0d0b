/*
 * Gathers what a property page needs to describe the selected objects: the distinct selection
 * sets, the cache entries of their family descriptions, and the cache entries of property order
 * data. FamiliesPropertiesOrder merges the order maps from those order entries that currently
 * return data. InnerCacheEntries lists every family entry followed by every order entry. All three
 * inputs must be non-null.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.PropertyPage
{
    public sealed class SelectedObjectsDescriptionData : IDataWithInnerEntries
    {
        public SelectedObjectsDescriptionData(
            IReadOnlySet<SelectionSetTuple> selectionSetTuples,
            IReadOnlyList<IDataCacheEntry<IFamilyDescriptionData>> families,
            IReadOnlyList<IDataCacheEntry<IPropertiesOrderData>> propertiesOrderDataCacheEntries)
        {
            Guard.ThrowIf.Argument.IsNull(selectionSetTuples);
            Guard.ThrowIf.Argument.IsNull(families);
            Guard.ThrowIf.Argument.IsNull(propertiesOrderDataCacheEntries);
            SelectionSetTuples = selectionSetTuples;
            Families = families;
            PropertiesOrderDataCacheEntries = propertiesOrderDataCacheEntries;
        }

        public IReadOnlySet<SelectionSetTuple> SelectionSetTuples { get; }
        
        public IReadOnlyList<IDataCacheEntry<IFamilyDescriptionData>> Families { get; }
        
        public IReadOnlyList<IDataCacheEntry<IPropertiesOrderData>> PropertiesOrderDataCacheEntries { get; }

        /// <summary>
        /// Rebuilt on every read. Entries whose TryGetData fails are skipped, and when two entries
        /// carry the same family facade id, the first in list order wins. Example: if entry A maps
        /// F1 to {x:0} and entry B maps F1 to {x:5} and F2 to {y:1}, the result maps F1 to {x:0}
        /// and F2 to {y:1}.
        /// </summary>
        public IReadOnlyDictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>> FamiliesPropertiesOrder
        {
            get
            {
                var result = new Dictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>>();
                
                foreach (var item in PropertiesOrderDataCacheEntries)
                {
                    if (item.TryGetData(out var data))
                    {
                        foreach (var (familyFacadeId, propertySortOrder) in data.FamiliesPropertiesOrder)
                        {
                            // TryAdd leaves an existing key unchanged and returns false instead of
                            // throwing on a duplicate.
                            result.TryAdd(familyFacadeId, propertySortOrder);
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Family entries come first, then property-order entries. With 2 family entries and 3
        /// order entries, the sequence has 5 items.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Families.Cast<IDataCacheEntry<object>>()
            .Concat(PropertiesOrderDataCacheEntries);
    }
}
