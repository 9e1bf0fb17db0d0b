using System.Collections.Generic;
using Eldeza.EventBroker;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ProjectExplorer.ViewModels
{
    /// <summary>
    /// The two family trees of the product settings: filled from the project's family facades and from the product's
    /// families.
    /// </summary>
    public sealed partial class ConcurrentProductSettingsViewModel
    {
        /// <summary>
        /// Fills the repository tree again from the project's family facades: one item per facade, under the category
        /// of its family type, enabled when the accessibility provider gives access to it. Every instance of a facade
        /// points at the facade's item.
        /// </summary>
        private void UpdateRepositoryFamilies()
        {
            ClearCategories(_repositoryFamiliesHierarchy);
            _repositoryFamilies.Clear();
            _programFamiliesIds.Clear();

            foreach (IDataCacheEntry<IFamilyFacadeData> facadeEntry in _clientRepository.GetFamiliesData().Facades)
            {
                if (!facadeEntry.TryGetData(out IFamilyFacadeData? facadeData))
                {
                    continue;
                }

                if (!_programFamiliesIds.TryGetValue(facadeData.FacadeId, out FamilyTreeItem? familyTreeItem))
                {
                    familyTreeItem = new FamilyTreeItem(facadeEntry)
                    {
                        IsEnabled = _familyDataAccessibilityProvider.IsFamilyDataAccessible(facadeData)
                    };
                    _programFamiliesIds.Add(facadeData.FacadeId, familyTreeItem);
                    _repositoryFamiliesHierarchy[ToBuiltInCategory(facadeData.Type)].AddItem(familyTreeItem);
                }

                _repositoryFamilies[facadeEntry.Id] = familyTreeItem;
            }

            ApplyRepositoryFilter(RepositoryFilterProvider.Filter);
        }

        /// <summary>
        /// Fills the product tree again from the product's families, when the product's families are loaded: an item
        /// per family, under the category of its family type.
        /// </summary>
        private void UpdateComponentFamilies()
        {
            ClearCategories(_componentFamiliesHierarchy);
            _componentFamilies.Clear();
            _familiesWithSameFamilyId.Clear();

            if (!_productFamiliesCacheEntry.TryGetData(out IProductFamiliesData? productFamiliesData))
            {
                return;
            }

            foreach (IDataCacheEntry<IFamilyFacadeData> facadeEntry in productFamiliesData.Facades)
            {
                if (!facadeEntry.TryGetData(out IFamilyFacadeData? facadeData))
                {
                    continue;
                }

                var familyTreeItem = new FamilyTreeItem(facadeEntry)
                {
                    IsEnabled = _familyDataAccessibilityProvider.IsFamilyDataAccessible(facadeData)
                };
                _componentFamiliesHierarchy[ToBuiltInCategory(facadeData.Type)].AddItem(familyTreeItem);
                AddTo(_componentFamilies, facadeEntry.Id, familyTreeItem);
                AddTo(_familiesWithSameFamilyId, facadeData.FacadeId, familyTreeItem);
            }

            ApplyComponentFilter(ComponentFilterProvider.Filter);
        }

        /// <summary>
        /// A message of the product families cache changes this product's family list when it names this product.
        /// </summary>
        private bool IsProductFamiliesListChanged(EventMessage<TopLevelDataCacheChangedEventArgs> message) =>
            message.EventArgs.InstanceId.Equals(_productId.AsUntyped());

        private static void ClearCategories(ConstantDictionary<FamilyCategory, FamilyCategoryTreeItem> categories)
        {
            foreach (KeyValuePair<FamilyCategory, FamilyCategoryTreeItem> category in categories)
            {
                category.Value.Clear();
            }
        }

        private static void AddTo<TKey>(Dictionary<TKey, List<FamilyTreeItem>> items, TKey key, FamilyTreeItem item)
            where TKey : notnull
        {
            if (!items.TryGetValue(key, out List<FamilyTreeItem>? sameKeyItems))
            {
                sameKeyItems = new List<FamilyTreeItem>();
                items.Add(key, sameKeyItems);
            }

            sameKeyItems.Add(item);
        }
    }
}
