/*
 * Decides, for each product instance being exported to IFC, whether it is exported at all, and
 * assembles the context used to build it: the IFC object class plus a product and an instance
 * family builder. TryPrepareInstanceForExport is the entry point. It consults the optional export
 * profile through the rule matcher. CreateInstanceBuildingContext then combines the first matching
 * translation rule with the default mapping that the registry holds for the instance's set of
 * families. The handler dictionaries, the built-in property setters and the default mapping policy
 * are built once in the constructor and shared by every context the provider creates.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.Functional;
using Eldeza.IfcMapping;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;
using Eldeza.Import.CommandHandlers.Mapping;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;

#pragma warning disable SA1649 // File name should match first type name

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

/// <summary>
/// All fields are assigned once in the constructor and only read afterwards, so the dictionaries
/// and the rule matcher are reused for every instance this provider prepares.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FamilyBuildingProvider : IFamilyBuildingProvider
{
    private readonly IConcurrentIfcPropertyProvider _ifcPropertyProvider;
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
    /// <summary>
    /// When empty, no profile applies: every instance is exported with all properties, and no
    /// translation rules are matched.
    /// </summary>
    private readonly Optional<IfcExportProfileSettings> _profileSettings;
    /// <summary>
    /// Keyed by facade type; built from the same builder list as the instance-side dictionary, so
    /// both sides select handlers for the same set of facades.
    /// </summary>
    private readonly ConstantDictionary<Type, IProductFamilyBuildingHandler> _defaultAttributesProductHandlers;
    private readonly ConstantDictionary<Type, IInstanceFamilyBuildingHandler> _defaultAttributesInstanceHandlers;
    private readonly IIfcDefaultMappingRegistry _mappingRegistry;
    private readonly IInstanceClassTranslationRuleMatcher _instanceRuleMatcher;
    private readonly ConstantDictionary<Type, IInstanceFamilyBuildingHandler> _commonInstanceHandlers;
    private readonly IIfcDefaultPropertyMappingPolicy _defaultMappingPolicy;
    /// <summary>
    /// One setter per IFC property name, each wrapping every sub-setter registered for that name.
    /// </summary>
    private readonly ConstantDictionary<IfcPropertyName, IBuiltInIfcPropertySetter> _builtInIfcPropertySetters;

    public FamilyBuildingProvider(
        ILifetime lifetime,
        IConcurrentIfcPropertyProvider ifcPropertyProvider,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IReadOnlyList<IDefaultAttributesFamilyDataBuilder> defaultAttributesFamilyBuildingHandlers,
        IReadOnlyList<ICommonInstanceFamilyDataBuilder> commonInstanceHandlers,
        IConcurrentExpressionEvaluator expressionEvaluator,
        Optional<IfcExportProfileSettings> profileSettings,
        IIfcDefaultMappingRegistry mappingRegistry,
        IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
        IFactory<IRemoteProductInstanceWithEveryFamilyConnectionAdapter, IInstanceClassTranslationRuleMatcher> instanceRuleMatcherFactory,
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
        IReadOnlyList<IBuiltInIfcPropertySubSetter> builtInIfcPropertySubSetters)
    {
        Guard.ThrowIf.Argument.IsNull(builtInIfcPropertySubSetters, nameof(builtInIfcPropertySubSetters));
        Guard.ThrowIf.Argument.IsNull(commonInstanceHandlers, nameof(commonInstanceHandlers));
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(defaultAttributesFamilyBuildingHandlers, nameof(defaultAttributesFamilyBuildingHandlers));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(instanceRuleMatcherFactory, nameof(instanceRuleMatcherFactory));
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));
        Guard.ThrowIf.Argument.IsNull(mappingRegistry, nameof(mappingRegistry));
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        Guard.ThrowIf.Argument.IsNull(ifcPropertyProvider, nameof(ifcPropertyProvider));
        _ifcPropertyProvider = ifcPropertyProvider;
        _typeDefinitionSchema = typeDefinitionSchema;
        _expressionEvaluator = expressionEvaluator;
        _profileSettings = profileSettings;
        _mappingRegistry = mappingRegistry;
        // The matcher is created once per provider from the given lifetime and connection adapter,
        // rather than once per instance.
        _instanceRuleMatcher = instanceRuleMatcherFactory.Create(lifetime, connectionAdapter);
        // The explicit casts require each default-attributes builder to be usable as both a
        // product and an instance handler; otherwise construction fails with an
        // InvalidCastException.
        _defaultAttributesProductHandlers = defaultAttributesFamilyBuildingHandlers
            .ToConstantDictionary(
                handler => handler.FacadeType,
                handler => (IProductFamilyBuildingHandler)handler);
        _defaultAttributesInstanceHandlers = defaultAttributesFamilyBuildingHandlers
            .ToConstantDictionary(
                handler => handler.FacadeType,
                handler => (IInstanceFamilyBuildingHandler)handler);
        _commonInstanceHandlers = commonInstanceHandlers.ToConstantDictionary(
            handler => handler.FacadeType,
            handler => (IInstanceFamilyBuildingHandler)handler);
        _defaultMappingPolicy = IfcDefaultPropertyMappingPolicyConfiguration.Create(familyFacadeSchema, fieldIdProvider);
        // Sub-setters sharing a property name are merged. For example, two sub-setters for one
        // name become a single entry whose setter holds a two-element list, kept in their input
        // order.
        _builtInIfcPropertySetters = builtInIfcPropertySubSetters
            .GroupBy(subHandler => subHandler.PropertyName)
            .ToConstantDictionary(
                group => group.Key,
                group => (IBuiltInIfcPropertySetter)new BuiltInIfcPropertySetter(group.ToConstantList<IBuiltInIfcPropertySubSetter>()));
    }

    /// <inheritdoc />
    public bool TryPrepareInstanceForExport(IReadOnlyProductInstance currentInstance, IErrorsCollector errorsCollector,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IfcInstanceBuildingContext instanceBuildingContext)
    {
        Guard.ThrowIf.Argument.IsNull(currentInstance, nameof(currentInstance));
        Guard.ThrowIf.Argument.IsNull(errorsCollector, nameof(errorsCollector));

        // Without a profile every instance is exported, with all its properties, by the default mapping alone.
        if (!_profileSettings.HasValue)
        {
            instanceBuildingContext = CreateInstanceBuildingContext(
                new ClassTranslationRulesMatchingInstance(currentInstance, ConstantList<IIfcMappingClassTranslationRule>.Empty),
                IfcPropertiesExportMode.AllElementProperties, errorsCollector);
            return true;
        }

        var profileSettings = _profileSettings.Value;
        // Rules are looked up in the profile for this instance only; the returned object also
        // carries the instance, which later steps read back.
        var matchingRules = _instanceRuleMatcher.GetMatchingRules(profileSettings.Profile, currentInstance);

        // With only the elements the profile describes, an instance no rule matches is left out (and its nested
        // instances with it) unless one of those is described.
        if (profileSettings.ElementsExportMode == IfcElementsExportMode.OnlyDescribedInProfile && matchingRules.Rules.Count == 0
            && !_instanceRuleMatcher.HasMatchedDescendants(profileSettings.Profile, currentInstance))
        {
            instanceBuildingContext = null;
            return false;
        }

        instanceBuildingContext = CreateInstanceBuildingContext(matchingRules, profileSettings.PropertiesExportMode, errorsCollector);
        return true;
    }

    private IfcInstanceBuildingContext CreateInstanceBuildingContext(
        ClassTranslationRulesMatchingInstance matchingRules,
        IfcPropertiesExportMode propertiesExportMode,
        IErrorsCollector errorsCollector)
    {
        // Only the first matching rule drives the class and the profile properties. The full match
        // result still reaches the context through matchingRules.
        var appliedRule = matchingRules.Rules.FirstOrDefault();

        // The default mapping is looked up even when a rule applies, because its property handler
        // still feeds the default pass whenever all properties are exported.
        var (classFromDefaultMapping, defaultPropertyHandler) = GetDefaultFamilyMapping(matchingRules.Instance);

        // A rule's class takes precedence; the default mapping's class is used only if there is no
        // rule or the rule gives no class. Both can be null, leaving the context without a class.
        var objectClass = appliedRule?.IfcObjectClass ?? classFromDefaultMapping;

        var familyBuilders = CreateFamilyBuilders(appliedRule, defaultPropertyHandler, propertiesExportMode, errorsCollector);

        return new IfcInstanceBuildingContext(objectClass, familyBuilders, matchingRules, HasAppliedClassRule: appliedRule != null);
    }

    private (IfcObjectClass? ObjectClass, DefaultPropertyBuildingHandler DefaultPropertyHandler) GetDefaultFamilyMapping(IReadOnlyProductInstance currentInstance)
    {
        // The registry is queried with the instance's complete family composition, materialized as
        // a list.
        var families = currentInstance.AsFamilyComposition().Families.ToList();
        if (_mappingRegistry.TryGetMappingByFamilies(families, out var mapping))
        {
            return (mapping.IfcObjectClass, new DefaultPropertyBuildingHandler(mapping.FamiliesMappers, _ifcPropertyProvider));
        }

        // With no registered mapping, the default handler gets an empty family-to-property map, so
        // the default pass has no mapped properties to contribute.
        return
            (null, new DefaultPropertyBuildingHandler(new Dictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap>(), _ifcPropertyProvider));
    }

    private FamilyBuilders CreateFamilyBuilders(
        IIfcMappingClassTranslationRule? appliedRule,
        DefaultPropertyBuildingHandler defaultPropertyHandler,
        IfcPropertiesExportMode propertiesExportMode,
        IErrorsCollector errorsCollector)
    {
        // Any other properties mode switches off the whole default side: the default-attributes
        // handlers and the default property builder.
        var exportsAllProperties = propertiesExportMode == IfcPropertiesExportMode.AllElementProperties;
        var profilePropertyHandler = appliedRule != null ? CreateProfilePropertyHandler(appliedRule) : null;
        // Product and instance builders are derived from the same inputs, so both sides follow the
        // same rule and properties mode.
        var productBuilder = CreateProductFamiliesBuilder(defaultPropertyHandler, errorsCollector, profilePropertyHandler, exportsAllProperties);
        var instanceBuilder = CreateInstanceFamiliesBuilder(defaultPropertyHandler, errorsCollector, profilePropertyHandler, exportsAllProperties);
        return new FamilyBuilders(productBuilder, instanceBuilder);
    }

    private ProductFamiliesBuilder CreateProductFamiliesBuilder(
        DefaultPropertyBuildingHandler defaultPropertyHandler,
        IErrorsCollector errorsCollector,
        ProfilePropertyBuildingHandler? profilePropertyHandler,
        bool exportsAllProperties)
    {
        // The profile pass receives no default mapping policy, so exclusions from that policy are
        // not passed to properties the profile rule supplies.
        var profileFamily = profilePropertyHandler != null
            ? new PropertyIteratingProductFamilyBuildingHandler(profilePropertyHandler, errorsCollector, defaultMappingPolicy: null)
            : null;

        var defaultBuilder = exportsAllProperties
            ? new PropertyIteratingProductFamilyBuildingHandler(defaultPropertyHandler, errorsCollector, _defaultMappingPolicy)
            : null;

        // Products get no common handlers, unlike instances. With a rule but without all
        // properties, the product builder runs only the profile handler; with neither, it has no
        // handlers at all.
        return new ProductFamiliesBuilder(
            ConstantDictionary<Type, IProductFamilyBuildingHandler>.Empty,
            profileFamily,
            defaultAttributesHandlers: exportsAllProperties ? _defaultAttributesProductHandlers : ConstantDictionary<Type, IProductFamilyBuildingHandler>.Empty,
            defaultPropertyHandler: defaultBuilder);
    }

    private InstanceFamiliesBuilder CreateInstanceFamiliesBuilder(
        DefaultPropertyBuildingHandler defaultPropertyHandler,
        IErrorsCollector errorsCollector,
        ProfilePropertyBuildingHandler? profilePropertyHandler,
        bool exportsAllProperties)
    {
        var profileFamily = profilePropertyHandler != null
            ? new PropertyIteratingInstanceFamilyBuildingHandler(profilePropertyHandler, errorsCollector, defaultMappingPolicy: null)
            : null;

        var defaultBuilder = exportsAllProperties
            ? new PropertyIteratingInstanceFamilyBuildingHandler(defaultPropertyHandler, errorsCollector, _defaultMappingPolicy)
            : null;

        // Common handlers are passed regardless of mode or rule, so instances always get them.
        // With all properties and a rule, the builder also has the profile, default-attributes and
        // default property handlers.
        return new InstanceFamiliesBuilder(
            commonHandlers: _commonInstanceHandlers,
            profileHandler: profileFamily,
            defaultAttributesHandlers: exportsAllProperties ? _defaultAttributesInstanceHandlers : ConstantDictionary<Type, IInstanceFamilyBuildingHandler>.Empty,
            defaultPropertyHandler: defaultBuilder);
    }

    private ProfilePropertyBuildingHandler CreateProfilePropertyHandler(IIfcMappingClassTranslationRule rule)
    {
        // The handler translates the rule's instance translation using the shared schema,
        // evaluator, property provider and merged built-in setters.
        return new ProfilePropertyBuildingHandler(
            rule.InstanceTranslationRule,
            _typeDefinitionSchema,
            _expressionEvaluator,
            _ifcPropertyProvider,
            _builtInIfcPropertySetters);
    }
}
