/*
 * Collects the predefined families of a view template product that hang, directly or through other
 * filters, under one graphical layout instance. Collect seeds a pooled owner-id set with the
 * layout id and then adds one layer of families at a time. Each layer keeps the families whose
 * owner id is in the set, and their own ids replace the set for the next layer. Rounds of family,
 * property and referenced-object filters repeat until a layer adds nothing, and a finally block
 * returns the pooled set.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CollectionsObjectPools;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.DwgViewTemplate;

/// <summary>
/// The class keeps no fields; per-call state lives in the collector struct that each Collect call
/// creates.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicalLayoutRelatedFamiliesCollector : IConcurrentGraphicalLayoutRelatedFamiliesCollector
{
    /// <summary>
    /// Returns an empty list when no matcher points at the layout. The list is not pooled, so it
    /// stays valid after the collector is disposed.
    /// </summary>
    public List<IReadOnlyPredefinedFamily> Collect(
        IReadOnlyProductInstance graphicalLayout, 
        IReadOnlyProduct viewTemplateProduct)
    {
        Guard.ThrowIf.Argument.IsNull(viewTemplateProduct, nameof(viewTemplateProduct));
        Guard.ThrowIf.Argument.IsNull(graphicalLayout, nameof(graphicalLayout));

        var hierarchicalCollector = 
            new HierarchicalRelatedFamiliesCollector(viewTemplateProduct, graphicalLayout.Id.AsUntyped());

        // The finally returns the pooled set to its pool even when a repository call or an
        // owner-id getter throws.
        try
        {
            hierarchicalCollector.AddLayerOfMatchers();
            hierarchicalCollector.AddLayerOfInstanceFilters();
            
            // Example: matcher M1 is for the layout, instance filter I1 belongs to M1, family
            // filter F1 to I1, property filter P1 to F1 and reference filter R1 to P1. No family
            // filter is owned by R1, so that layer empties the set, the remaining steps do nothing
            // and the result is [M1, I1, F1, P1, R1].
            while (hierarchicalCollector.HasOwnersForNextLayer)
            {
                hierarchicalCollector.AddNextLayerOfFamilyFilters();
                hierarchicalCollector.AddNextLayerOfPropertyFilters();
                hierarchicalCollector.AddNextLayerOfReferenceObjectFilters();
            }
            
            return hierarchicalCollector.GetCollectedFamilies();
        }
        finally
        {
            hierarchicalCollector.Dispose();
        }
    }

    private readonly ref struct HierarchicalRelatedFamiliesCollector
    {
        private readonly IReadOnlyProduct _viewTemplateProduct;

        private readonly List<IReadOnlyPredefinedFamily> _families;
        /// <summary>
        /// Holds the ids of the families added by the last layer; the next layer keeps only
        /// families whose owner id is in this set. It comes from a pool, so it must be handed back
        /// through Dispose.
        /// </summary>
        private readonly HashSet<InstanceId> _nextLayerFamilyOwnerIds;

        public HierarchicalRelatedFamiliesCollector(IReadOnlyProduct viewTemplateProduct, InstanceId initialOwner)
        {
            Guard.ThrowIf.Argument.IsNull(viewTemplateProduct, nameof(viewTemplateProduct));
            
            _viewTemplateProduct = viewTemplateProduct;
            
            _families = new List<IReadOnlyPredefinedFamily>();
            _nextLayerFamilyOwnerIds = HashSetPool<InstanceId>.Instance.Get();

            _nextLayerFamilyOwnerIds.Add(initialOwner);
        }

        public bool HasOwnersForNextLayer => _nextLayerFamilyOwnerIds.Count > 0;

        public List<IReadOnlyPredefinedFamily> GetCollectedFamilies() => _families;
        
        public void Dispose() => HashSetPool<InstanceId>.Instance.Return(_nextLayerFamilyOwnerIds);

        public void AddLayerOfMatchers()
        {
            AddNextLayerOfDependingFamilies<IDwgViewTemplateGraphicalLayoutMatcher>(matcher
                => matcher.GraphicalLayoutId.AsUntyped());
        }
        
        public void AddLayerOfInstanceFilters()
        {
            AddNextLayerOfDependingFamilies<IDwgViewTemplateInstanceFilter>(filter
                => filter.GraphicalLayoutMatcherId);
        }

        public void AddNextLayerOfFamilyFilters()
        {
            AddNextLayerOfDependingFamilies<IDwgViewTemplateFamilyFilter>(filter => filter.OwningInstanceFilterId);
        }

        public void AddNextLayerOfPropertyFilters()
        {
            AddNextLayerOfDependingFamilies<IDwgViewTemplatePropertyFilter>(filter => filter.OwningFamilyFilterId);
        }

        public void AddNextLayerOfReferenceObjectFilters()
        {
            AddNextLayerOfDependingFamilies<IDwgViewTemplateFilterByReferencedObject>(filter => 
                filter.FilterByPropertyId.AsUntyped());
        }

        private void AddNextLayerOfDependingFamilies<TFacade>(
            Func<TFacade, InstanceId> ownerFamilyIdGetter) where TFacade : class, IPredefinedFamilyFacade
        {
            // After an empty layer the set stays empty, so every later layer also adds nothing.
            if (!HasOwnersForNextLayer)
            {
                return;
            }
            
            // Start index of this layer, so that only its families become the next owners.
            var firstFamilyIndexInLayer = _families.Count;
                    
            foreach (var family in _viewTemplateProduct.GetPredefinedFamilies<TFacade>())
            {
                var ownerFamilyId = ownerFamilyIdGetter(family.Facade());
                        
                if (_nextLayerFamilyOwnerIds.Contains(ownerFamilyId))
                {
                    _families.Add(family.AsRepositoryObject());
                }
            }
            
            CaptureOwnerIdsFromLastLayer(firstFamilyIndexInLayer);
        }

        private void CaptureOwnerIdsFromLastLayer(int firstIndexOfLayer)
        {
            _nextLayerFamilyOwnerIds.Clear();
            // Clearing drops the previous layer's owners; a layer that matched nothing leaves the
            // set empty and ends the loop in Collect.
            _nextLayerFamilyOwnerIds.EnsureCapacity(_families.Count - firstIndexOfLayer);
            
            for (var i = firstIndexOfLayer; i < _families.Count; i++)
            {
                _nextLayerFamilyOwnerIds.Add(_families[i].Id.AsUntyped());
            }
        }
    }

}
