/*
 * Turns the IFC property sets of one object into values grouped by family. MapToFamilies flattens
 * the sets into a dictionary keyed by set name, property name and value type. It then sends every
 * value through the mapping profile's import rules for the object's class or, when there is no
 * profile or no rule for that class, through the default registry's family maps. A value that
 * neither path places goes to MapPropertyWithoutRule, which gets a family property description
 * from the resolver using the write access. Rule registries and default maps are cached per class
 * for the mapper's lifetime, and values collect in FamilyInfoBuilder objects keyed by family
 * facade id.
 */
using Eldeza.IfcImport.Primitives;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Utils;
using System;
using System.Collections.Generic;
using Eldeza.ExpressionEvaluator;
using Eldeza.IfcMapping;
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Import.CommandHandlers.Resources;
using Prisarix.Extensions;

namespace Eldeza.Import.CommandHandlers.Mapping;

/// <summary>
/// Отображает свойства IFC архивов в семейства.
/// </summary>
internal sealed partial class IfcObjectFamiliesMapper : IIfcObjectFamiliesMapper
{
	private readonly IConcurrentIfcPropertyProvider _ifcPropertyProvider;
	private readonly IDtoConverter<TypeDefinitionId, Eldeza.ModelsRepository.DataProvider.TypesConverters.DtoTypeDefinitionId> _typeDefinitionIdConverter;
	private readonly IIfcMappingProfile? _mappingProfile;
	private readonly IFamilyDescriptionProvider _familyDescriptionProvider;
	private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
	private readonly IIfcDefaultMappingRegistry _defaultMappingRegistry;
	private readonly IIfcPropertyDescriptionResolver _ifcPropertyDescriptionResolver;
	/// <summary>
	/// Used only when asking the description resolver for a description of a property that no rule
	/// or map placed.
	/// </summary>
	private readonly RepositoryWriteAccess _writeAccess;
	private readonly IErrorsCollector _errorsCollector;
	/// <summary>
	/// Read only for properties that no rule or map placed; in OnlyDescribedInProfile mode such
	/// values are dropped.
	/// </summary>
	private readonly IfcPropertiesImportMode _propertiesImportMode;
	/// <summary>
	/// Holds the resolved registry or null for each class, so the profile is asked, and any error
	/// it gives is reported, at most once per class for this mapper.
	/// </summary>
	private readonly Dictionary<IfcObjectClass, ResolvedImportRulesRegistry> _profileRulesRegistryByClass = new();
	/// <summary>
	/// Holds the default registry's family maps for each class, built on first request.
	/// </summary>
	private readonly Dictionary<IfcObjectClass, ConstantList<IfcPropertiesToFamilyPropertiesMap>> _defaultFamilyMapsByClass = new();

	/// <summary>
	/// Создает отображение свойств IFC архивов в семейства.
	/// </summary>
	/// <param name="ifcPropertyProvider">
	/// Провайдер IFC свойств.
	/// </param>
	/// <param name="typeDefinitionIdConverter">
	/// Преобразователь идентификаторов определений типов.
	/// </param>
	/// <param name="mappingProfile">Профиль отображения.</param>
	/// <param name="familyDescriptionProvider">
	/// Провайдер описаний семейств.
	/// </param>
	/// <param name="expressionEvaluator">
	/// Вычислитель выражений c потоко-безопасной реализацией.
	/// </param>
	/// <param name="defaultMappingRegistry">Общий реестр отображения.</param>
	/// <param name="ifcPropertyDescriptionResolver">
	/// Преобразователь описаний свойств IFC в описание свойств семейств.
	/// </param>
	/// <param name="writeAccess">Доступ на запись в системе.</param>
	/// <param name="errorsCollector">Класс для сбора ошибок.</param>
	public IfcObjectFamiliesMapper(
		IConcurrentIfcPropertyProvider ifcPropertyProvider,
		IDtoConverter<TypeDefinitionId, Eldeza.ModelsRepository.DataProvider.TypesConverters.DtoTypeDefinitionId> typeDefinitionIdConverter,
		IIfcMappingProfile? mappingProfile,
		IFamilyDescriptionProvider familyDescriptionProvider,
		IConcurrentExpressionEvaluator expressionEvaluator,
		IIfcDefaultMappingRegistry defaultMappingRegistry,
		IIfcPropertyDescriptionResolver ifcPropertyDescriptionResolver,
		RepositoryWriteAccess writeAccess,
		IErrorsCollector errorsCollector,
		IfcPropertiesImportMode propertiesImportMode = IfcPropertiesImportMode.AllIfcProperties)
	{
		// The profile is not checked: a null profile makes every class use the default mapping.
		Guard.ThrowIf.Argument.IsNull(ifcPropertyProvider);
		Guard.ThrowIf.Argument.IsNull(typeDefinitionIdConverter);
		Guard.ThrowIf.Argument.IsNull(familyDescriptionProvider);
		Guard.ThrowIf.Argument.IsNull(expressionEvaluator);
		Guard.ThrowIf.Argument.IsNull(defaultMappingRegistry);
		Guard.ThrowIf.Argument.IsNull(ifcPropertyDescriptionResolver);
		Guard.ThrowIf.Argument.IsNull(errorsCollector);
		_ifcPropertyProvider = ifcPropertyProvider;
		_typeDefinitionIdConverter = typeDefinitionIdConverter;
		_mappingProfile = mappingProfile;
		_familyDescriptionProvider = familyDescriptionProvider;
		_expressionEvaluator = expressionEvaluator;
		_defaultMappingRegistry = defaultMappingRegistry;
		_ifcPropertyDescriptionResolver = ifcPropertyDescriptionResolver;
		_writeAccess = writeAccess;
		_errorsCollector = errorsCollector;
		_propertiesImportMode = propertiesImportMode;
	}
		
