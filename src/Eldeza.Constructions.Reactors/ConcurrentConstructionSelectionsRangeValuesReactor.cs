/*
 * Fills the allowed-value ranges of two selection fields on each view, the current construction
 * and the hidden constructions, from the product's construction index. The subscription turns the
 * index into one RangeValues and writes it to both fields of every matching view. It also keeps
 * each view's field pair in a concurrent map by view id, so that when that view's data stops
 * satisfying the router the same fields can be reset to RangeValues.Empty.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.Constructions.Descriptions;
using Eldeza.Constructions.RouterProviders;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Constructions.Reactors
{
    /// <summary>
    /// Устанавливает допустимые значения (RangeValues) параметров текущей и скрытых конструкций вида.
    /// Возможные значения вычисляются на основе индекса конструкций.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    sealed class ConcurrentConstructionSelectionsRangeValuesReactor : IConcurrentRepositoryDescriptionRouterSubscriber
    {
        /// <summary>
        /// Written on every data callback and removed on clear, so a clear only touches fields that
        /// were previously given values.
        /// </summary>
        private readonly ConcurrentDictionary<RepositoryObjectId, ViewSelectionFields> _fieldsByView = new();
        private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;
        private readonly DataValueFieldId _currentConstructionFieldId;
        private readonly DataValueFieldId _hiddenConstructionsFieldId;

        public ConcurrentConstructionSelectionsRangeValuesReactor(
            IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
            IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
            Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider);

            _rangeValidValuesProvider = rangeValidValuesProvider;
            // Field ids are resolved once here and combined later with each view's own presence
            // ids to address concrete instance fields.
            _currentConstructionFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IViewCurrentConstruction, ProductInstanceId>(f => f.ConstructionId);
            _hiddenConstructionsFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IVisibleConstructionsSelection, IReadOnlyList<InstanceId>>(f => f.HiddenConstructionIds);
        }
        
        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);
            // The chain takes the construction index from the product, converts it once into
            // RangeValues, and then delivers that result to each view implementing
            // IViewConstructionSelectionsDescription.
            var viewRouter = router
                .From<IConstructionIndexRouterProvider, IProductDescriptionRouter<ProductWithConstructionIndex>>()
                .SelectLightweight(product => product.ConstructionIndex)
                .Select(constructionIndex => BuildRangeValues(constructionIndex))
                .ForViews<IViewConstructionSelectionsDescription>();
            // The tuple holds the range values in Item1 and the view in Item2, matching the
            // parameter order of SetRangeValidValues.
            viewRouter.Do((viewId, data) => SetRangeValidValues(viewId, data.Item2, data.Item1));
            viewRouter.OnDataStopSatisfying(ClearRangeValidValues);
        }

        private static RangeValues BuildRangeValues(ConstructionIndex constructionIndex)
        {
            var constructionsInTreeOrder = constructionIndex.SelectConstructionsInTreeOrder();
            // The array is sized to the exact construction count, so three constructions give
            // three suggestions at indexes 0 to 2, kept in tree order.
            var allFamilyInstanceSuggestions = new InstanceIdSuggestion[constructionsInTreeOrder.Count];
            
            int constructionNameIndex = 0;
            foreach (var (entityInstanceId, entry) in constructionsInTreeOrder)
            {
                // Each suggestion pairs the untyped instance id with the construction's path text.
                allFamilyInstanceSuggestions[constructionNameIndex++] = new(entityInstanceId.AsUntyped(), entry.Path.Text);
            }            
            return new(allFamilyInstanceSuggestions, true);
        }

        private void SetRangeValidValues(RepositoryObjectId viewId, IViewConstructionSelectionsDescription view, RangeValues rangeValues)
        {
            var fields = new ViewSelectionFields(
                new InstanceFieldId(view.CurrentConstructionPresence.Id, _currentConstructionFieldId),
                new InstanceFieldId(view.VisibleConstructionsPresence.Id, _hiddenConstructionsFieldId));

            // Overwriting replaces any earlier pair for the same view, so a later clear resets the
            // fields from the latest data.
            _fieldsByView[viewId] = fields;
            SetRangeValidValues(fields, rangeValues);
        }
        
        private void ClearRangeValidValues(RepositoryObjectId viewId)
        {
            // TryRemove makes a clear for an unknown or already cleared view do nothing.
            if (_fieldsByView.TryRemove(viewId, out var fields))
            {
                SetRangeValidValues(fields, RangeValues.Empty);
            }
        }

        private void SetRangeValidValues(ViewSelectionFields fields, RangeValues rangeValues)
        {
            // Both fields receive the same RangeValues instance.
            _rangeValidValuesProvider.SetRangeValidValues(fields.CurrentConstruction, rangeValues);
            _rangeValidValuesProvider.SetRangeValidValues(fields.HiddenConstructions, rangeValues);
        }

        private readonly record struct ViewSelectionFields(InstanceFieldId CurrentConstruction, InstanceFieldId HiddenConstructions);
    }
}
