/*
 * Converts a view-template filter tree to DTOs and back. The tree has three levels: an instance
 * filter holds family filters, each family filter holds property filters, and a property filter
 * may hold a nested instance filter. Each public entry point makes its own work queue and converts
 * only the direct hierarchy. Every property filter that has a nested instance filter is put on the
 * queue, and a loop then takes items off until the queue is empty, so each nesting level is
 * handled in a later pass rather than by deeper recursion. On import, a DTO missing a required
 * field throws DtoWasNotInitException. Items whose facade or property is absent from the supplied
 * facade data, or whose conditions fail to convert, are dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Clipboard.Dto;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
internal sealed class DwgViewTemplateDtoConverter : IDwgViewTemplateDtoConverter
{
    /// <summary>
    /// Facade ids are stored in the DTO as strings; both directions go through this one converter
    /// so exported ids can be read back.
    /// </summary>
    private readonly IDtoConverter< FamilyFacadeId, string > _facadeIdConverter;
    private readonly IDtoConverter< DataValueFieldId, DtoDataValueFieldId > _propertyIdConverter;
    private readonly IClipboardDtoConverter< PropertyFilterCondition, PropertyFilterConditionDto > _conditionConverter;
    private readonly IPropertyFilterExpressionConverter< DwgViewTemplatePropertyFilter > _filterExpressionConverter;
    private readonly IConcurrentTemplateConfigurationTreeItemValidator _validator;

    public DwgViewTemplateDtoConverter( IConcurrentTypeDefinitionSchema definitionSchema,
        IClipboardDtoConverter< PropertyFilterCondition, PropertyFilterConditionDto > conditionConverter,
        IPropertyFilterExpressionConverter< DwgViewTemplatePropertyFilter > filterExpressionConverter,
        IConcurrentTemplateConfigurationTreeItemValidator validator )
    {
        Guard.ThrowIf.Argument.IsNull( validator );
        Guard.ThrowIf.Argument.IsNull( filterExpressionConverter );
        Guard.ThrowIf.Argument.IsNull( conditionConverter );
        Guard.ThrowIf.Argument.IsNull( definitionSchema );

        // Both id converters are resolved once here and reused by every later conversion.
        _facadeIdConverter = definitionSchema.GetConverterOrThrow< FamilyFacadeId, string >();
        _propertyIdConverter = definitionSchema.GetConverterOrThrow< DataValueFieldId, DtoDataValueFieldId >();
        _conditionConverter = conditionConverter;
        _filterExpressionConverter = filterExpressionConverter;
        _validator = validator;
    }

    public InstanceFilterTreeItemDto ToInstanceFilterDto( InstanceFilterTreeItem instanceFilterTreeItem )
    {
        Guard.ThrowIf.Argument.IsNull( instanceFilterTreeItem );

        // The method group binds to the private two-argument overload, which matches the Func
        // taking the item and the queue; ToDto then fills in any nested filters that overload
        // queued.
        return ToDto( instanceFilterTreeItem, ToInstanceFilterDto );
    }

    public FamilyFilterTreeItemDto ToFamilyFilterDto( FamilyFilterTreeItemBase familyFilterTreeItem )
    {
        Guard.ThrowIf.Argument.IsNull( familyFilterTreeItem );

        return ToDto( familyFilterTreeItem, ToFamilyFilterDto );
    }

    public PropertyFilterTreeItemDto ToPropertyFilterDto( PropertyFilterTreeItem propertyFilterTreeItem )
    {
        Guard.ThrowIf.Argument.IsNull( propertyFilterTreeItem );

        return ToDto( propertyFilterTreeItem, ToPropertyFilterDto );
    }

    /// <summary>
    /// The private overload called here returns true whenever it does not throw, so a false result
    /// is not expected from this entry point.
    /// </summary>
    public bool TryGetInstanceFilterFromDto( InstanceFilterTreeItemDto instanceItemDto, IActualFamilyFacadesData familyFacadesData,
        IDwgViewTemplateTreeItem parent, [ MaybeNullWhen( false ) ] out InstanceFilterTreeItem instanceTreeItem )
    {
        Guard.ThrowIf.Argument.IsNull( parent );
        Guard.ThrowIf.Argument.IsNull( familyFacadesData );
        Guard.ThrowIf.Argument.IsNull( instanceItemDto );

        var propertiesWithNestedFilters = new Queue< PropertyFilterWithNestedFilter >();
        if ( TryGetInstanceFilterFromDto( instanceItemDto, familyFacadesData, parent, propertiesWithNestedFilters,
                out instanceTreeItem ) == false )
        {
            return false;
        }

        // Nested instance filters are converted only after the top-level item and all its direct
        // children exist, because each queued entry needs its finished property tree item as the
        // parent.
        ConvertPropertyFiltersWithNestedFilters( propertiesWithNestedFilters, familyFacadesData );
        return true;
    }

    public bool TryGetFamilyFilterFromDto( FamilyFilterTreeItemDto familyItemDto, IActualFamilyFacadesData familyFacadesData,
        InstanceFilterTreeItem parent, [ MaybeNullWhen( false ) ] out FamilyFilterTreeItemBase familyTreeItem )
    {
        Guard.ThrowIf.Argument.IsNull( parent );
        Guard.ThrowIf.Argument.IsNull( familyFacadesData );
        Guard.ThrowIf.Argument.IsNull( familyItemDto );

        var propertiesWithNestedFilters = new Queue< PropertyFilterWithNestedFilter >();
        if ( TryGetFamilyFilterFromDto( familyItemDto, familyFacadesData, parent, propertiesWithNestedFilters,
                out familyTreeItem ) == false )
        {
            return false;
        }

        ConvertPropertyFiltersWithNestedFilters( propertiesWithNestedFilters, familyFacadesData );
        return true;
    }

    public bool TryGetPropertyFilterFromDto( PropertyFilterTreeItemDto propertyItemDto, IActualFamilyFacadesData familyFacadesData,
        FamilyFilterTreeItemBase parent, [ MaybeNullWhen( false ) ] out PropertyFilterTreeItem propertyTreeItem )
    {
        Guard.ThrowIf.Argument.IsNull( parent );
        Guard.ThrowIf.Argument.IsNull( familyFacadesData );
        Guard.ThrowIf.Argument.IsNull( propertyItemDto );

        var propertiesWithNestedFilters = new Queue< PropertyFilterWithNestedFilter >();
        // Unlike the other entry points, the direct conversion here does not need the facade data;
        // it is used only for the nested instance filters converted afterwards.
        if ( TryGetPropertyFilterFromDto( propertyItemDto, parent, propertiesWithNestedFilters,
                out propertyTreeItem ) == false )
        {
            return false;
        }

        ConvertPropertyFiltersWithNestedFilters( propertiesWithNestedFilters, familyFacadesData );
        return true;
    }

    /// <summary>
    /// Works through the queue in first-in, first-out order, and each dequeued DTO may add more
    /// entries. For example, property P1 nests instance I1, whose family has property P2 nesting
    /// I2. The queue [P1→I1] builds I1 and enqueues P2→I2, then the next pass builds I2 and
    /// attaches it to P2.
    /// </summary>
    private void ConvertPropertyFiltersWithNestedFilters( Queue< PropertyFilterWithNestedFilter > propertiesWithNestedFilters,
        IActualFamilyFacadesData familyFacadesData )
    {
        while ( propertiesWithNestedFilters.Any() )
        {
            var (propertyTreeItem, instanceItemDto) = propertiesWithNestedFilters.Dequeue();
            if ( TryGetInstanceFilterFromDto( instanceItemDto, familyFacadesData, propertyTreeItem, propertiesWithNestedFilters,
                    out var instanceTreeItem ) )
            {
                // The instance item already received the property as its parent in its
                // constructor; this call also places it in the property's children.
                propertyTreeItem.AddItem( instanceTreeItem );
            }
        }
    }

    /// <summary>
    /// Produces the top-level DTO first, then takes queued entries until none remain. Each
    /// conversion may queue deeper nested filters for later passes.
    /// </summary>
    private TDto ToDto< TDto, TItem >( TItem treeItem, Func< TItem, Queue< PropertyFilterDtoWithNestedFilter >, TDto > toDtoFunc )
    {
        var nestedFiltersOfProperties = new Queue< PropertyFilterDtoWithNestedFilter >();
        var instanceFilterTreeItemDto = toDtoFunc( treeItem, nestedFiltersOfProperties );

        while ( nestedFiltersOfProperties.Any() )
        {
            var (propertyDto, filter) = nestedFiltersOfProperties.Dequeue();
            var instanceDto = ToInstanceFilterDto( filter, nestedFiltersOfProperties );
            // Fills in the link that ToPropertyFilterDto left empty on a property DTO already
            // placed in the returned tree.
            propertyDto.FilterByReferencedObject = instanceDto;
        }

        return instanceFilterTreeItemDto;
    }

    private InstanceFilterTreeItemDto ToInstanceFilterDto( InstanceFilterTreeItem instanceFilterTreeItem,
        Queue< PropertyFilterDtoWithNestedFilter > propertiesWithNestedFilters )
    {
        // Family filter DTOs keep the order of TypedChildren.
        return new()
        {
            FilterName = instanceFilterTreeItem.FilterName, FamilyFilters = instanceFilterTreeItem.TypedChildren
                .Select( child => ToFamilyFilterDto( child, propertiesWithNestedFilters ) ).ToList()
        };
    }

    private FamilyFilterTreeItemDto ToFamilyFilterDto( FamilyFilterTreeItemBase familyFilterTreeItem,
        Queue< PropertyFilterDtoWithNestedFilter > propertiesWithNestedFilters )
    {
        // Enums are written as plain ints and read back by casts in TryGetFamilyFilterFromDto, so
        // the numeric values of their members define the stored format.
        return new()
        {
            FacadeId = _facadeIdConverter.ToDto( familyFilterTreeItem.FacadeId ),
            FilterByFamilyCondition = ( int )familyFilterTreeItem.Condition, FamilyLocation = ( int )familyFilterTreeItem.FamilyLocation,
            FamilyLocationLevel = familyFilterTreeItem.FamilyLocationLevel,
            AbsenceFamilyLocation = ( int )familyFilterTreeItem.AbsenceFamilyLocation,
            FilterRequirement = ( int )GetFilterRequirement( familyFilterTreeItem ),
            PropertyFilters = familyFilterTreeItem.TypedChildren.Select( child => ToPropertyFilterDto( child, propertiesWithNestedFilters ) )
                .ToList()
        };
    }

    /// <summary>
    /// Inverse of GetNewTreeItem: each of the three family filter subclasses maps to one
    /// FilterRequirement, and any other subclass throws.
    /// </summary>
    private FilterRequirement GetFilterRequirement( FamilyFilterTreeItemBase value )
    {
        return value switch
        {
            FamilyFilterTreeItem => FilterRequirement.NotRequired,
            ForbiddenFamilyFilterTreeItem => FilterRequirement.Forbidden,
            ObligatoryFamilyFilterTreeItem => FilterRequirement.Obligatory,
            _ => throw new ArgumentOutOfRangeException( nameof( value ) )
        };
    }

    private PropertyFilterTreeItemDto ToPropertyFilterDto( PropertyFilterTreeItem propertyFilterTreeItem,
        Queue< PropertyFilterDtoWithNestedFilter > propertiesWithNestedFilters )
    {
        var result = new PropertyFilterTreeItemDto
        {
            PropertyId = _propertyIdConverter.ToDto( propertyFilterTreeItem.PropertyId ),
            FormatString = propertyFilterTreeItem.PropertyFilterData.Expression.FormatString,
            Conditions = propertyFilterTreeItem.PropertyFilterData.Expression.Conditions.ToList( condition => _conditionConverter.ToDto( condition, null ) )
        };

        // The nested instance filter is not converted here; the pair is queued so ToDto sets
        // FilterByReferencedObject later, which keeps the conversion depth fixed.
        if ( propertyFilterTreeItem.TryGetChildFilter( out var instanceFilterTreeItem ) )
        {
            propertiesWithNestedFilters.Enqueue( new PropertyFilterDtoWithNestedFilter( result, instanceFilterTreeItem ) );
        }

        return result;
    }

    private bool TryGetInstanceFilterFromDto( InstanceFilterTreeItemDto instanceItemDto, IActualFamilyFacadesData familyFacadesData,
        IDwgViewTemplateTreeItem parent, Queue< PropertyFilterWithNestedFilter > propertiesWithNestedFilters,
        [ MaybeNullWhen( false ) ] out InstanceFilterTreeItem instanceTreeItem )
    {
        // Missing required fields throw, because a badly formed DTO is an error; data that is
        // missing from the current facades only causes an item to be skipped.
        if ( instanceItemDto.FilterName == null )
        {
            throw new DtoWasNotInitException( $"{instanceItemDto.GetType().Name}.{nameof( InstanceFilterTreeItemDto.FilterName )}" );
        }

        if ( instanceItemDto.FamilyFilters == null )
        {
            throw new DtoWasNotInitException( $"{instanceItemDto.GetType().Name}.{nameof( InstanceFilterTreeItemDto.FamilyFilters )}" );
        }

        // The instance item is created before its children so each family filter can be built with
        // it as the parent.
        var treeItem = new InstanceFilterTreeItem( null, instanceItemDto.FilterName, parent );
        foreach ( var familyFilterDto in instanceItemDto.FamilyFilters.ToReadOnly() )
        {
            // A family filter that cannot be converted is left out, and the remaining ones are
            // still added.
            if ( TryGetFamilyFilterFromDto( familyFilterDto, familyFacadesData, treeItem, propertiesWithNestedFilters, out var familyTreeItem ) )
            {
                treeItem.AddItem( familyTreeItem );
            }
        }

        instanceTreeItem = treeItem;
        return true;
    }

    private bool TryGetFamilyFilterFromDto( FamilyFilterTreeItemDto familyItemDto, IActualFamilyFacadesData familyFacadesData,
        InstanceFilterTreeItem parent, Queue< PropertyFilterWithNestedFilter > propertiesWithNestedFilters,
        [ MaybeNullWhen( false ) ] out FamilyFilterTreeItemBase familyTreeItem )
    {
        if ( familyItemDto.FacadeId == null )
        {
            throw new DtoWasNotInitException( $"{familyItemDto.GetType().Name}.{nameof( FamilyFilterTreeItemDto.FacadeId )}" );
        }

        if ( familyItemDto.PropertyFilters == null )
        {
            throw new DtoWasNotInitException( $"{familyItemDto.GetType().Name}.{nameof( FamilyFilterTreeItemDto.PropertyFilters )}" );
        }

        var id = _facadeIdConverter.FromDto( familyItemDto.FacadeId );
        // If the facade is not in the supplied data, the whole family filter, including its
        // property filters and their nested filters, is dropped.
        if ( familyFacadesData.TryGetFacadeData( id, out var facadeData ) == false )
        {
            familyTreeItem = null;
            return false;
        }

        // An unknown FilterRequirement value throws in GetNewTreeItem. The other casts from int do
        // not check their range, so an undefined number becomes an undefined enum value.
        var treeItem = GetNewTreeItem( ( FilterRequirement )familyItemDto.FilterRequirement, facadeData, parent );
        treeItem.Condition = ( FilterByFamilyCondition )familyItemDto.FilterByFamilyCondition;
        treeItem.FamilyLocation = ( FamilyLocation )familyItemDto.FamilyLocation;
        treeItem.FamilyLocationLevel = familyItemDto.FamilyLocationLevel;
        treeItem.AbsenceFamilyLocation = ( AbsenceFamilyLocation )familyItemDto.AbsenceFamilyLocation;
        foreach ( var propertyFilterDto in familyItemDto.PropertyFilters.ToReadOnly() )
        {
            if ( TryGetPropertyFilterFromDto( propertyFilterDto, treeItem, propertiesWithNestedFilters, out var propertyTreeItem ) )
            {
                treeItem.AddItem( propertyTreeItem );
            }
        }

        familyTreeItem = treeItem;
        return true;
    }

    /// <summary>
    /// Creates the family filter subclass that matches the stored requirement; this is the reverse
    /// of GetFilterRequirement, so the export and import mappings must change together.
    /// </summary>
    private FamilyFilterTreeItemBase GetNewTreeItem( FilterRequirement filterRequirement, IFamilyFacadeData facadeData, InstanceFilterTreeItem parent )
    {
        return filterRequirement switch
        {
            FilterRequirement.NotRequired => new FamilyFilterTreeItem( null, facadeData, parent, _validator ),
            FilterRequirement.Obligatory => new ObligatoryFamilyFilterTreeItem( null, facadeData, parent, _validator ),
            FilterRequirement.Forbidden => new ForbiddenFamilyFilterTreeItem( null, facadeData, parent, _validator ),
            _ => throw new ArgumentOutOfRangeException( nameof( filterRequirement ), filterRequirement, null )
        };
    }

    private bool TryGetPropertyFilterFromDto( PropertyFilterTreeItemDto propertyFilterDto, FamilyFilterTreeItemBase parent,
        Queue< PropertyFilterWithNestedFilter > propertiesWithNestedFilters, [ MaybeNullWhen( false ) ] out PropertyFilterTreeItem propertyTreeItem )
    {
        if ( propertyFilterDto.PropertyId == null )
        {
            throw new DtoWasNotInitException( $"{propertyFilterDto.GetType().Name}.{nameof( PropertyFilterTreeItemDto.PropertyId )}" );
        }

        if ( propertyFilterDto.FormatString == null )
        {
            throw new DtoWasNotInitException( $"{propertyFilterDto.GetType().Name}.{nameof( PropertyFilterTreeItemDto.FormatString )}" );
        }

        if ( propertyFilterDto.Conditions == null )
        {
            throw new DtoWasNotInitException( $"{propertyFilterDto.GetType().Name}.{nameof( PropertyFilterTreeItemDto.Conditions )}" );
        }

        var propertyId = _propertyIdConverter.FromDto( propertyFilterDto.PropertyId );
        // The property must be among the parent facade's properties; if more than one has the same
        // id, the first match is used.
        var propertyData = parent.FacadeData.Properties.FirstOrDefault( p => p.Id == propertyId );
        if ( propertyData == null )
        {
            propertyTreeItem = null;
            return false;
        }

        // Conditions are all-or-nothing: if any single condition fails, the whole property filter
        // is dropped.
        if ( TryGetConditionsFromDto( propertyFilterDto.Conditions, out var conditions ) == false )
        {
            propertyTreeItem = null;
            return false;
        }

        // The filter is created without a nested instance filter. Any nested filter is attached
        // later as a child tree item by ConvertPropertyFiltersWithNestedFilters.
        var filter = new DwgViewTemplatePropertyFilter( null, propertyId, propertyFilterDto.FormatString, conditions,
            Optional< DwgViewTemplateInstanceFilter >.None );
        var treeItem = new PropertyFilterTreeItem( filter, propertyData, parent, _filterExpressionConverter );
        if ( propertyFilterDto.FilterByReferencedObject != null )
        {
            // Queued here but built only after the whole current hierarchy is finished, so the
            // finished treeItem can serve as its parent.
            propertiesWithNestedFilters.Enqueue( new PropertyFilterWithNestedFilter( treeItem, propertyFilterDto.FilterByReferencedObject ) );
        }

        propertyTreeItem = treeItem;
        return true;
    }

    /// <summary>
    /// Returns on the first failure and discards everything built so far. For example, with three
    /// condition DTOs, a failure on the second gives false and a default list, even though the
    /// first converted.
    /// </summary>
    private bool TryGetConditionsFromDto( List< PropertyFilterConditionDto > conditionsDtos,
        out ConstantList< PropertyFilterCondition > conditions )
    {
        // The builder is sized to the DTO count, because a successful run adds exactly one
        // condition for each DTO.
        var builder = ConstantList.CreateBuilder< PropertyFilterCondition >( conditionsDtos.Count );
        foreach ( var dto in conditionsDtos )
        {
            if ( _conditionConverter.TryFromDto( dto, null, out var condition ) == false )
            {
                conditions = default;
                return false;
            }

            builder.Add( condition );
        }

        conditions = builder.MoveToConstant();
        return true;
    }

    /// <summary>
    /// Export queue entry: a property DTO that is still waiting for its nested filter, paired with
    /// the tree item to convert into it.
    /// </summary>
    private readonly record struct PropertyFilterDtoWithNestedFilter( PropertyFilterTreeItemDto PropertyDto,
        InstanceFilterTreeItem NestedInstanceFilter );

    /// <summary>
    /// Import queue entry: an already built property tree item paired with the DTO of the instance
    /// filter to build under it.
    /// </summary>
    private readonly record struct PropertyFilterWithNestedFilter( PropertyFilterTreeItem PropertyFilter,
        InstanceFilterTreeItemDto NestedInstanceFilterDto );
}