	/// <summary>
	/// Отображает свойства IFC архивов в семейства.
	/// </summary>
	/// <param name="propertySets">Наборы свойств, которые необходимо отобразить.</param>
	/// <param name="ifcObjectClass">
	/// Класс объекта IFC.
	/// </param>
	public ConstantList<IfcFamilyInfo> MapToFamilies(
		ReadOnlyList<PropertySetDataTransferObject> propertySets,
		IfcObjectClass ifcObjectClass)
	{
		// Rejects an uninitialized, default list before any property is read.
		Guard.ThrowIf.Argument.IsStructNotInitialized(propertySets.IsValid);
		var propertyValues = GetPropertyValues(propertySets);
		// For example, a class the profile has a translation rule for uses the profile path, and
		// the default maps for that class are then never loaded.
		bool rulesRegistryFound = TryGetProfileRulesRegistry(
			ifcObjectClass,
			out var profileRulesRegistry);
		return (rulesRegistryFound
			? MapPropertiesByProfileRules(profileRulesRegistry!, propertyValues)
			: MapPropertiesByDefaultMapping(
				GetDefaultFamilyMaps(ifcObjectClass),
				propertyValues));
	}

	/// <summary>
	/// Keys combine set name, property name and the converted value type, so equal names with
	/// different types stay separate entries.
	/// </summary>
	private ConstantDictionary<TypedIfcPropertyInfo, object> GetPropertyValues(
		ReadOnlyList<PropertySetDataTransferObject> propertySets)
	{
		var propertyValuesBuilder = ConstantDictionary.CreateBuilder<TypedIfcPropertyInfo, object>();
		foreach (var propertySet in propertySets)
		{
			foreach (var property in propertySet.Properties.ToReadOnly())
			{
				var typedPropertyInfo = new TypedIfcPropertyInfo(
					new IfcPropertyInfo(propertySet.Name, property.Name),
					_typeDefinitionIdConverter.FromDto(property.DtoTypeDefinitionId));
				var typedPropertyValue = _ifcPropertyProvider.GetPropertyValue(property);
				// A repeated key, such as two sets with the same name that both hold a "Width" of
				// the same type, is reported once per repeat, and the later value overwrites the
				// earlier one.
				if (propertyValuesBuilder.ContainsKey(typedPropertyInfo))
				{
					_errorsCollector.Add(
						Strings.PropertiesOrFamiliesNotImported);
				}
				propertyValuesBuilder[typedPropertyInfo] = typedPropertyValue;
			}
		}
		return propertyValuesBuilder.MoveToConstant();
	}

	private bool TryGetProfileRulesRegistry(
		IfcObjectClass ifcObjectClass,
		[NotNullWhen(true)] out ResolvedImportRulesRegistry? profileRulesRegistry)
	{
		// A stored null also counts as a hit, so a class without rules is not resolved again.
		if (!_profileRulesRegistryByClass.TryGetValue(ifcObjectClass, out profileRulesRegistry))
		{
			profileRulesRegistry = (TryCreateProfileRulesRegistry(
				ifcObjectClass,
				out var result)
					? result
					: null);
			// Add cannot collide here because the lookup above just missed this class.
			_profileRulesRegistryByClass.Add(ifcObjectClass, profileRulesRegistry);
		}
		return profileRulesRegistry is not null;
	}

