/*
 * Converts IFC mapping profile tree items into serializable DTOs and rebuilds tree items from
 * those DTOs. The ToDto methods walk the tree depth-first. Instance filters nested under property
 * filters are not converted inline: they are put in a queue and converted after the outer item,
 * level by level, until the queue is empty. The TryFromDto methods work the other way. They create
 * each tree item through the factory under a parent of the expected tree item type. Required DTO
 * fields that are null throw DtoWasNotInitException through GetRequired. Unknown facades, unknown
 * properties or unconvertible conditions make only that item be skipped, and its method returns
 * false. Nested instance filter DTOs found while rebuilding are queued with their property filter
 * tree item and attached by ConvertNestedFilters once the top-level item has been built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class IfcMappingProfileDtoConverter : IIfcMappingProfileDtoConverter
{
	/// <summary>
	/// Converts facade ids to and from the string form stored in DTOs; taken from the definition
	/// schema in the constructor, like the other two id converters.
	/// </summary>
	private readonly IDtoConverter<FamilyFacadeId, string> _facadeIdConverter;

	/// <summary>
	/// Converts property ids in both directions; FromDto results are compared with tree item and
	/// facade property ids to find matching children.
	/// </summary>
	private readonly IDtoConverter<DataValueFieldId, DtoDataValueFieldId> _propertyIdConverter;

	/// <summary>
	/// Used only when rebuilding property translation rules, to turn the stored type definition id
	/// back into a TypeDefinitionId.
	/// </summary>
	private readonly IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId> _typeDefinitionIdConverter;

	/// <summary>
	/// Created here rather than injected; used only by FromImportMaskDto.
	/// </summary>
	private readonly DtoIfcMappingImportMaskDependencyConverter _importMaskDependencyConverter = new DtoIfcMappingImportMaskDependencyConverter();

	/// <summary>
	/// Created here rather than injected; used only by FromExportMaskDto.
	/// </summary>
	private readonly DtoIfcMappingExportMaskDependencyConverter _exportMaskDependencyConverter = new DtoIfcMappingExportMaskDependencyConverter();

	/// <summary>
	/// Converts filter conditions in both directions; TryGetConditions relies on its TryFromDto
	/// result to reject a whole property filter.
	/// </summary>
	private readonly IIfcMappingPropertyFilterConditionDtoConverter _conditionConverter;

	/// <summary>
	/// Creates every tree item built on the FromDto paths, each from its intended parent.
	/// </summary>
	private readonly IConcurrentIfcMappingProfileTreeItemFactory _treeItemFactory;

	/// <summary>
	/// The null guards run before the schema lookups, so a null schema is reported as an argument
	/// error rather than failing inside GetConverterOrThrow.
	/// </summary>
	public IfcMappingProfileDtoConverter(IConcurrentTypeDefinitionSchema definitionSchema, IIfcMappingPropertyFilterConditionDtoConverter conditionConverter, IConcurrentIfcMappingProfileTreeItemFactory treeItemFactory)
	{
		Guard.ThrowIf.Argument.IsNull(treeItemFactory, "treeItemFactory");
		Guard.ThrowIf.Argument.IsNull(conditionConverter, "conditionConverter");
		Guard.ThrowIf.Argument.IsNull(definitionSchema, "definitionSchema");
		_facadeIdConverter = definitionSchema.GetConverterOrThrow<FamilyFacadeId, string>();
		_propertyIdConverter = definitionSchema.GetConverterOrThrow<DataValueFieldId, DtoDataValueFieldId>();
		_typeDefinitionIdConverter = definitionSchema.GetConverterOrThrow<TypeDefinitionId, DtoTypeDefinitionId>();
		_conditionConverter = conditionConverter;
		_treeItemFactory = treeItemFactory;
	}

	public IfcMappingProfileClassTranslationRuleTreeItemDto ToDto(IfcMappingProfileClassTranslationRuleTreeItem value)
	{
		Guard.ThrowIf.Argument.IsNull(value, "value");
		// Routed through CompleteNestedFilterDtos so that instance filters nested under property
		// filters anywhere below this rule are converted as well.
		return CompleteNestedFilterDtos(value, (IfcMappingProfileClassTranslationRuleTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters) => ToClassTranslationRuleDto(value, nestedFilters));
	}

	public IfcMappingProfileInstanceFilterTreeItemDto ToDto(IfcMappingProfileInstanceFilterTreeItem value)
	{
		Guard.ThrowIf.Argument.IsNull(value, "value");
		return CompleteNestedFilterDtos(value, (IfcMappingProfileInstanceFilterTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters) => ToInstanceFilterDto(value, nestedFilters));
	}

	public IfcMappingProfileFamilyFilterTreeItemDto ToDto(IfcMappingProfileFamilyFilterTreeItem value)
	{
		Guard.ThrowIf.Argument.IsNull(value, "value");
		return CompleteNestedFilterDtos(value, (IfcMappingProfileFamilyFilterTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters) => ToFamilyFilterDto(value, nestedFilters));
	}

	public IfcMappingProfilePropertyFilterTreeItemDto ToDto(IfcMappingProfilePropertyFilterTreeItem value)
	{
		Guard.ThrowIf.Argument.IsNull(value, "value");
		return CompleteNestedFilterDtos(value, (IfcMappingProfilePropertyFilterTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters) => ToPropertyFilterDto(value, nestedFilters));
	}

	public IfcMappingProfileInstanceTranslationRuleTreeItemDto ToDto(IfcMappingProfileInstanceTranslationRuleTreeItem value)
	{
		Guard.ThrowIf.Argument.IsNull(value, "value");
		// Translation rule branches hold no property filters, so they need no nested-filter queue
		// and convert directly.
		return ToInstanceTranslationRuleDto(value);
	}

	public IfcMappingProfileFamilyTranslationRuleTreeItemDto ToDto(IfcMappingProfileFamilyTranslationRuleTreeItem value)
	{
		Guard.ThrowIf.Argument.IsNull(value, "value");
		return ToFamilyTranslationRuleDto(value);
	}

	public IfcMappingProfilePropertyTranslationRuleTreeItemDto ToDto(IfcMappingProfilePropertyTranslationRuleTreeItem value)
	{
		Guard.ThrowIf.Argument.IsNull(value, "value");
		return ToPropertyTranslationRuleDto(value);
	}

	public bool TryFromDto(IfcMappingProfileClassTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfileClassTranslationRuleTreeItem? value)
	{
		Guard.ThrowIf.Argument.IsNull(dto, "dto");
		Guard.ThrowIf.Argument.IsNull(familyFacadesData, "familyFacadesData");
		Guard.ThrowIf.Argument.IsNull(parent, "parent");
		// Collects nested instance filter DTOs found while building the tree; they are converted
		// only after the top-level item exists, and only if building it succeeded.
		Queue<PropertyFilterWithNestedFilter> nestedFilters = new Queue<PropertyFilterWithNestedFilter>();
		if (!TryFromClassTranslationRuleDto(dto, familyFacadesData, parent, nestedFilters, out value))
		{
			// On failure the queued nested filters are discarded and value is null.
			return false;
		}
		ConvertNestedFilters(nestedFilters, familyFacadesData);
		return true;
	}

	public bool TryFromDto(IfcMappingProfileInstanceFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfileInstanceFilterTreeItem? value)
	{
		Guard.ThrowIf.Argument.IsNull(dto, "dto");
		Guard.ThrowIf.Argument.IsNull(familyFacadesData, "familyFacadesData");
		Guard.ThrowIf.Argument.IsNull(parent, "parent");
		Queue<PropertyFilterWithNestedFilter> nestedFilters = new Queue<PropertyFilterWithNestedFilter>();
		if (!TryFromInstanceFilterDto(dto, familyFacadesData, parent, nestedFilters, out value))
		{
			return false;
		}
		ConvertNestedFilters(nestedFilters, familyFacadesData);
		return true;
	}

	public bool TryFromDto(IfcMappingProfileFamilyFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfileFamilyFilterTreeItem? value)
	{
		Guard.ThrowIf.Argument.IsNull(dto, "dto");
		Guard.ThrowIf.Argument.IsNull(familyFacadesData, "familyFacadesData");
		Guard.ThrowIf.Argument.IsNull(parent, "parent");
		Queue<PropertyFilterWithNestedFilter> nestedFilters = new Queue<PropertyFilterWithNestedFilter>();
		if (!TryFromFamilyFilterDto(dto, familyFacadesData, parent, nestedFilters, out value))
		{
			return false;
		}
		ConvertNestedFilters(nestedFilters, familyFacadesData);
		return true;
	}

	public bool TryFromDto(IfcMappingProfilePropertyFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfilePropertyFilterTreeItem? value)
	{
		Guard.ThrowIf.Argument.IsNull(dto, "dto");
		Guard.ThrowIf.Argument.IsNull(familyFacadesData, "familyFacadesData");
		Guard.ThrowIf.Argument.IsNull(parent, "parent");
		Queue<PropertyFilterWithNestedFilter> nestedFilters = new Queue<PropertyFilterWithNestedFilter>();
		// The property filter path takes its facade from the parent family filter, so
		// familyFacadesData is only needed for the nested filters converted afterwards.
		if (!TryFromPropertyFilterDto(dto, parent, nestedFilters, out value))
		{
			return false;
		}
		ConvertNestedFilters(nestedFilters, familyFacadesData);
		return true;
	}

	public bool TryFromDto(IfcMappingProfileInstanceTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfileInstanceTranslationRuleTreeItem? value)
	{
		Guard.ThrowIf.Argument.IsNull(dto, "dto");
		Guard.ThrowIf.Argument.IsNull(familyFacadesData, "familyFacadesData");
		Guard.ThrowIf.Argument.IsNull(parent, "parent");
		// Translation rules carry no nested instance filters, so no queue is involved.
		return TryFromInstanceTranslationRuleDto(dto, familyFacadesData, parent, out value);
	}

	public bool TryFromDto(IfcMappingProfileFamilyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfileFamilyTranslationRuleTreeItem? value)
	{
		Guard.ThrowIf.Argument.IsNull(dto, "dto");
		Guard.ThrowIf.Argument.IsNull(familyFacadesData, "familyFacadesData");
		Guard.ThrowIf.Argument.IsNull(parent, "parent");
		return TryFromFamilyTranslationRuleDto(dto, familyFacadesData, parent, out value);
	}

	public bool TryFromDto(IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfilePropertyTranslationRuleTreeItem? value)
	{
		Guard.ThrowIf.Argument.IsNull(dto, "dto");
		Guard.ThrowIf.Argument.IsNull(familyFacadesData, "familyFacadesData");
		Guard.ThrowIf.Argument.IsNull(parent, "parent");
		return TryFromPropertyTranslationRuleDto(dto, familyFacadesData, parent, out value);
	}

	/// <summary>
	/// The converter fills the queue with pairs of a property filter DTO and the instance filter
	/// tree item nested under it. The loop then converts each queued instance filter and stores it
	/// in FilterByReferencedObject. Converting it can queue further pairs from its own property
	/// filters, so the loop runs until every depth is done. Example: a property filter P1 with
	/// nested filter N1, whose property filter P2 has nested filter N2. The first pass queues
	/// P1/N1. Dequeuing it converts N1 and queues P2/N2. The next pass converts N2, the queue is
	/// empty, and the method returns.
	/// </summary>
	private TDto CompleteNestedFilterDtos<TItem, TDto>(TItem value, Func<TItem, Queue<PropertyFilterDtoWithNestedFilter>, TDto> converter)
	{
		Queue<PropertyFilterDtoWithNestedFilter> nestedFilters = new Queue<PropertyFilterDtoWithNestedFilter>();
		TDto resultDto = converter(value, nestedFilters);
		while (nestedFilters.Any())
		{
			var (propertyFilterDto, instanceFilterTreeItem) = nestedFilters.Dequeue();
			propertyFilterDto.FilterByReferencedObject = ToInstanceFilterDto(instanceFilterTreeItem, nestedFilters);
		}
		return resultDto;
	}

	/// <summary>
	/// The class is stored by its name only, and TryFromClassTranslationRuleDto resolves it back
	/// from that name. SingleOrDefault yields null when the rule has no instance translation rule
	/// child and throws if it has more than one.
	/// </summary>
	private IfcMappingProfileClassTranslationRuleTreeItemDto ToClassTranslationRuleDto(IfcMappingProfileClassTranslationRuleTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters)
	{
		return new IfcMappingProfileClassTranslationRuleTreeItemDto
		{
			Name = value.ClassTranslationRuleName,
			IfcObjectClass = value.IfcObjectClass.Class.Name,
			InstanceFilters = value.Children.OfType<IfcMappingProfileInstanceFilterTreeItem>().Select((IfcMappingProfileInstanceFilterTreeItem child) => ToInstanceFilterDto(child, nestedFilters)).ToList(),
			InstanceTranslationRule = value.Children.OfType<IfcMappingProfileInstanceTranslationRuleTreeItem>().Select(ToInstanceTranslationRuleDto)
				.SingleOrDefault()
		};
	}

	/// <summary>
	/// Passes the shared queue down, so nested filters found in any family filter below are
	/// collected for later conversion.
	/// </summary>
	private IfcMappingProfileInstanceFilterTreeItemDto ToInstanceFilterDto(IfcMappingProfileInstanceFilterTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters)
	{
		return new IfcMappingProfileInstanceFilterTreeItemDto
		{
			FilterName = value.FilterName,
			FamilyFilters = value.TypedChildren.Select((IfcMappingProfileFamilyFilterTreeItem child) => ToFamilyFilterDto(child, nestedFilters)).ToList()
		};
	}

	/// <summary>
	/// The enum values are written as ints and cast straight back to the same enums in
	/// TryFromFamilyFilterDto.
	/// </summary>
	private IfcMappingProfileFamilyFilterTreeItemDto ToFamilyFilterDto(IfcMappingProfileFamilyFilterTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters)
	{
		return new IfcMappingProfileFamilyFilterTreeItemDto
		{
			FamilyFacadeId = _facadeIdConverter.ToDto(value.FacadeData.FacadeId),
			FilterByFamilyCondition = (int)value.Condition,
			FamilyLocation = (int)value.FamilyLocation,
			FamilyLocationLevel = value.FamilyLocationLevel,
			AbsenceFamilyLocation = (int)value.AbsenceFamilyLocation,
			PropertyFilters = value.TypedChildren.Select((IfcMappingProfilePropertyFilterTreeItem child) => ToPropertyFilterDto(child, nestedFilters)).ToList()
		};
	}

	/// <summary>
	/// FilterByReferencedObject is left unset here; if the tree item has a child instance filter,
	/// the pair is queued and the field is filled later by CompleteNestedFilterDtos.
	/// </summary>
	private IfcMappingProfilePropertyFilterTreeItemDto ToPropertyFilterDto(IfcMappingProfilePropertyFilterTreeItem value, Queue<PropertyFilterDtoWithNestedFilter> nestedFilters)
	{
		IfcMappingProfilePropertyFilterTreeItemDto item = new IfcMappingProfilePropertyFilterTreeItemDto
		{
			PropertyId = _propertyIdConverter.ToDto(value.PropertyId),
			FormatString = value.PropertyFilterData.Expression.FormatString,
			Conditions = value.PropertyFilterData.Expression.Conditions.ToList(_conditionConverter.ToDto)
		};
		if (value.TryGetChildFilter(out IfcMappingProfileInstanceFilterTreeItem? childFilter))
		{
			nestedFilters.Enqueue(new PropertyFilterDtoWithNestedFilter(item, childFilter));
		}
		return item;
	}

	/// <summary>
	/// Converts each item of the instance translation rule in order into a family translation rule
	/// DTO.
	/// </summary>
	private IfcMappingProfileInstanceTranslationRuleTreeItemDto ToInstanceTranslationRuleDto(IfcMappingProfileInstanceTranslationRuleTreeItem value)
	{
		return new IfcMappingProfileInstanceTranslationRuleTreeItemDto
		{
			FamilyTranslationRules = value.Items.Select(ToFamilyTranslationRuleDto).ToList()
		};
	}

	/// <summary>
	/// The facade id is stored as a string through the same converter used for family filters.
	/// </summary>
	private IfcMappingProfileFamilyTranslationRuleTreeItemDto ToFamilyTranslationRuleDto(IfcMappingProfileFamilyTranslationRuleTreeItem value)
	{
		return new IfcMappingProfileFamilyTranslationRuleTreeItemDto
		{
			FamilyFacadeId = _facadeIdConverter.ToDto(value.FacadeId),
			PropertyTranslationRules = value.Items.Select(ToPropertyTranslationRuleDto).ToList()
		};
	}

	/// <summary>
	/// Each queued pair holds a property filter tree item that is already in the rebuilt tree and
	/// the DTO of its nested instance filter. Converting that DTO may queue deeper pairs through
	/// its family filters, and the loop handles them in turn. A nested filter that fails to convert
	/// is dropped without error, and its property filter keeps no nested filter.
	/// </summary>
	private void ConvertNestedFilters(Queue<PropertyFilterWithNestedFilter> nestedFilters, IActualFamilyFacadesData familyFacadesData)
	{
		while (nestedFilters.Any())
		{
			var (parent, nestedFilterDto) = nestedFilters.Dequeue();
			if (TryFromInstanceFilterDto(nestedFilterDto, familyFacadesData, parent, nestedFilters, out IfcMappingProfileInstanceFilterTreeItem value))
			{
				parent.AddItem(value);
			}
		}
	}

	/// <summary>
	/// The parent must be a version tree item; any other parent yields false. The required fields
	/// are then read, so a missing Name, IfcObjectClass or InstanceFilters throws.
	/// </summary>
	private bool TryFromClassTranslationRuleDto(IfcMappingProfileClassTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, Queue<PropertyFilterWithNestedFilter> nestedFilters, [NotNullWhen(true)] out IfcMappingProfileClassTranslationRuleTreeItem? value)
	{
		if (!(parent is IfcMappingProfileVersionTreeItem version))
		{
			value = null;
			return false;
		}
		string name = GetRequired(dto.Name, dto, "Name");
		string ifcObjectClass = GetRequired(dto.IfcObjectClass, dto, "IfcObjectClass");
		List<IfcMappingProfileInstanceFilterTreeItemDto> instanceFilterDtos = GetRequired(dto.InstanceFilters, dto, "InstanceFilters");
		IfcMappingProfileClassTranslationRuleTreeItem translationTreeItem = _treeItemFactory.CreateClassTranslationRuleTreeItem(version);
		translationTreeItem.ClassTranslationRuleName = name;
		// The stored class name is wrapped in an IfcObjectClass and resolved through the new tree
		// item to get the entry it keeps.
		translationTreeItem.IfcObjectClass = translationTreeItem.ResolveIfcClassEntry(new IfcObjectClass(ifcObjectClass));
		foreach (IfcMappingProfileInstanceFilterTreeItemDto item in instanceFilterDtos.ToReadOnly())
		{
			// Instance filters that fail to convert are skipped; the rest keep their DTO order.
			if (TryFromInstanceFilterDto(item, familyFacadesData, translationTreeItem, nestedFilters, out IfcMappingProfileInstanceFilterTreeItem value2))
			{
				AddInstanceFilterBeforeInstanceTranslationRule(translationTreeItem, value2);
			}
		}
		if (dto.InstanceTranslationRule != null)
		{
			// Single throws unless the new rule holds exactly one instance translation rule child,
			// so this relies on the factory-created rule already containing one, which is filled
			// here rather than created.
			IfcMappingProfileInstanceTranslationRuleTreeItem instanceTranslationRuleTreeItem = translationTreeItem.Items.OfType<IfcMappingProfileInstanceTranslationRuleTreeItem>().Single();
			FillInstanceTranslationRuleFromDto(dto.InstanceTranslationRule, familyFacadesData, instanceTranslationRuleTreeItem);
		}
		value = translationTreeItem;
		return true;
	}

	/// <summary>
	/// Inserts at Count - 1, just before the current last item, so the instance translation rule
	/// stays last. Example: items [F1, R] become [F1, F2, R]. This needs the rule to already have
	/// at least one item.
	/// </summary>
	private static void AddInstanceFilterBeforeInstanceTranslationRule(IfcMappingProfileClassTranslationRuleTreeItem parent, IfcMappingProfileInstanceFilterTreeItem filterTreeItem)
	{
		parent.Insert(parent.Items.Count - 1, filterTreeItem);
	}

	/// <summary>
	/// The parent may be a class translation rule (a top-level filter) or a property filter (a
	/// nested filter). The factory overload is chosen by the parent kind, and any other parent
	/// yields false. The required fields are read before that check, so a missing FilterName or
	/// FamilyFilters throws even for an unsupported parent.
	/// </summary>
	private bool TryFromInstanceFilterDto(IfcMappingProfileInstanceFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, Queue<PropertyFilterWithNestedFilter> nestedFilters, [NotNullWhen(true)] out IfcMappingProfileInstanceFilterTreeItem? value)
	{
		string filterName = GetRequired(dto.FilterName, dto, "FilterName");
		List<IfcMappingProfileFamilyFilterTreeItemDto> familyFilterDtos = GetRequired(dto.FamilyFilters, dto, "FamilyFilters");
		// The type test uses the class translation rule interface but casts to the concrete class,
		// so a parent implementing that interface must be that class.
		IfcMappingProfileInstanceFilterTreeItem? instanceFilterTreeItem = ((parent as IIfcMappingProfileClassTranslationRuleTreeItem != null) ? _treeItemFactory.CreateInstanceFilterTreeItem((IfcMappingProfileClassTranslationRuleTreeItem)parent) : ((!(parent is IIfcMappingProfilePropertyFilterTreeItem propertyTreeItem)) ? null : _treeItemFactory.CreateInstanceFilterTreeItem((IfcMappingProfilePropertyFilterTreeItem)propertyTreeItem)));
		if (instanceFilterTreeItem == null)
		{
			value = null;
			return false;
		}
		instanceFilterTreeItem.FilterName = filterName;
		foreach (IfcMappingProfileFamilyFilterTreeItemDto item in familyFilterDtos.ToReadOnly())
		{
			// Family filters that fail, for example because of an unknown facade, are left out and
			// the rest are added in order.
			if (TryFromFamilyFilterDto(item, familyFacadesData, instanceFilterTreeItem, nestedFilters, out IfcMappingProfileFamilyFilterTreeItem value2))
			{
				instanceFilterTreeItem.AddItem(value2);
			}
		}
		value = instanceFilterTreeItem;
		return true;
	}

	/// <summary>
	/// The parent must be an instance filter. The facade id is looked up in familyFacadesData, and
	/// an unknown facade yields false, dropping the family filter with all its property filters.
	/// The property filter presets go into the IfcMappingFamilyFilter passed to the factory. The
	/// factory-built item's children are then searched to attach nested filters.
	/// </summary>
	private bool TryFromFamilyFilterDto(IfcMappingProfileFamilyFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, Queue<PropertyFilterWithNestedFilter> nestedFilters, [NotNullWhen(true)] out IfcMappingProfileFamilyFilterTreeItem? value)
	{
		if (!(parent is IfcMappingProfileInstanceFilterTreeItem instanceFilterTreeItem))
		{
			value = null;
			return false;
		}
		string facadeIdStr = GetRequired(dto.FamilyFacadeId, dto, "FamilyFacadeId");
		List<IfcMappingProfilePropertyFilterTreeItemDto> propertyFilterDtos = GetRequired(dto.PropertyFilters, dto, "PropertyFilters");
		FamilyFacadeId facadeId = _facadeIdConverter.FromDto(facadeIdStr);
		if (!familyFacadesData.TryGetFacadeData(facadeId, out IFamilyFacadeData? facadeData))
		{
			value = null;
			return false;
		}
		ConstantSet<IfcMappingPropertyFilter>.Builder propertyFilters = ConstantSet.CreateBuilder<IfcMappingPropertyFilter>(0);
		// Each preset call reads PropertyId through GetRequired, so a null PropertyId throws here
		// before the second loop below ever sees it.
		foreach (IfcMappingProfilePropertyFilterTreeItemDto propertyFilterDto in propertyFilterDtos.ToReadOnly())
		{
			// Presets whose property is absent from the facade, or whose conditions fail to
			// convert, are silently left out of the filter.
			if (TryCreatePropertyFilterPreset(propertyFilterDto, facadeData, out IfcMappingPropertyFilter? preset))
			{
				propertyFilters.Add(preset);
			}
		}
		// The first argument is passed as null. The location type and level are rebuilt together
		// into one FamilyLocationInHierarchy.
		IfcMappingFamilyFilter filter = new IfcMappingFamilyFilter(null, facadeId, (FilterByFamilyCondition)dto.FilterByFamilyCondition, (AbsenceFamilyLocation)dto.AbsenceFamilyLocation, new FamilyLocationInHierarchy((FamilyLocation)dto.FamilyLocation, dto.FamilyLocationLevel), propertyFilters.MoveToConstant());
		IfcMappingProfileFamilyFilterTreeItem familyFilterTreeItem = _treeItemFactory.CreateFamilyFilterTreeItem(instanceFilterTreeItem, facadeData, filter);
		// Property filter DTOs with a nested filter are matched to the property filter children of
		// the new tree item by property id. Each pair is queued for ConvertNestedFilters, which
		// runs once the top-level conversion is complete.
		foreach (IfcMappingProfilePropertyFilterTreeItemDto item in propertyFilterDtos.ToReadOnly())
		{
			if (item.FilterByReferencedObject == null || item.PropertyId == null)
			{
				continue;
			}
			DataValueFieldId propertyId = _propertyIdConverter.FromDto(item.PropertyId);
			// Yields null when the preset for this property was skipped, so its nested filter is
			// dropped; throws if two children share the property id.
			IfcMappingProfilePropertyFilterTreeItem? propertyFilterTreeItem = familyFilterTreeItem.TypedChildren.SingleOrDefault((IfcMappingProfilePropertyFilterTreeItem item) => item.PropertyId == propertyId);
			if (propertyFilterTreeItem != null)
			{
				nestedFilters.Enqueue(new PropertyFilterWithNestedFilter(propertyFilterTreeItem, item.FilterByReferencedObject));
			}
		}
		value = familyFilterTreeItem;
		return true;
	}

	/// <summary>
	/// Needs a family filter parent and a valid preset built against that parent's facade;
	/// otherwise value is null and the result is false.
	/// </summary>
	private bool TryFromPropertyFilterDto(IfcMappingProfilePropertyFilterTreeItemDto dto, IIfcMappingProfileTreeItem parent, Queue<PropertyFilterWithNestedFilter> nestedFilters, [NotNullWhen(true)] out IfcMappingProfilePropertyFilterTreeItem? value)
	{
		if (!(parent is IfcMappingProfileFamilyFilterTreeItem familyFilterTreeItem) || !TryCreatePropertyFilterPreset(dto, familyFilterTreeItem.FacadeData, out IfcMappingPropertyFilter filter))
		{
			value = null;
			return false;
		}
		// The preset already confirmed the property exists in this facade, so at least one match
		// is found; Single throws if the facade lists the id more than once.
		IPropertyData propertyData = familyFilterTreeItem.FacadeData.Properties.Single((IPropertyData property) => property.Id == filter.FieldId);
		IfcMappingProfilePropertyFilterTreeItem filterTreeItem = _treeItemFactory.CreatePropertyFilterItem(familyFilterTreeItem, propertyData, filter);
		if (dto.FilterByReferencedObject != null)
		{
			// Queued rather than converted here so that the caller converts it after this item is
			// complete, through ConvertNestedFilters.
			nestedFilters.Enqueue(new PropertyFilterWithNestedFilter(filterTreeItem, dto.FilterByReferencedObject));
		}
		value = filterTreeItem;
		return true;
	}

	/// <summary>
	/// PropertyId, FormatString and Conditions are required and throw if null. A property the
	/// facade does not have, or any condition that fails to convert, yields false. Because of the
	/// || short circuit, the conditions are not converted at all when the property is missing. The
	/// nested instance filter is always None here and is attached separately through the queue.
	/// </summary>
	private bool TryCreatePropertyFilterPreset(IfcMappingProfilePropertyFilterTreeItemDto dto, IFamilyFacadeData facadeData, [NotNullWhen(true)] out IfcMappingPropertyFilter? value)
	{
		DtoDataValueFieldId propertyId = GetRequired(dto.PropertyId, dto, "PropertyId");
		string formatString = GetRequired(dto.FormatString, dto, "FormatString");
		List<IfcMappingPropertyFilterConditionDto> conditionDtos = GetRequired(dto.Conditions, dto, "Conditions");
		DataValueFieldId dataValueFieldId = _propertyIdConverter.FromDto(propertyId);
		if (facadeData.Properties.All((IPropertyData property) => property.Id != dataValueFieldId) || !TryGetConditions(conditionDtos, out ConstantList<PropertyFilterCondition> conditions))
		{
			value = null;
			return false;
		}
		value = new IfcMappingPropertyFilter(null, dataValueFieldId, Optional<IfcMappingInstanceFilter>.None, formatString, conditions);
		return true;
	}

	/// <summary>
	/// The parent must be a class translation rule. The new rule is created under it and then
	/// filled from the DTO's family translation rules.
	/// </summary>
	private bool TryFromInstanceTranslationRuleDto(IfcMappingProfileInstanceTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfileInstanceTranslationRuleTreeItem? value)
	{
		if (!(parent is IfcMappingProfileClassTranslationRuleTreeItem classTranslationRuleTreeItem))
		{
			value = null;
			return false;
		}
		IfcMappingProfileInstanceTranslationRuleTreeItem instanceTranslationRuleTreeItem = _treeItemFactory.CreateInstanceTranslationRuleTreeItem(classTranslationRuleTreeItem);
		FillInstanceTranslationRuleFromDto(dto, familyFacadesData, instanceTranslationRuleTreeItem);
		value = instanceTranslationRuleTreeItem;
		return true;
	}

	/// <summary>
	/// The parent must be an instance translation rule. FamilyFacadeId is read and converted before
	/// PropertyTranslationRules is checked, and an unknown facade yields false. The factory-created
	/// item is expected to already hold its property translation rules. Each DTO entry updates the
	/// existing item with the same property id. DTO entries with no match are ignored, and items
	/// with no DTO entry keep their factory values.
	/// </summary>
	private bool TryFromFamilyTranslationRuleDto(IfcMappingProfileFamilyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfileFamilyTranslationRuleTreeItem? value)
	{
		if (!(parent is IfcMappingProfileInstanceTranslationRuleTreeItem instanceTranslationRuleTreeItem))
		{
			value = null;
			return false;
		}
		string facadeIdStr = GetRequired(dto.FamilyFacadeId, dto, "FamilyFacadeId");
		FamilyFacadeId facadeId = _facadeIdConverter.FromDto(facadeIdStr);
		List<IfcMappingProfilePropertyTranslationRuleTreeItemDto> propertyTranslationDtos = GetRequired(dto.PropertyTranslationRules, dto, "PropertyTranslationRules");
		if (!familyFacadesData.TryGetFacadeData(facadeId, out IFamilyFacadeData? facadeData))
		{
			value = null;
			return false;
		}
		IfcMappingProfileFamilyTranslationRuleTreeItem translationTreeItem = _treeItemFactory.CreateFamilyTranslationRuleTreeItem(instanceTranslationRuleTreeItem, facadeData);
		foreach (IfcMappingProfilePropertyTranslationRuleTreeItemDto item in propertyTranslationDtos.ToReadOnly())
		{
			// Each entry's PropertyId is required, so one entry missing it throws for the whole
			// family rule.
			DtoDataValueFieldId propertyIdDto = GetRequired(item.PropertyId, item, "PropertyId");
			DataValueFieldId propertyId = _propertyIdConverter.FromDto(propertyIdDto);
			IfcMappingProfilePropertyTranslationRuleTreeItem? propertyTreeItem = translationTreeItem.Items.SingleOrDefault((IfcMappingProfilePropertyTranslationRuleTreeItem item) => item.PropertyId == propertyId);
			if (propertyTreeItem != null)
			{
				SetPropertyTranslationRuleValues(item, propertyTreeItem);
			}
		}
		value = translationTreeItem;
		return true;
	}

	/// <summary>
	/// The parent must be a family translation rule. The property is looked up under the parent's
	/// facade id, and a property unknown there yields false.
	/// </summary>
	private bool TryFromPropertyTranslationRuleDto(IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [NotNullWhen(true)] out IfcMappingProfilePropertyTranslationRuleTreeItem? value)
	{
		if (!(parent is IfcMappingProfileFamilyTranslationRuleTreeItem familyTranslationRuleTreeItem))
		{
			value = null;
			return false;
		}
		DtoDataValueFieldId propertyIdDto = GetRequired(dto.PropertyId, dto, "PropertyId");
		DataValueFieldId propertyId = _propertyIdConverter.FromDto(propertyIdDto);
		if (!familyFacadesData.TryGetPropertyData(familyTranslationRuleTreeItem.FacadeId, propertyId, out IPropertyData? propertyData))
		{
			value = null;
			return false;
		}
		IfcMappingProfilePropertyTranslationRuleTreeItem propertyTranslationRuleTreeItem = _treeItemFactory.CreatePropertyTranslationRuleTreeItem(familyTranslationRuleTreeItem, propertyData);
		SetPropertyTranslationRuleValues(dto, propertyTranslationRuleTreeItem);
		value = propertyTranslationRuleTreeItem;
		return true;
	}

	private void FillInstanceTranslationRuleFromDto(IfcMappingProfileInstanceTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IfcMappingProfileInstanceTranslationRuleTreeItem treeItem)
	{
		List<IfcMappingProfileFamilyTranslationRuleTreeItemDto> familyTranslationDtos = GetRequired(dto.FamilyTranslationRules, dto, "FamilyTranslationRules");
		// Family translation rules that fail, for example because of an unknown facade, are
		// skipped; the rest are added in order.
		foreach (IfcMappingProfileFamilyTranslationRuleTreeItemDto item in familyTranslationDtos.ToReadOnly())
		{
			if (TryFromFamilyTranslationRuleDto(item, familyFacadesData, treeItem, out IfcMappingProfileFamilyTranslationRuleTreeItem value))
			{
				treeItem.AddItem(value);
			}
		}
	}

	/// <summary>
	/// Every DTO field used here is required. A missing one throws partway through, leaving the
	/// assignments made before it already applied to treeItem. The export mask is built before the
	/// import mask.
	/// </summary>
	private void SetPropertyTranslationRuleValues(IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, IfcMappingProfilePropertyTranslationRuleTreeItem treeItem)
	{
		treeItem.IfcPropertyNameOnPropertyPage = new StringWithSuggestions(GetRequired(dto.IfcPropertyName, dto, "IfcPropertyName"));
		treeItem.PropertyType = new IfcMappingEldezaPropertyTypeInfo(_typeDefinitionIdConverter.FromDto(GetRequired(dto.EldezaTypeDefinitionId, dto, "EldezaTypeDefinitionId")), GetRequired(dto.EldezaTypeName, dto, "EldezaTypeName"), new IfcTypeInfo(GetRequired(dto.IfcTypeName, dto, "IfcTypeName")));
		treeItem.IfcPropertyCategory = new StringWithSuggestions(GetRequired(dto.IfcPropertyCategory, dto, "IfcPropertyCategory"));
		treeItem.IfcExportMask = new IfcExportMaskOfTreeItem(FromExportMaskDto(dto, treeItem), treeItem);
		treeItem.IfcImportMask = new IfcImportMaskOfTreeItem(FromImportMaskDto(dto), treeItem);
	}

	/// <summary>
	/// The first dependency in the DTO list is replaced by the main dependency from the tree item's
	/// editor context; later ones are converted as stored. Example: DTO dependencies [A, B, C]
	/// become [main, B', C']. A is still validated and converted, but its result is discarded. An
	/// empty list gives a mask with no dependencies.
	/// </summary>
	private IfcMappingPropertyExportMask FromExportMaskDto(IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, IfcMappingProfilePropertyTranslationRuleTreeItem treeItem)
	{
		string mask = GetRequired(dto.IfcExportMask, dto, "IfcExportMask");
		List<DtoIfcMappingExportMaskDependency> exportMaskDependenciesDto = GetRequired(dto.IfcExportMaskDependencies, dto, "IfcExportMaskDependencies");
		IfcMappingExportMaskDependency mainDependency = treeItem.CreateExportMaskEditorContext().MainDependency;
		ConstantList<IfcMappingExportMaskDependency>.Builder dependenciesBuilder = ConstantList.CreateBuilder<IfcMappingExportMaskDependency>(exportMaskDependenciesDto.Count);
		foreach (DtoIfcMappingExportMaskDependency item in exportMaskDependenciesDto)
		{
			DtoIfcMappingExportMaskDependency dependencyDto = GetRequired(item, dto, "IfcExportMaskDependencies");
			// Every entry, including the first, must carry FieldId.DataName and FamilyFacadeId, or
			// the whole conversion throws.
			if (dependencyDto.FieldId?.DataName == null || dependencyDto.FamilyFacadeId == null)
			{
				throw new DtoWasNotInitException("IfcMappingProfilePropertyTranslationRuleTreeItemDto.IfcExportMaskDependencies");
			}
			IfcMappingExportMaskDependency dependency = _exportMaskDependencyConverter.FromDto(dependencyDto);
			// The builder count is zero only for the first entry, which is what selects the main
			// dependency.
			dependenciesBuilder.Add((dependenciesBuilder.Count != 0) ? dependency : mainDependency);
		}
		return new IfcMappingPropertyExportMask(mask, dependenciesBuilder.MoveToConstant());
	}

	/// <summary>
	/// Unlike the export mask, at least one dependency is required. Each dependency must also carry
	/// a non-empty IfcPropertyTypeId Guid list, or this throws.
	/// </summary>
	private IfcMappingPropertyImportMask FromImportMaskDto(IfcMappingProfilePropertyTranslationRuleTreeItemDto dto)
	{
		string mask = GetRequired(dto.IfcImportMask, dto, "IfcImportMask");
		List<DtoIfcMappingImportMaskDependency> importMaskDependenciesDto = GetRequired(dto.IfcImportMaskDependencies, dto, "IfcImportMaskDependencies");
		if (importMaskDependenciesDto.Count == 0)
		{
			throw new DtoWasNotInitException("IfcMappingProfilePropertyTranslationRuleTreeItemDto.IfcImportMaskDependencies");
		}
		ConstantList<IfcMappingImportMaskDependency>.Builder dependenciesBuilder = ConstantList.CreateBuilder<IfcMappingImportMaskDependency>(importMaskDependenciesDto.Count);
		foreach (DtoIfcMappingImportMaskDependency item in importMaskDependenciesDto)
		{
			DtoIfcMappingImportMaskDependency dependencyDto = GetRequired(item, dto, "IfcImportMaskDependencies");
			List<Guid>? ifcPropertyTypeIds = dependencyDto.IfcPropertyTypeId?.Guids;
			if (ifcPropertyTypeIds == null || ifcPropertyTypeIds.Count <= 0)
			{
				throw new DtoWasNotInitException("DtoIfcMappingImportMaskDependency.IfcPropertyTypeId");
			}
			dependenciesBuilder.Add(_importMaskDependencyConverter.FromDto(dependencyDto));
		}
		return new IfcMappingPropertyImportMask(mask, dependenciesBuilder.MoveToConstant());
	}

	/// <summary>
	/// All-or-nothing: the first condition that fails to convert makes the result false with a
	/// default list, discarding those already built. An empty DTO list yields an empty list and
	/// true.
	/// </summary>
	private bool TryGetConditions(List<IfcMappingPropertyFilterConditionDto> conditionDtos, out ConstantList<PropertyFilterCondition> conditions)
	{
		ConstantList<PropertyFilterCondition>.Builder builder = ConstantList.CreateBuilder<PropertyFilterCondition>(conditionDtos.Count);
		foreach (IfcMappingPropertyFilterConditionDto dto in conditionDtos)
		{
			if (!_conditionConverter.TryFromDto(dto, out PropertyFilterCondition result))
			{
				conditions = default(ConstantList<PropertyFilterCondition>);
				return false;
			}
			builder.Add(result);
		}
		conditions = builder.MoveToConstant();
		return true;
	}

	/// <summary>
	/// Returns the value unchanged, or throws with the DTO's runtime type name and the property
	/// name, such as "IfcMappingProfileFamilyFilterTreeItemDto.FamilyFacadeId". List entries pass
	/// their parent DTO, so the message names the parent's list property.
	/// </summary>
	private static T GetRequired<T>(T? value, object dto, string propertyName) where T : class
	{
		return value ?? throw new DtoWasNotInitException(dto.GetType().Name + "." + propertyName);
	}

	/// <summary>
	/// Pending work during ToDto: a property filter DTO whose FilterByReferencedObject is still
	/// unset, and the tree item to convert into it.
	/// </summary>
	private readonly record struct PropertyFilterDtoWithNestedFilter(IfcMappingProfilePropertyFilterTreeItemDto PropertyDto, IfcMappingProfileInstanceFilterTreeItem NestedInstanceFilter);

	/// <summary>
	/// Pending work during FromDto: a property filter tree item already in the tree, and the nested
	/// instance filter DTO to build under it.
	/// </summary>
	private readonly record struct PropertyFilterWithNestedFilter(IfcMappingProfilePropertyFilterTreeItem PropertyFilter, IfcMappingProfileInstanceFilterTreeItemDto NestedInstanceFilterDto);
}
