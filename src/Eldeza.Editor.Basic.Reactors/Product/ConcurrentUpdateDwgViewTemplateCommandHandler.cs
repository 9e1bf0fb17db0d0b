/*
 * Writes a DWG view template from an update command into a view template product, inside one
 * repository transaction. The handler finds the product, checks that it carries the view template
 * predefined family, and then hands the template to a short-lived ref struct updater. The updater
 * holds one family provider for each kind of template part. It walks the template top-down:
 * product name, ordered matchers, their instance filters, family filters and property filters.
 * Each part is written with its owner's id and its position. Filters by referenced object are
 * gathered in a queue and processed after the instance filter's direct family filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Reactors.InsertProductInstance;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils;
using Prisarix.Scaffolding;

namespace Eldeza.Editor.Basic.Reactors.Product;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentUpdateDwgViewTemplateCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateDwgViewTemplateCommand>
{
    /// <summary>
    /// Repository, layout product provider and facade schema are kept only to be passed into a new
    /// updater for each command.
    /// </summary>
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentGraphicalLayoutProductProvider _graphicalLayoutProductProvider;
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

    public ConcurrentUpdateDwgViewTemplateCommandHandler( IConcurrentRepository repository,
                                                          IConcurrentGraphicalLayoutProductProvider graphicalLayoutProductProvider,
                                                          IConcurrentFamilyFacadeSchema familyFacadeSchema )
    {
        Guard.ThrowIf.Argument.IsNull( familyFacadeSchema, nameof( familyFacadeSchema ) );
        Guard.ThrowIf.Argument.IsNull( graphicalLayoutProductProvider, nameof( graphicalLayoutProductProvider ) );
        Guard.ThrowIf.Argument.IsNull( repository, nameof( repository ) );

        _repository = repository;
        _graphicalLayoutProductProvider = graphicalLayoutProductProvider;
        _familyFacadeSchema = familyFacadeSchema;
    }

    /// <summary>
    /// Always reports the command as handled with an empty output, whether or not the transaction
    /// found a product to update.
    /// </summary>
    public bool TryHandle( UpdateDwgViewTemplateCommand input, out EmptyOutput output )
    {
        Guard.ThrowIf.Argument.IsNull( input, nameof( input ) );
        _repository.TryExecuteTransaction( access =>
         {
             // A missing product or a product without the view template family ends the
             // transaction body without any writes.
             if( !access.TryGetProduct( input.ViewTemplateComponentId, out var viewTemplateProduct ) )
                 return;

             if( !viewTemplateProduct.TryGetPredefinedFamily( out ProductPredefinedFamily<IDwgViewTemplate> _ ) )
                 return;

             var dwgViewTemplate = input.DwgViewTemplate;
             // The updater holds the providers over the product for the duration of this
             // transaction only, and `using` disposes all five of them once the template is
             // written.
             using var updater = new DwgViewTemplateUpdater( viewTemplateProduct, access, _graphicalLayoutProductProvider, _familyFacadeSchema );
             updater.UpdateViewTemplate( dwgViewTemplate );
         }, TransactionDescription.UpdatingDwgViewTemplate );

        output = default;
        return true;
    }

    /// <summary>
    /// Pairs a nested filter with the property filter family that points to it, so the filter can
    /// be written later with the correct owner id.
    /// </summary>
    private readonly record struct RecursiveFilter(
        FamilyId PropertyFilterFamilyId,
        DwgViewTemplateInstanceFilter Filter );

    private readonly ref partial struct DwgViewTemplateUpdater
    {
        /// <summary>
        /// Matchers and property filters are neither single nor multiple families (Eldeza.ModelsRepository.BasicData), so they are
        /// found and added by their families' descriptions.
        /// </summary>
        private readonly DescribedFamiliesProvider<IDwgViewTemplateGraphicalLayoutMatcher, DwgViewTemplateGraphicalLayoutMatcherId> _currentMatchers;
        /// <summary>
        /// Instance filters and filters by referenced object both use
        /// DwgViewTemplateInstanceFilterId. They are still held by separate providers, each for its
        /// own facade type.
        /// </summary>
        private readonly MultipleFamiliesProvider<IDwgViewTemplateInstanceFilter, DwgViewTemplateInstanceFilterId> _currentInstanceFilters;
        private readonly MultipleFamiliesProvider<IDwgViewTemplateFamilyFilter, DwgViewTemplateFamilyFilterId> _currentFamilyFilters;
        private readonly DescribedFamiliesProvider<IDwgViewTemplatePropertyFilter, DwgViewTemplatePropertyFilterId> _currentPropertyFilters;
        private readonly MultipleFamiliesProvider<IDwgViewTemplateFilterByReferencedObject, DwgViewTemplateInstanceFilterId> _currentFiltersByReferenceObject;

        private readonly IProduct _viewTemplateProduct;
        private readonly RepositoryWriteAccess _writeAccess;
        private readonly IConcurrentGraphicalLayoutProductProvider _graphicalLayoutProductProvider;

        public DwgViewTemplateUpdater( IProduct viewTemplateProduct, RepositoryWriteAccess writeAccess, IConcurrentGraphicalLayoutProductProvider graphicalLayoutProductProvider,
                                       IConcurrentFamilyFacadeSchema familyFacadeSchema )
        {
            Guard.ThrowIf.Argument.IsNull( familyFacadeSchema, nameof( familyFacadeSchema ) );
            Guard.ThrowIf.Argument.IsNull( graphicalLayoutProductProvider, nameof( graphicalLayoutProductProvider ) );
            Guard.ThrowIf.Argument.IsNull( viewTemplateProduct, nameof( viewTemplateProduct ) );

            _viewTemplateProduct = viewTemplateProduct;
            _writeAccess = writeAccess;
            _graphicalLayoutProductProvider = graphicalLayoutProductProvider;
            // Only the matcher provider is given a removal callback. It deletes the matcher's
            // layout instance together with the view families tied to it.
            _currentMatchers = new DescribedFamiliesProvider<IDwgViewTemplateGraphicalLayoutMatcher, DwgViewTemplateGraphicalLayoutMatcherId>(
                viewTemplateProduct,
                familyFacadeSchema,
                id => new DwgViewTemplateGraphicalLayoutMatcherId( id ),
                ( family, product ) => RemoveLayoutInstanceWithLinkedFamilies( family, product ) );

            _currentInstanceFilters = new MultipleFamiliesProvider<IDwgViewTemplateInstanceFilter, DwgViewTemplateInstanceFilterId>(
                viewTemplateProduct,
                id => new DwgViewTemplateInstanceFilterId( id ) );

            _currentFamilyFilters = new MultipleFamiliesProvider<IDwgViewTemplateFamilyFilter, DwgViewTemplateFamilyFilterId>(
                viewTemplateProduct,
                id => new DwgViewTemplateFamilyFilterId( id ) );

            _currentPropertyFilters = new DescribedFamiliesProvider<IDwgViewTemplatePropertyFilter, DwgViewTemplatePropertyFilterId>(
                viewTemplateProduct,
                familyFacadeSchema,
                id => new DwgViewTemplatePropertyFilterId( id ) );

            _currentFiltersByReferenceObject = new MultipleFamiliesProvider<IDwgViewTemplateFilterByReferencedObject, DwgViewTemplateInstanceFilterId>(
                viewTemplateProduct,
                id => new DwgViewTemplateInstanceFilterId( id ) );
        }

        /// <summary>
        /// Disposes the providers in the same order they were created in the constructor.
        /// </summary>
        public void Dispose()
        {
            _currentMatchers.Dispose();
            _currentInstanceFilters.Dispose();
            _currentFamilyFilters.Dispose();
            _currentPropertyFilters.Dispose();
            _currentFiltersByReferenceObject.Dispose();
        }

        /// <summary>
        /// The template name is written to the product's IProductName first. Matchers are then
        /// written in list order, so each matcher's list position becomes its serial number.
        /// </summary>
        public void UpdateViewTemplate( ViewDesignTemplate dwgViewTemplate )
        {
            Guard.ThrowIf.Argument.IsNull( dwgViewTemplate, nameof( dwgViewTemplate ) );

            // Update IProductName
            _viewTemplateProduct
               .GetPredefinedFamilyOrThrow<IProductName>()
               .UpdatePropertyIfNeed( f => f.Name, dwgViewTemplate.TemplateName );

            // For example, three matchers A, B, C receive SerialNumberInViewTemplate 0, 1 and 2 in
            // that order.
            for( int matcherIndex = 0; matcherIndex < dwgViewTemplate.OrderedMatchers.Count; matcherIndex++ )
            {
                var matcher = dwgViewTemplate.OrderedMatchers[matcherIndex];
                UpdateMatcher( matcher, matcherIndex );
            }
        }

        /// <summary>
        /// Stores the layout instance id and position on the matcher family, renames the layout
        /// instance, and then writes the matcher's instance filters with their positions under this
        /// matcher.
        /// </summary>
        private void UpdateMatcher( DwgViewTemplateGraphicalLayoutMatcher graphicalLayoutMatcher, int index )
        {
            var matcherFamily = _currentMatchers.GetOrAddFamily( graphicalLayoutMatcher.Id );
            // A matcher with no layout instance id gets a new graphical layout instance of its
            // kind, and that new id is stored.
            var productInstanceId = graphicalLayoutMatcher.GraphicalLayoutInstanceId
                                ?? CreateGraphicalLayoutInstanceAndGetId( graphicalLayoutMatcher.GraphicalLayoutKind );

            matcherFamily.UpdatePropertyIfNeed( f => f.GraphicalLayoutId, productInstanceId );
            matcherFamily.UpdatePropertyIfNeed( f => f.SerialNumberInViewTemplate, index );
            UpdateGraphicalLayoutInstanceNameIfNeeded( productInstanceId, graphicalLayoutMatcher.GraphicalLayoutInstanceName );

            for( int filterIndex = 0; filterIndex < graphicalLayoutMatcher.OrderedInstanceFilters.Count; filterIndex++ )
            {
                var instanceFilter = graphicalLayoutMatcher.OrderedInstanceFilters[filterIndex];
                UpdateInstanceFilter( instanceFilter, matcherFamily.Id, filterIndex );
            }
        }

        /// <summary>
        /// Written filters point up to their owner: the instance filter stores its matcher's id,
        /// and its family filters store this instance filter's id.
        /// </summary>
        private void UpdateInstanceFilter( DwgViewTemplateInstanceFilter instanceFilter, FamilyId graphicalLayoutMatcherId, int instanceFilterIndex )
        {
            var instanceFilterFamily = _currentInstanceFilters.GetOrAddFamily( instanceFilter.Id );

            instanceFilterFamily.UpdatePropertyIfNeed( f => f.Name, instanceFilter.Name );
            instanceFilterFamily.UpdatePropertyIfNeed( f => f.GraphicalLayoutMatcherId, graphicalLayoutMatcherId.AsUntyped() );
            instanceFilterFamily.UpdatePropertyIfNeed( f => f.SerialNumberInGraphicalLayoutMatcher, instanceFilterIndex );

            // Property filters can reference a further instance filter. These are queued instead
            // of written in place, so all direct family filters are finished first.
            var recursiveFiltersForUpdate = new Queue<RecursiveFilter>();
            for( int i = 0; i < instanceFilter.OrderedFamilyFilters.Count; i++ )
            {
                var familyFilter = instanceFilter.OrderedFamilyFilters[i];
                UpdateFamilyFilter( familyFilter, instanceFilterFamily.Id, i, recursiveFiltersForUpdate );
            }

            // Processing a queued filter can enqueue more. For example, property filter P1 queues
            // F1; F1's family filter has P2, which queues F2; the loop ends after F2 once the
            // queue is empty.
            while( recursiveFiltersForUpdate.Any() )
            {
                var (propertyFilterFamilyId, filter) = recursiveFiltersForUpdate.Dequeue();
                UpdateFilterByReferencedObject( filter, propertyFilterFamilyId, recursiveFiltersForUpdate );
            }
        }

        /// <summary>
        /// Shared by direct family filters and by those inside filters by referenced object.
        /// instanceFilterId is the owner in either case, and index is the position within that
        /// owner.
        /// </summary>
        private void UpdateFamilyFilter( DwgViewTemplateFamilyFilter familyFilter, FamilyId instanceFilterId, int index, Queue<RecursiveFilter> recursiveFiltersForUpdate )
        {
            var familyFilterFamily = _currentFamilyFilters.GetOrAddFamily( familyFilter.Id );

            familyFilterFamily.UpdatePropertyIfNeed( f => f.OwningInstanceFilterId, instanceFilterId.AsUntyped() );
            familyFilterFamily.UpdatePropertyIfNeed( f => f.SelectedFamilyFacadeId, familyFilter.FacadeId );
            familyFilterFamily.UpdateEnumPropertyIfNeed( f => f.FamilyCondition, familyFilter.Condition );

            // Location and level come from the same FamilyLocation value but are stored as two
            // separate properties.
            familyFilterFamily.UpdateEnumPropertyIfNeed( f => f.FamilyLocation, familyFilter.FamilyLocation.Location );
            familyFilterFamily.UpdateEnumPropertyIfNeed( f => f.AbsenceFamilyLocation, familyFilter.AbsenceFamilyLocation );
            familyFilterFamily.UpdatePropertyIfNeed( f => f.FamilyLocationLevel, familyFilter.FamilyLocation.Level );

            familyFilterFamily.UpdatePropertyIfNeed( f => f.SerialNumberInInstanceFilter, index );

            // Property filters are written in enumeration order and get no serial number.
            foreach( var propertyFilter in familyFilter.DwgViewTemplatePropertyFilters )
                UpdatePropertyFilter( propertyFilter, familyFilterFamily.Id, recursiveFiltersForUpdate );
        }

        /// <summary>
        /// Stores the owning family filter id, field id, expression and condition list on the
        /// property filter family.
        /// </summary>
        private void UpdatePropertyFilter( DwgViewTemplatePropertyFilter propertyFilter, FamilyId familyFilterId, Queue<RecursiveFilter> recursiveFiltersForUpdate )
        {
            var propertyFilterFamily = _currentPropertyFilters.GetOrAddFamily( propertyFilter.Id );

            propertyFilterFamily.UpdatePropertyIfNeed( f => f.OwningFamilyFilterId, familyFilterId.AsUntyped() );
            propertyFilterFamily.UpdatePropertyIfNeed( f => f.PropertyId, propertyFilter.FieldId );
            propertyFilterFamily.UpdatePropertyIfNeed( f => f.Expression, propertyFilter.FormatString );

            propertyFilterFamily.UpdateListPropertyIfNeed( f => f.PropertyFilterConditions, propertyFilter.Conditions );

            // The nested filter is only queued here; it is written when the queue loop in
            // UpdateInstanceFilter reaches it.
            if( propertyFilter.FilterByReferencedObject.HasValue )
                recursiveFiltersForUpdate.Enqueue( new RecursiveFilter( propertyFilterFamily.Id, propertyFilter.FilterByReferencedObject.Value ) );
        }

        /// <summary>
        /// Records the property filter that references this filter, then writes its family filters.
        /// Any further nested filters are added to the same queue.
        /// </summary>
        private void UpdateFilterByReferencedObject( DwgViewTemplateInstanceFilter filter, FamilyId propertyFilterFamilyId, Queue<RecursiveFilter> recursiveFiltersToUpdate )
        {
            var filterByReferenceFamily = _currentFiltersByReferenceObject.GetOrAddFamily( filter.Id );

            filterByReferenceFamily.UpdatePropertyIfNeed( p => p.Name, filter.Name );
            filterByReferenceFamily.UpdatePropertyIfNeed( f => f.FilterByPropertyId, propertyFilterFamilyId );

            for( int i = 0; i < filter.OrderedFamilyFilters.Count; i++ )
            {
                var familyFilter = filter.OrderedFamilyFilters[i];
                UpdateFamilyFilter( familyFilter, filterByReferenceFamily.Id, i, recursiveFiltersToUpdate );
            }
        }

        /// <summary>
        /// The name is set on the nested product's IProductName, looked up by instance id among the
        /// view template's nested instances.
        /// </summary>
        private void UpdateGraphicalLayoutInstanceNameIfNeeded( ProductInstanceId layoutInstanceId, string name )
        {
            var productInstance = _viewTemplateProduct
                .NestedInstances
                .FirstOrDefault( instance => instance.Id == layoutInstanceId );

            // An id that is not found among the nested instances leaves the name unchanged without
            // any error.
            if( productInstance is null )
                return;

            // Eldeza.ModelsRepository.BasicData's product name is always locked on an instance: the layout instance is named by its
            // product's name, which Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder's template builder reads through the instance.
            productInstance.Product
                .GetPredefinedFamilyOrThrow<IProductName>()
                .UpdatePropertyIfNeed( a => a.Name, name );
        }

        /// <summary>
        /// Removes the matcher's layout instance from the product. Then, in every model view, it
        /// removes graphic symbols whose hidden object id equals that layout id, and leaders whose
        /// bound product instance id equals it.
        /// </summary>
        private static void RemoveLayoutInstanceWithLinkedFamilies( ProductPredefinedFamily<IDwgViewTemplateGraphicalLayoutMatcher> layoutMatcher, IProduct product )
        {
            var layoutId = layoutMatcher.Facade().GraphicalLayoutId;
            product.RemoveProductInstance( layoutId.DataObjectId );

            foreach( var view in product.ModelViews )
            {
                RemoveViewFamilies<IGraphicSymbol>(
                    view,
                    view.GetPredefinedFamilies<IGraphicSymbol>(),
                    family => family.Facade().HiddenObjectId == layoutId );

                RemoveViewFamilies<ILeaderBase>(
                    view,
                    view.GetPredefinedFamilies<ILeaderBase>(),
                    family => family.Facade().IdOfBoundProductInstance == layoutId );
            }
        }

        /// <summary>
        /// Removes from the view each family in the given sequence that the predicate selects; the
        /// others stay.
        /// </summary>
        private static void RemoveViewFamilies<T>(
            IProductView view,
            IEnumerable<ViewPredefinedFamily<T>> families,
            Predicate<ViewPredefinedFamily<T>> predicate )
            where T : class, IPredefinedFamilyFacade
        {
            foreach( var family in families )
            {
                if( predicate( family ) )
                    view.RemoveFamily( family );
            }
        }
    }
}