	private bool TryCreateProfileRulesRegistry(
		IfcObjectClass ifcObjectClass,
		[NotNullWhen(true)] out ResolvedImportRulesRegistry? profileRulesRegistry)
	{
		// With no profile there is nothing to report; the caller falls back to the default
		// mapping.
		if (_mappingProfile is null)
		{
			profileRulesRegistry = null;
			return false;
		}
		if (_mappingProfile.TryGetClassTranslationRule(
				ifcObjectClass,
				out var classTranslationRule,
				out string? error))
		{
			profileRulesRegistry = ResolvedImportRulesRegistry.Create(
					classTranslationRule.InstanceTranslationRule,
					_familyDescriptionProvider);
			return true;
		}
		// A class the profile just does not cover may come back with no message, so only non-empty
		// errors are collected.
		if (!string.IsNullOrEmpty(error))
		{
			_errorsCollector.Add(error);
		}
		profileRulesRegistry = null;
		return false;
	}

	private ConstantList<IfcFamilyInfo> MapPropertiesByProfileRules(
		ResolvedImportRulesRegistry profileRulesRegistry,
		ConstantDictionary<TypedIfcPropertyInfo, object> propertyValues)
	{
		// Properties that target the same family share one builder, found by the family's facade
		// id.
		var families = new Dictionary<FamilyFacadeId, FamilyInfoBuilder>();
		foreach (var (ifcPropertyInfo, value) in propertyValues)
		{
			// A false result means no rule placed the value, so it goes to MapPropertyWithoutRule
			// instead of the default family maps.
			if (!TryMapPropertyByProfileRule(
					profileRulesRegistry,
					ifcPropertyInfo,
					value,
					families))
			{
				MapPropertyWithoutRule(ifcPropertyInfo, value, families);
			}
		}
		// Each builder is turned into its family info exactly once, after all values are placed.
		return families.Values
			.ToConstantList(family => family.MoveToFamilyInfo());
	}

	/// <summary>
	/// Puts the value, through the rule's import mask when it has one, into the rule's target
	/// property. A property with a rule is handled even when its mask fails (the error is
	/// reported) or its target is missing (the target's error is reported).
	/// </summary>
	private bool TryMapPropertyByProfileRule(
		ResolvedImportRulesRegistry profileRulesRegistry,
		TypedIfcPropertyInfo ifcPropertyInfo,
		object value,
		Dictionary<FamilyFacadeId, FamilyInfoBuilder> families)
	{
		// Three outcomes: a rule is found; no rule and no error, which returns false so the caller
		// treats the property as unruled; or a rule whose target was missing, whose error is
		// reported and the value dropped.
		if (!profileRulesRegistry.TryGetRule(ifcPropertyInfo, out var rule, out string? targetNotFoundError))
		{
			if (targetNotFoundError is null)
				return false;
			_errorsCollector.Add(targetNotFoundError);
			return true;
		}
		// A null mask object and an empty mask string both mean the value goes in unchanged.
		var mask = rule.TranslationRule.ImportMask?.Mask;
		if (!string.IsNullOrEmpty(mask))
		{
			// On failure the value is dropped but true is still returned, so it is not placed by
			// the fallback either.
			if (!TryEvaluateMask(mask, value, rule.TargetProperty.ValueType, out var maskedValue))
			{
				_errorsCollector.Add(GetMaskEvaluationFailedError(rule));
				return true;
			}
			value = maskedValue;
		}
		// Without a mask the value goes in as read; one of another type than the target's is left to the default mapping.
		else if (rule.TargetProperty.ValueTypeDefinitionId != ifcPropertyInfo.ValueTypeDefinitionId)
		{
			return false;
		}
		// AddValue keeps the first value stored for a target property, so if two IFC properties
		// hit the same target, the one enumerated first wins.
		GetOrAddFamily(families, rule.TargetFamily).AddValue(rule.TargetProperty.PropertyId, value);
		return true;
	}

	private bool TryEvaluateMask(
		string mask,
		object value,
		Type targetType,
		[NotNullWhen(true)] out object? result)
	{
		// The mask sees the IFC value as its only parameter, typed by the value's runtime type,
		// and is evaluated to the target property's value type.
		var parametersBuilder = new ExpressionParameters.Builder(1);
		parametersBuilder.Add(value, value.GetType());
		return _expressionEvaluator.TryEvaluate(
			mask,
			new ExpressionEvaluationContext(
				parametersBuilder.MoveToExpressionParameters(), null),
			targetType,
			out result);
	}

	private static string GetMaskEvaluationFailedError(IfcPropertyImportRule rule)
	{
		// ImportMask is not null here because this is called only after a non-empty mask failed.
		return Strings.IfcPropertyMappingMaskEvaluationFailed(
			ResolvedImportRulesRegistry.GetIfcPropertyFullName(rule.TranslationRule),
			rule.TargetProperty.Name,
			rule.TargetFamily.Name,
			rule.TranslationRule.ImportMask!.Mask);
	}

	private ConstantList<IfcPropertiesToFamilyPropertiesMap> GetDefaultFamilyMaps(
		IfcObjectClass ifcObjectClass)
	{
		// The factory runs only for a class with no cached entry, so the registry is queried once
		// per class.
		return _defaultFamilyMapsByClass.GetOrAdd(ifcObjectClass, () => _defaultMappingRegistry
			.GetMapByIfcType(ifcObjectClass)
			.Values
			.ToConstantList());
	}

	private ConstantList<IfcFamilyInfo> MapPropertiesByDefaultMapping(
		ReadOnlyList<IfcPropertiesToFamilyPropertiesMap> defaultFamilyMaps,
		ConstantDictionary<TypedIfcPropertyInfo, object> propertyValues)
	{
		var families = new Dictionary<FamilyFacadeId, FamilyInfoBuilder>();
		foreach (var (info, value) in propertyValues)
		{
			// A property no default map accepts goes to MapPropertyWithoutRule.
			if (!TryMapPropertyByDefaultMapping(
					defaultFamilyMaps,
					info,
					value,
					families))
			{
				MapPropertyWithoutRule(info, value, families);
			}
		}
		return families.Values.ToConstantList(family => family.MoveToFamilyInfo());
	}

	private static bool TryMapPropertyByDefaultMapping(
		ReadOnlyList<IfcPropertiesToFamilyPropertiesMap> defaultFamilyMaps,
		TypedIfcPropertyInfo ifcPropertyInfo,
		object value,
		Dictionary<FamilyFacadeId, FamilyInfoBuilder> families)
	{
		// Every map is checked, so one IFC property can fill properties in several families;
		// mapped is true if at least one map accepted it.
		bool mapped = false;
		foreach (var propertiesToFamilyPropertiesMap in defaultFamilyMaps)
		{
			// A map entry is used only when the family property's value type equals the IFC
			// property's type exactly; otherwise that map is skipped.
			if (propertiesToFamilyPropertiesMap.TryGetFamilyProperty(ifcPropertyInfo, out var familyPropertyDescription)
				&& familyPropertyDescription.ValueTypeDefinitionId == ifcPropertyInfo.ValueTypeDefinitionId)
			{
				GetOrAddFamily(families, propertiesToFamilyPropertiesMap.FamilyDescription)
					.AddValue(familyPropertyDescription.PropertyId, value);
				mapped = true;
			}
		}
		return mapped;
	}

	private void MapPropertyWithoutRule(
		TypedIfcPropertyInfo ifcPropertyInfo,
		object value,
		Dictionary<FamilyFacadeId, FamilyInfoBuilder> families)
	{
		// Ignored properties are matched by set and property name only, whatever their value type.
		if (_defaultMappingRegistry.IgnoredProperties.Contains(ifcPropertyInfo.PropertyInfo))
			return;
		// Only the properties the profile's rules describe are imported in that mode.
		if (_propertiesImportMode == IfcPropertiesImportMode.OnlyDescribedInProfile)
			return;
		// The resolver yields both the family and the property description for the typed IFC
		// property, and the value is stored under that pair.
		var (familyDescription, propertyDescription) = _ifcPropertyDescriptionResolver
			.GetOrCreatePropertyDescription(
				_writeAccess,
				ifcPropertyInfo);

		GetOrAddFamily(families, familyDescription)
			.AddValue(propertyDescription.PropertyId, value);

	}

	/// <summary>
	/// The first description seen for a facade id is kept, and later ones with the same id reuse
	/// its builder.
	/// </summary>
	private static FamilyInfoBuilder GetOrAddFamily(
		Dictionary<FamilyFacadeId, FamilyInfoBuilder> families, IFamilyDescription familyDescription)
	{
		if (!families.TryGetValue(familyDescription.FacadeId, out var family))
		{
			family = new FamilyInfoBuilder(familyDescription);
			families.Add(familyDescription.FacadeId, family);
		}
		return family;
	}

	/// <summary>
	/// Collects the values of one family by property id until the mapping call ends.
	/// </summary>
	private sealed class FamilyInfoBuilder
	{
		private readonly IFamilyDescription _familyDescription;
		private ConstantDictionary<DataValueFieldId, object>.Builder _propertyValuesByDataValueFieldId =
			ConstantDictionary.CreateBuilder<DataValueFieldId, object>();

		public FamilyInfoBuilder(IFamilyDescription familyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(familyDescription);
			_familyDescription = familyDescription;
		}
		public void AddValue(DataValueFieldId propertyId, object value)
		{
			Guard.ThrowIf.Argument.IsNull(propertyId);
			Guard.ThrowIf.Argument.IsNull(value);
			// TryAdd keeps an existing value, so a second value for the same property id is
			// ignored without an error.
			_propertyValuesByDataValueFieldId.TryAdd(propertyId, value);
		}
		/// <summary>
		/// Hands the collected values to the family info; the mapping methods call this once per
		/// builder.
		/// </summary>
		public IfcFamilyInfo MoveToFamilyInfo() =>
			new(_familyDescription, _propertyValuesByDataValueFieldId.MoveToConstant());
	}

	/// <summary>
	/// Pairs a profile translation rule with the family and property it resolved to; the default
	/// instance, holding nulls, is produced only with a false result and is not used.
	/// </summary>
	private readonly struct IfcPropertyImportRule
	{
		public IfcPropertyImportRule(
			IIfcMappingPropertyImportTranslationRule translationRule,
			IFamilyDescription targetFamily,
			IPropertyDescription targetProperty)
		{
			Guard.ThrowIf.Argument.IsNull(translationRule);
			Guard.ThrowIf.Argument.IsNull(targetFamily);
			Guard.ThrowIf.Argument.IsNull(targetProperty);
			TranslationRule = translationRule;
			TargetFamily = targetFamily;
			TargetProperty = targetProperty;
		}

		public IIfcMappingPropertyImportTranslationRule TranslationRule { get; }
		public IFamilyDescription TargetFamily { get; }
		public IPropertyDescription TargetProperty { get; }
	}

	/// <summary>
	/// Answers rule lookups for one class from three tables built once from the class's instance
	/// translation rule: rules by typed property, rules by name only, and errors for rules whose
	/// target could not be found.
	/// </summary>
	private sealed class ResolvedImportRulesRegistry
	{
		private readonly ConstantDictionary<IfcPropertyInfo, IfcPropertyImportRule> _rulesByUntypedPropertyInfo;
		private readonly ConstantDictionary<TypedIfcPropertyInfo, string> _targetNotFoundErrors;
		private readonly ConstantDictionary<TypedIfcPropertyInfo, IfcPropertyImportRule> _rulesByTypedPropertyInfo;

		public static ResolvedImportRulesRegistry Create(
			IIfcMappingInstanceTranslationRule instanceTranslationRule,
			IFamilyDescriptionProvider familyDescriptionProvider)
		{
			Guard.ThrowIf.Argument.IsNull(instanceTranslationRule);
			Guard.ThrowIf.Argument.IsNull(familyDescriptionProvider);
			var targetNotFoundErrorsBuilder = ConstantDictionary.CreateBuilder<TypedIfcPropertyInfo, string>();
			var rulesByTypedPropertyInfoBuilder = ConstantDictionary.CreateBuilder<TypedIfcPropertyInfo, IfcPropertyImportRule>();
			var rulesByUntypedPropertyInfoBuilder = ConstantDictionary
				.CreateBuilder<IfcPropertyInfo, IfcPropertyImportRule>();
			foreach (var (typedIfcPropertyInfo, translationRule)
				in instanceTranslationRule.TranslationFromIfc)
			{
				// Entries with an empty value type are skipped, so they give neither a rule nor an
				// error.
				if (typedIfcPropertyInfo.ValueTypeDefinitionId == TypeDefinitionId.Empty)
				{
					continue;
				}
				if (!TryResolveRuleFor(
						translationRule,
						familyDescriptionProvider,
						out var importRule,
						out string? targetNotFoundError))
				{
					// The error is keyed by the typed property, so TryGetRule can return it only
					// for an exact name and type match.
					targetNotFoundErrorsBuilder.Add(
						typedIfcPropertyInfo,
						targetNotFoundError);
					continue;
				}
				rulesByTypedPropertyInfoBuilder.Add(typedIfcPropertyInfo, importRule);
				// The indexer lets a later rule for the same set and property name replace an
				// earlier one, so for rules typed as Double and as Integer, the name-only lookup
				// returns whichever was enumerated last.
				rulesByUntypedPropertyInfoBuilder[typedIfcPropertyInfo.PropertyInfo] = importRule;
			}
			return new ResolvedImportRulesRegistry(
				rulesByTypedPropertyInfoBuilder.MoveToConstant(),
				targetNotFoundErrorsBuilder.MoveToConstant(),
				rulesByUntypedPropertyInfoBuilder.MoveToConstant());
		}

		/// <summary>
		/// The rule for the property: by name and type first, else by name alone. A rule whose target
		/// is missing gives its error instead.
		/// </summary>
		public bool TryGetRule(TypedIfcPropertyInfo ifcPropertyInfo, out IfcPropertyImportRule rule, out string? targetNotFoundError)
		{
			targetNotFoundError = null;
			// An exact typed match wins; otherwise any rule for the same name is used, even one
			// with a different type.
			if (_rulesByTypedPropertyInfo.TryGetValue(ifcPropertyInfo, out rule)
				|| _rulesByUntypedPropertyInfo.TryGetValue(ifcPropertyInfo.PropertyInfo, out rule))
				return true;
			// Leaves the error null when the property has no failed rule, which tells the caller
			// to use the fallback.
			_targetNotFoundErrors.TryGetValue(ifcPropertyInfo, out targetNotFoundError);
			return false;
		}

		public static string GetIfcPropertyFullName(IIfcMappingPropertyImportTranslationRule translationRule)
		{
			Guard.ThrowIf.Argument.IsNull(translationRule);
			// For example, category "Pset_WallCommon" and name "FireRating" give
			// "Pset_WallCommon.FireRating", and an empty category gives just "FireRating".
			return string.IsNullOrEmpty(translationRule.IfcPropertyCategory)
				? translationRule.IfcPropertyName.Name
				: $"{translationRule.IfcPropertyCategory}.{translationRule.IfcPropertyName.Name}";
		}

		private static bool TryResolveRuleFor(
			IIfcMappingPropertyImportTranslationRule translationRule,
			IFamilyDescriptionProvider familyDescriptionProvider,
			out IfcPropertyImportRule rule,
			[MaybeNullWhen(true)] out string targetNotFoundError)
		{
			// The field id holds both the target family's facade id and the property id inside
			// that family.
			var targetFamilyPropertyId = translationRule.FamilyFieldId;
			// Set first so the out value is assigned on both failure returns.
			rule = default;
			if (!familyDescriptionProvider.TryGetFamilyDescription(
					targetFamilyPropertyId.FacadeId,
					out var targetFamilyDescription))
			{
				targetNotFoundError = Strings.IfcPropertyMappingFamilyNotFound(
					GetIfcPropertyFullName(translationRule));
				return false;
			}

			// The family exists but lacks the property, so this error names the family as well as
			// the IFC property.
			if (!targetFamilyDescription.TryGetPropertyDescription(
					targetFamilyPropertyId.PropertyId,
					out var targetFamilyProperty))
			{
				targetNotFoundError = Strings.IfcPropertyMappingPropertyNotFound(
					GetIfcPropertyFullName(translationRule),
					targetFamilyDescription.Name);
				return false;
			}
			rule = new IfcPropertyImportRule(
				translationRule,
				targetFamilyDescription,
				targetFamilyProperty);
			targetNotFoundError = null;
			return true;

		}

		/// <summary>
		/// Parameter order differs from the field order; Create passes the typed rules, then the
		/// errors, then the name-only rules.
		/// </summary>
		private ResolvedImportRulesRegistry(
			ConstantDictionary<TypedIfcPropertyInfo, IfcPropertyImportRule> rulesByTypedPropertyInfo,
			ConstantDictionary<TypedIfcPropertyInfo, string> targetNotFoundErrors,
			ConstantDictionary<IfcPropertyInfo, IfcPropertyImportRule> rulesByUntypedPropertyInfo)
		{
			_rulesByTypedPropertyInfo = rulesByTypedPropertyInfo;
			_targetNotFoundErrors = targetNotFoundErrors;
			_rulesByUntypedPropertyInfo = rulesByUntypedPropertyInfo;
		}
	}
}
