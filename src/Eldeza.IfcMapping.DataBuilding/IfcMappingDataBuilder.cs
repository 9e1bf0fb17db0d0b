/*
 * Turns flat collections of IFC mapping facades into one immutable mapping-data object for a
 * single product. Each With method takes one flat collection and indexes it by the id of the item
 * that owns it, replacing any index set before. Build then follows the chain of ownership. It
 * starts from the product's profiles, grouped by schema version, and goes to their class
 * translation rules. Each class rule brings its instance translation rule with its property import
 * and export rules, and its instance filters down through family, property and referenced-object
 * filters. Problems with property rules are collected per schema version and returned inside the
 * result instead of being thrown.
 */
using Eldeza.Functional;
using Eldeza.IfcMapping.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.IfcMapping.DataBuilding;

/// <summary>
/// Holds the indexed facades between the With calls and Build, and builds nothing until Build runs,
/// so every With call must come before it.
/// </summary>
internal sealed class IfcMappingDataBuilder
{
    /// <summary>
    /// Used only to turn type definition ids into localized names for duplicate-rule error
    /// messages.
    /// </summary>
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    /// <summary>
    /// Set by the first Build so that a second call is refused.
    /// </summary>
    private bool _alreadyBuilt;

    /// <summary>
    /// Kept as given and enumerated only inside Build, where profiles are filtered by model. The
    /// empty default makes Build without profiles return data with no profiles.
    /// </summary>
    private IEnumerable<IIfcMappingSchemaVersionProfileFacade> _schemaVersionProfiles = Array.Empty<IIfcMappingSchemaVersionProfileFacade>();
    /// <summary>
    /// Keyed by the owning versioned profile id, which Build matches against each profile's
    /// FamilyId. Each list keeps the input order of its rules.
    /// </summary>
    private ConstantDictionary<FamilyId, List<IIfcMappingClassTranslationRuleFacade>> _classTranslationRulesByVersionedProfileId = ConstantDictionary<FamilyId, List<IIfcMappingClassTranslationRuleFacade>>.Empty;
    /// <summary>
    /// One instance rule per class rule, unlike the list-valued indexes. A class rule with no entry
    /// here is left out of the result.
    /// </summary>
    private ConstantDictionary<FamilyId, IIfcMappingInstanceTranslationRuleFacade> _instanceTranslationRuleByClassTranslationRuleId = ConstantDictionary<FamilyId, IIfcMappingInstanceTranslationRuleFacade>.Empty;
    /// <summary>
    /// Looked up by the instance translation rule's FamilyId when its import rules are built.
    /// </summary>
    private ConstantDictionary<FamilyId, List<IIfcMappingPropertyImportTranslationRuleFacade>> _propertyImportTranslationRulesByInstanceTranslationRuleId = ConstantDictionary<FamilyId, List<IIfcMappingPropertyImportTranslationRuleFacade>>.Empty;
    /// <summary>
    /// Looked up by the instance translation rule's FamilyId when its export rules are built.
    /// </summary>
    private ConstantDictionary<FamilyId, List<IIfcMappingPropertyExportTranslationRuleFacade>> _propertyExportTranslationRulesByInstanceTranslationRuleId = ConstantDictionary<FamilyId, List<IIfcMappingPropertyExportTranslationRuleFacade>>.Empty;
    /// <summary>
    /// First level of the filter tree: instance filters grouped under the class translation rule
    /// that owns them.
    /// </summary>
    private ConstantDictionary<FamilyId, List<IIfcMappingInstanceFilterFacade>> _instanceFiltersByClassTranslationRuleId = ConstantDictionary<FamilyId, List<IIfcMappingInstanceFilterFacade>>.Empty;
    /// <summary>
    /// Keyed by owning instance filter id. Referenced-object filters are looked up here by their
    /// own FamilyId as well, so they reuse the same family-filter structure.
    /// </summary>
    private ConstantDictionary<FamilyId, List<IIfcMappingFamilyFilterFacade>> _familyFiltersByInstanceFilterId = ConstantDictionary<FamilyId, List<IIfcMappingFamilyFilterFacade>>.Empty;
    /// <summary>
    /// Property filters grouped under their family filter.
    /// </summary>
    private ConstantDictionary<FamilyId, List<IIfcMappingPropertyFilterFacade>> _propertyFiltersByFamilyFilterId = ConstantDictionary<FamilyId, List<IIfcMappingPropertyFilterFacade>>.Empty;
    /// <summary>
    /// At most one referenced-object filter per property filter. Such a filter nests another
    /// instance-filter tree under that property filter.
    /// </summary>
    private ConstantDictionary<FamilyId, IIfcMappingFilterByReferencedObject> _referencedObjectsFiltersByPropertyFilterId = ConstantDictionary<FamilyId, IIfcMappingFilterByReferencedObject>.Empty;

    public IfcMappingDataBuilder(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
    {
        // A null schema is rejected here so that later type-name lookups need no checks.
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);

        _typeDefinitionSchema = typeDefinitionSchema;
    }

    public IfcMappingDataBuilder WithSchemaVersionProfiles(IEnumerable<IIfcMappingSchemaVersionProfileFacade> profiles)
    {
        Guard.ThrowIf.Argument.IsNull(profiles);

        // Replaces rather than appends, so only the last collection passed is used.
        _schemaVersionProfiles = profiles;
        return this;
    }

    public IfcMappingDataBuilder WithClassTranslationRules(IEnumerable<IIfcMappingClassTranslationRuleFacade> classTranslationRules)
    {
        Guard.ThrowIf.Argument.IsNull(classTranslationRules);

        // Grouping is done at once, so later changes to the source sequence do not reach the
        // index.
        _classTranslationRulesByVersionedProfileId = GroupItems(classTranslationRules, classTranslationRule => classTranslationRule.OwningVersionedProfileId);
        return this;
    }

    public IfcMappingDataBuilder WithInstanceTranslationRules(IEnumerable<IIfcMappingInstanceTranslationRuleFacade> instanceTranslationRules)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTranslationRules);

        // Maps each class rule id directly to its single instance rule.
        _instanceTranslationRuleByClassTranslationRuleId = instanceTranslationRules.ToConstantDictionary(instanceTranslationRule => instanceTranslationRule.OwningClassTranslationRuleId);
        return this;
    }

    public IfcMappingDataBuilder WithPropertyImportTranslationRules(IEnumerable<IIfcMappingPropertyImportTranslationRuleFacade> propertyTranslationRules)
    {
        Guard.ThrowIf.Argument.IsNull(propertyTranslationRules);

        // Replaces any import rules indexed earlier.
        _propertyImportTranslationRulesByInstanceTranslationRuleId = GroupItems(propertyTranslationRules, propertyTranslationRule => propertyTranslationRule.OwningInstanceTranslationRuleId);
        return this;
    }

    public IfcMappingDataBuilder WithPropertyExportTranslationRules(IEnumerable<IIfcMappingPropertyExportTranslationRuleFacade> propertyTranslationRules)
    {
        Guard.ThrowIf.Argument.IsNull(propertyTranslationRules);

        // Replaces any export rules indexed earlier.
        _propertyExportTranslationRulesByInstanceTranslationRuleId = GroupItems(propertyTranslationRules, propertyTranslationRule => propertyTranslationRule.OwningInstanceTranslationRuleId);
        return this;
    }

    public IfcMappingDataBuilder WithInstanceFilters(IEnumerable<IIfcMappingInstanceFilterFacade> instanceFilters)
    {
        Guard.ThrowIf.Argument.IsNull(instanceFilters);

        // Replaces any instance filters indexed earlier.
        _instanceFiltersByClassTranslationRuleId = GroupItems(instanceFilters, instanceFilter => instanceFilter.OwningClassTranslationRuleId);
        return this;
    }

    public IfcMappingDataBuilder WithFamilyFilters(IEnumerable<IIfcMappingFamilyFilterFacade> familyFilters)
    {
        Guard.ThrowIf.Argument.IsNull(familyFilters);

        // Replaces any family filters indexed earlier.
        _familyFiltersByInstanceFilterId = GroupItems(familyFilters, familyFilter => familyFilter.OwningInstanceFilterId);
        return this;
    }

    public IfcMappingDataBuilder WithPropertyFilters(IEnumerable<IIfcMappingPropertyFilterFacade> propertyFilters)
    {
        Guard.ThrowIf.Argument.IsNull(propertyFilters);

        // Replaces any property filters indexed earlier.
        _propertyFiltersByFamilyFilterId = GroupItems(propertyFilters, propertyFilter => propertyFilter.OwningFamilyFilterId);
        return this;
    }

    public IfcMappingDataBuilder WithFiltersByReferencedObject(IEnumerable<IIfcMappingFilterByReferencedObject> propertyByReferencedObjectFilters)
    {
        Guard.ThrowIf.Argument.IsNull(propertyByReferencedObjectFilters);

        // Each referenced-object filter is keyed by the property filter it hangs under, not by its
        // own id.
        _referencedObjectsFiltersByPropertyFilterId = propertyByReferencedObjectFilters.ToConstantDictionary(f => f.OwningPropertyFilterId);
        return this;
    }

    public IfcMappingData Build(ProductId productId, string productName)
    {
        // Only the name is guarded here; productId is used for its model id to filter profiles.
        Guard.ThrowIf.Argument.IsNull(productName);

        if (_alreadyBuilt)
        {
            Guard.ThrowHelper.ThrowInvalidOperationException("Ifc mapping data has already been built");
        }
        // The flag is set before any building starts, so even a Build that throws midway cannot be
        // retried on the same builder.
        _alreadyBuilt = true;

        // Errors found while building are gathered here instead of being thrown, and they end up
        // in the returned data.
        var collector = new IfcMappingErrorsCollector();

        ConstantDictionary<IfcVersion, IfcMappingProfile>.Builder profilesBuilder = ConstantDictionary.CreateBuilder<IfcVersion, IfcMappingProfile>();

        // Only profiles whose data object belongs to the product's model are kept, then grouped by
        // schema version. Profiles for versions A, A and B give two groups, and A holds two
        // profiles whose rules are merged.
        IGrouping<IfcVersion, IIfcMappingSchemaVersionProfileFacade>[] profilesGroupedByVersion = _schemaVersionProfiles
                                                                                                      .Where(profile => profile.FamilyId.DataObjectId.ModelId == productId.ModelId)
                                                                                                      .GroupBy(profile => profile.SchemaVersion)
                                                                                                      .ToArray();

        foreach (IGrouping<IfcVersion, IIfcMappingSchemaVersionProfileFacade> profilesForVersion in profilesGroupedByVersion)
        {
            // Each schema version gets its own error sink, so each error is tied to the version in
            // which it was found.
            IErrorsCollector errorsCollectorPerVersion = collector.GetCollectorPerSchemaVersion(profilesForVersion.Key);
            ConstantList<IIfcMappingClassTranslationRule> classTranslationRules = BuildClassTranslationRules(profilesForVersion, errorsCollectorPerVersion);
            // GroupBy gives distinct keys, so Add never meets a version twice.
            profilesBuilder.Add(profilesForVersion.Key, new IfcMappingProfile(classTranslationRules));
        }

        // MoveToConstant hands the builder's contents to the immutable dictionary. GetAll returns
        // the errors of every version.
        return new IfcMappingData(productId, productName, profilesBuilder.MoveToConstant(), collector.GetAll());

    }

    /// <summary>
    /// Gathers the class rules of every profile in one version into one list and sorts it with
    /// ClassTranslationRulesBySerialNumberComparer, so profile order does not decide rule order.
    /// </summary>
    private ConstantList<IIfcMappingClassTranslationRule> BuildClassTranslationRules(IGrouping<IfcVersion, IIfcMappingSchemaVersionProfileFacade> profilesOfSameVersion, IErrorsCollector errorsCollector)
    {
        ConstantList<IIfcMappingClassTranslationRule>.Builder rulesBuilder = ConstantList.CreateBuilder<IIfcMappingClassTranslationRule>();
        foreach (var schemaVersion in profilesOfSameVersion)
        {
            // AddRange enumerates the lazy sequence, so each class rule is actually built at this
            // point.
            rulesBuilder.AddRange(BuildClassTranslationRules(schemaVersion, errorsCollector));
        }

        rulesBuilder.Sort(new ClassTranslationRulesBySerialNumberComparer());
        return rulesBuilder.MoveToConstant();
    }

    private IEnumerable<IIfcMappingClassTranslationRule> BuildClassTranslationRules(IIfcMappingSchemaVersionProfileFacade schemaVersion, IErrorsCollector errorsCollector)
    {
        // A profile with no class rules adds nothing and records no error.
        if (!_classTranslationRulesByVersionedProfileId.TryGetValue(schemaVersion.FamilyId, out List<IIfcMappingClassTranslationRuleFacade>? classTranslationRuleFacades))
        {
            return Enumerable.Empty<IIfcMappingClassTranslationRule>();
        }
        // Class rules that cannot be built come back as null and are dropped here without an
        // error.
        return classTranslationRuleFacades.Select(classTranslationRuleFacade => TryBuildClassTranslationRule(classTranslationRuleFacade, errorsCollector)).WhereNotNull();
    }

    private IfcMappingClassTranslationRule? TryBuildClassTranslationRule(IIfcMappingClassTranslationRuleFacade classTranslationRuleFacade,
                                                                         IErrorsCollector errorsCollector)
    {
        // A class rule needs its instance rule. Without one it is skipped silently, and its
        // filters and property rules are never built.
        if (!_instanceTranslationRuleByClassTranslationRuleId.TryGetValue(classTranslationRuleFacade.FamilyId, out IIfcMappingInstanceTranslationRuleFacade? instanceTranslationRuleFacade))
        {
            return null;
        }
        // The instance rule carries the class rule's IFC class, so both describe the same class.
        IfcMappingInstanceTranslationRule instanceTranslationRule = BuildInstanceTranslationRule(classTranslationRuleFacade.IfcClass, instanceTranslationRuleFacade, errorsCollector);
        // Filter building uses no error collector; missing filter levels just give empty
        // collections.
        ConstantList<IIfcMappingInstanceFilter> instanceFilters = BuildInstanceFilters(classTranslationRuleFacade.FamilyId);

        IfcMappingClassTranslationRuleId? id = new IfcMappingClassTranslationRuleId(classTranslationRuleFacade.FamilyId);
        string name = classTranslationRuleFacade.Name;
        IfcObjectClass ifcClass = classTranslationRuleFacade.IfcClass;
        IIfcMappingInstanceTranslationRule instanceTranslationRuleInterface = instanceTranslationRule;
        int serialNumber = classTranslationRuleFacade.SerialNumber;

        return new IfcMappingClassTranslationRule(id, name, ifcClass, instanceTranslationRuleInterface, instanceFilters, serialNumber);
    }

    /// <summary>
    /// Combines the import rules, as an ordered list, and the export rules, as a dictionary keyed
    /// by family field, under one instance rule id.
    /// </summary>
    private IfcMappingInstanceTranslationRule BuildInstanceTranslationRule(IfcObjectClass ifcObjectClass, IIfcMappingInstanceTranslationRuleFacade instanceTranslationRuleFacade, IErrorsCollector errorsCollector)
    {
        ConstantList<IIfcMappingPropertyImportTranslationRule> propertyImportTranslationRules = BuildPropertyImportTranslationRules(instanceTranslationRuleFacade.FamilyId, errorsCollector);
        ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule> propertyExportTranslationRules = BuildPropertyExportTranslationRules(instanceTranslationRuleFacade.FamilyId, errorsCollector);

        var id = new IfcMappingInstanceTranslationRuleId(instanceTranslationRuleFacade.FamilyId);
        return new IfcMappingInstanceTranslationRule(id, ifcObjectClass, propertyExportTranslationRules, propertyImportTranslationRules);
    }

    private ConstantList<IIfcMappingPropertyImportTranslationRule> BuildPropertyImportTranslationRules(FamilyId instanceTranslationRuleId, IErrorsCollector errorsCollector)
    {
        // No import rules for this instance rule gives an empty list and no error.
        if (!_propertyImportTranslationRulesByInstanceTranslationRuleId.TryGetValue(instanceTranslationRuleId, out List<IIfcMappingPropertyImportTranslationRuleFacade>? propertyTranslationRuleFacades))
        {
            return ConstantList<IIfcMappingPropertyImportTranslationRule>.Empty;
        }

        var rulesBuilder = ConstantList.CreateBuilder<IIfcMappingPropertyImportTranslationRule>();

        // Import duplicates are found by property set name, property name and property type id
        // together, all taken from the main dependency.
        var dupCheckTypedIfcPropertySet = new HashSet<TypedIfcPropertyInfo>();

        foreach (IIfcMappingPropertyImportTranslationRuleFacade propertyImportTranslationRuleFacade in propertyTranslationRuleFacades)
        {
            // A rule whose dependency list is empty is dropped; TryGetMainDependency has already
            // recorded the error.
            if (TryGetMainDependency(propertyImportTranslationRuleFacade.ImportMaskDependencies, errorsCollector, out IfcMappingImportMaskDependency mainDependency))
            {
                // The family field comes from the facade's own FamilyFacadeId and PropertyId.
                // Export rules take theirs from the main dependency instead.
                IfcMappingPropertyImportTranslationRule propertyImportTranslationRule = BuildPropertyImportTranslationRule(propertyImportTranslationRuleFacade.FamilyFacadeId, propertyImportTranslationRuleFacade.PropertyId, propertyImportTranslationRuleFacade, mainDependency);

                var typedIfcPropertyInfo = new TypedIfcPropertyInfo(new IfcPropertyInfo(mainDependency.IfcPropertySetName, mainDependency.IfcPropertyName), mainDependency.IfcPropertyTypeId);
                // The short-circuit means only enabled rules enter the duplicate set. Two enabled
                // rules both mapping set S, property P and type T: the first is kept, the second
                // records an error and is dropped. A disabled rule with that key is always kept
                // and never blocks an enabled one.
                if (propertyImportTranslationRule.IsMappingEnabled && !dupCheckTypedIfcPropertySet.Add(typedIfcPropertyInfo))
                {
                    // The type definition is needed only for its localized name in the message.
                    ITypeDefinition typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typedIfcPropertyInfo.ValueTypeDefinitionId);

                    // A blank or whitespace-only property set name selects the message without a
                    // set name.
                    errorsCollector.Add(string.IsNullOrWhiteSpace(typedIfcPropertyInfo.PropertyInfo.PropertySet)
                                        ? Strings.HasPropertyTranslationRuleDuplicate(typedIfcPropertyInfo.PropertyInfo.Property, typeDefinition.LocalizedName)
                                        : Strings.HasPropertyWithCategoryTranslationRuleDuplicate(typedIfcPropertyInfo.PropertyInfo.PropertySet, typedIfcPropertyInfo.PropertyInfo.Property, typeDefinition.LocalizedName));
                }
                else
                {
                    // Reached both by enabled rules that are not duplicates and by every disabled
                    // rule.
                    rulesBuilder.Add(propertyImportTranslationRule);
                }
            }
        }

        return rulesBuilder.MoveToConstant();
    }

    private ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule> BuildPropertyExportTranslationRules(FamilyId instanceTranslationRuleId, IErrorsCollector errorsCollector)
    {
        // No export rules gives an empty dictionary and no error.
        if (!_propertyExportTranslationRulesByInstanceTranslationRuleId.TryGetValue(instanceTranslationRuleId, out List<IIfcMappingPropertyExportTranslationRuleFacade>? propertyTranslationRuleFacades))
        {
            return ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule>.Empty;
        }

        ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule>.Builder rulesBuilder = ConstantDictionary.CreateBuilder<FamilyFieldId, IIfcMappingPropertyExportTranslationRule>();
        foreach (IIfcMappingPropertyExportTranslationRuleFacade propertyExportTranslationRuleFacade in propertyTranslationRuleFacades)
        {
            // The main dependency decides the family field this export rule reads from.
            if (TryGetMainDependency(propertyExportTranslationRuleFacade.ExportMaskDependencies, errorsCollector, out IfcMappingExportMaskDependency mainDependency))
            {
                IfcMappingPropertyExportTranslationRule propertyExportTranslationRule = BuildPropertyExportTranslationRule(mainDependency.FamilyFacadeId, mainDependency.FieldId, propertyExportTranslationRuleFacade);
                // The first rule for a given family field wins. Unlike the import side, duplicates
                // are checked whether or not a rule is enabled.
                if (!rulesBuilder.TryAdd(new FamilyFieldId(mainDependency.FamilyFacadeId, mainDependency.FieldId), propertyExportTranslationRule))
                {
                    CollectPropertyTranslationRuleDuplicateError(propertyExportTranslationRuleFacade, errorsCollector);
                }
            }
        }

        return rulesBuilder.MoveToConstant();
    }

    /// <summary>
    /// Builds the duplicate message from the facade's own IFC property name, category and type, not
    /// from its dependency.
    /// </summary>
    private void CollectPropertyTranslationRuleDuplicateError(IIfcMappingPropertyExportTranslationRuleFacade propertyExportTranslationRuleFacade, IErrorsCollector errorsCollector)
    {
        IfcPropertyName ifcPropertyName = propertyExportTranslationRuleFacade.IfcPropertyName;
        string ifcCategory = propertyExportTranslationRuleFacade.IfcCategory;
        string ifcPropertyTypeName = GetIfcPropertyTypeName(propertyExportTranslationRuleFacade);

        // Only a null or empty category selects the message without a category; a whitespace-only
        // category still goes into the category message.
        errorsCollector.Add(string.IsNullOrEmpty(ifcCategory)
                            ? Strings.HasMappedPropertyTranslationRuleDuplicate(ifcPropertyName.Name, ifcPropertyTypeName)
                            : Strings.HasMappedPropertyWithCategoryTranslationRuleDuplicate(ifcCategory, ifcPropertyName, ifcPropertyTypeName));
    }

    private string GetIfcPropertyTypeName(IIfcMappingPropertyExportTranslationRuleFacade translationRule)
    {
        TypeDefinitionId ifcPropertyTypeTid = translationRule.IfcPropertyTypeId;
        // TypeDefinitionId.Empty gives the "unknown type" text and skips the schema lookup.
        return ifcPropertyTypeTid == TypeDefinitionId.Empty ? Strings.UnknownType : _typeDefinitionSchema.GetTypeDefinition(ifcPropertyTypeTid).LocalizedName;
    }

    /// <summary>
    /// Shared by import and export rules through the generic dependency type. It returns false only
    /// for an empty list.
    /// </summary>
    private static bool TryGetMainDependency<TDependency>(IReadOnlyList<TDependency> dependencies, IErrorsCollector errorsCollector, [MaybeNullWhen(false)] out TDependency dependency)
    {
        // Для описания правила загрузки/выгрузки через маску может быть создано несколько дополнительных зависимостей, вспомогательных для основной.
        // Первая - главная.
        if (dependencies.Count == 0)
        {
            // The error goes to the caller's version collector, and the rule is then skipped by
            // the caller.
            errorsCollector.Add(Strings.PropertyTranslationRuleIsCorrupted);
            dependency = default;
            return false;
        }

        TDependency firstDependency = dependencies[0];
        // A null first dependency throws instead of being collected as an error, which stops the
        // whole Build.
        Guard.ThrowIf.Argument.IsNull(firstDependency);
        dependency = firstDependency;

        return true;
    }

    /// <summary>
    /// The mask gets the full dependency list, main one included. Name, type and property set come
    /// from the main dependency alone.
    /// </summary>
    private static IfcMappingPropertyImportTranslationRule BuildPropertyImportTranslationRule(ModelsRepository.DataProvider.FamilyFacadeId familyFacadeId, ModelsRepository.DataProvider.DataValueFieldId propertyId, IIfcMappingPropertyImportTranslationRuleFacade facade, IfcMappingImportMaskDependency mainDependency)
    {
        return new IfcMappingPropertyImportTranslationRule(facade.FamilyId,
                                new FamilyFieldId(familyFacadeId, propertyId),
                                new IfcPropertyName(mainDependency.IfcPropertyName),
                                mainDependency.IfcPropertyTypeId,
                                mainDependency.IfcPropertySetName,
                                new IfcMappingPropertyImportMask(facade.ImportMaskExpression, facade.ImportMaskDependencies.ToConstantList()));
    }

    /// <summary>
    /// The family field is passed in by the caller, while name, type and category come from the
    /// facade itself.
    /// </summary>
    private static IfcMappingPropertyExportTranslationRule BuildPropertyExportTranslationRule(ModelsRepository.DataProvider.FamilyFacadeId familyFacadeId, ModelsRepository.DataProvider.DataValueFieldId propertyId, IIfcMappingPropertyExportTranslationRuleFacade facade)
    {
        return new IfcMappingPropertyExportTranslationRule(facade.FamilyId,
                                new FamilyFieldId(familyFacadeId, propertyId),
                                facade.IfcPropertyName,
                                facade.IfcPropertyTypeId,
                                facade.IfcCategory,
                                new IfcMappingPropertyExportMask(facade.ExportMaskExpression, facade.ExportMaskDependencies.ToConstantList()));
    }

    /// <summary>
    /// Works in three steps: collect every referenced-object filter reachable from these instance
    /// filters, build those innermost first, then build the top-level instance filters in
    /// serial-number order against the result.
    /// </summary>
    private ConstantList<IIfcMappingInstanceFilter> BuildInstanceFilters(FamilyId classTranslationRuleId)
    {
        if (!_instanceFiltersByClassTranslationRuleId.TryGetValue(classTranslationRuleId, out List<IIfcMappingInstanceFilterFacade>? instanceFilterFacades))
        {
            return ConstantList<IIfcMappingInstanceFilter>.Empty;
        }

        // The stack's top holds the most deeply nested referenced-object filters, the ones found
        // last.
        Stack<IIfcMappingFilterByReferencedObject> orderedRecursiveFilters = GetOrderedRecursiveFilters(instanceFilterFacades);
        // Built before the top-level filters, so every property filter can find its nested filter
        // ready.
        ReadOnlyDictionary<FamilyId, IfcMappingInstanceFilter> referencedObjectFilters = GetReferencedObjectFilters(orderedRecursiveFilters);

        var rulesBuilder = ConstantList.CreateBuilder<IIfcMappingInstanceFilter>();
        // OrderBy is stable, so filters with equal serial numbers keep their input order.
        IEnumerable<IIfcMappingInstanceFilterFacade> orderedInstanceFilterFacades = instanceFilterFacades.OrderBy(f => f.SerialNumber);
        foreach (IIfcMappingInstanceFilterFacade instanceFilterFacade in orderedInstanceFilterFacades)
        {
            ConstantList<IfcMappingFamilyFilter> familyFilters = BuildFamilyFilters(instanceFilterFacade.FamilyId, referencedObjectFilters);

            var id = new IfcMappingInstanceFilterId(instanceFilterFacade.FamilyId);
            string name = instanceFilterFacade.Name;
            rulesBuilder.Add(new IfcMappingInstanceFilter(id, name, familyFilters));
        }
        return rulesBuilder.MoveToConstant();
    }

    /// <summary>
    /// Breadth-first walk starting from the given instance filter ids. Every referenced-object
    /// filter found has its own id queued, because its family filters are stored under that id too.
    /// The walk ends when the queue runs empty.
    /// </summary>
    private Stack<IIfcMappingFilterByReferencedObject> GetOrderedRecursiveFilters(ReadOnlyList<IIfcMappingInstanceFilterFacade> filters)
    {
        var orderedRecursiveFilters = new Stack<IIfcMappingFilterByReferencedObject>();
        var filterIdsToCheck = new Queue<FamilyId>();
        foreach (IIfcMappingInstanceFilterFacade filter in filters)
        {
            filterIdsToCheck.Enqueue(filter.FamilyId);
        }

        // Имея стартовый набор фильтров по объекту, мы на следующем проходе попробуем обойти все фильтры по свойствам в них (их набор будет меняться рекурсивно)
        while (filterIdsToCheck.TryDequeue(out FamilyId ownerFilterId))
        {
            // An id with no family filters adds nothing more.
            if (_familyFiltersByInstanceFilterId.TryGetValue(ownerFilterId, out List<IIfcMappingFamilyFilterFacade>? familyFilterFacades))
            {
                foreach (IIfcMappingFamilyFilterFacade familyFilterFacade in familyFilterFacades)
                {
                    PushOrderedRecursiveFilters(familyFilterFacade, orderedRecursiveFilters, filterIdsToCheck);
                }
            }
        }

        return orderedRecursiveFilters;
    }

    private void PushOrderedRecursiveFilters(IIfcMappingFamilyFilterFacade familyFilter, Stack<IIfcMappingFilterByReferencedObject> orderedRecursiveFilters, Queue<FamilyId> filterIdsToCheck)
    {
        // A family filter without property filters cannot lead to nested filters.
        if (!_propertyFiltersByFamilyFilterId.TryGetValue(familyFilter.FamilyId, out List<IIfcMappingPropertyFilterFacade>? propertyFilters))
        {
            return;
        }

        foreach (IIfcMappingPropertyFilterFacade propertyFilter in propertyFilters)
        {
            FamilyId propertyFilterId = propertyFilter.FamilyId;
            // Only property filters that have a referenced-object filter add a level to the walk.
            if (_referencedObjectsFiltersByPropertyFilterId.TryGetValue(propertyFilterId, out IIfcMappingFilterByReferencedObject? foundReferencedObjectFilter))
            {
                // Pushed in discovery order. Chain I → R1 → R2 pushes R1 then R2, so R2 is popped
                // and built first.
                orderedRecursiveFilters.Push(foundReferencedObjectFilter);
                // Queuing the nested filter's id lets the walk go on into its own family filters.
                filterIdsToCheck.Enqueue(foundReferencedObjectFilter.FamilyId);
            }
        }
    }

    private ReadOnlyDictionary<FamilyId, IfcMappingInstanceFilter> GetReferencedObjectFilters(Stack<IIfcMappingFilterByReferencedObject> orderedRecursiveFilters)
    {
        // Sized to the number of filters collected, since each popped filter adds one entry.
        var referencedObjectFilters = new Dictionary<FamilyId, IfcMappingInstanceFilter>(orderedRecursiveFilters.Count);

        // Фильтры зарегистрированные позже могут содержать фильтры зарегистрированные раньше (т.е. только после регистрации всех) зависимых, в обратном случае - нет.
        // При этом более глубокие фильтры регистрируются раньше перед родительскими.
        // Соответственно, для существующих чтобы быть абсолютно корректными нужно в обратном порядке заполнить список конкретных экземпляров фильтров.
        while (orderedRecursiveFilters.TryPop(out IIfcMappingFilterByReferencedObject? referencedObjectFilter))
        {
            // Each filter's family filters are built against the entries added so far. In the
            // chain I → R1 → R2, R2 is built first with nothing nested, then R1 finds R2 through
            // its property filter.
            var refObjFilter = new IfcMappingInstanceFilter(new IfcMappingInstanceFilterId(referencedObjectFilter.FamilyId), referencedObjectFilter.Name, BuildFamilyFilters(referencedObjectFilter.FamilyId, referencedObjectFilters));
            // Keyed by the owning property filter id, which GetPropertyFilter looks up.
            // Dictionary.Add throws if the same key comes twice.
            referencedObjectFilters.Add(referencedObjectFilter.OwningPropertyFilterId, refObjFilter);
        }

        return referencedObjectFilters;
    }

    /// <summary>
    /// Serves both top-level instance filters and referenced-object filters, because both keep
    /// their family filters in the same index.
    /// </summary>
    private ConstantList<IfcMappingFamilyFilter> BuildFamilyFilters(FamilyId instanceFilterId, ReadOnlyDictionary<FamilyId, IfcMappingInstanceFilter> referencedObjectFilters)
    {
        if (!_familyFiltersByInstanceFilterId.TryGetValue(instanceFilterId, out List<IIfcMappingFamilyFilterFacade>? familyFilterFacades))
        {
            return ConstantList<IfcMappingFamilyFilter>.Empty;
        }

        ConstantList<IfcMappingFamilyFilter>.Builder instanceFilterBuilder = ConstantList.CreateBuilder<IfcMappingFamilyFilter>();
        // Family filters are ordered by serial number, keeping input order for ties.
        IEnumerable<IIfcMappingFamilyFilterFacade> orderedFamilyFilterFacades = familyFilterFacades.OrderBy(facade => facade.SerialNumber);
        foreach (IIfcMappingFamilyFilterFacade familyFilterFacade in orderedFamilyFilterFacades)
        {
            ConstantSet<IfcMappingPropertyFilter> propertyFilters = BuildPropertyFilters(familyFilterFacade.FamilyId, referencedObjectFilters);
            // The family location and its level are combined into one hierarchy position.
            instanceFilterBuilder.Add(new IfcMappingFamilyFilter(new IfcMappingFamilyFilterId(familyFilterFacade.FamilyId), familyFilterFacade.SelectedFamilyFacadeId, familyFilterFacade.FamilyCondition,
                                                                 familyFilterFacade.AbsenceFamilyLocation, new FamilyLocationInHierarchy(familyFilterFacade.FamilyLocation, familyFilterFacade.FamilyLocationLevel),
                                                                 propertyFilters));
        }

        return instanceFilterBuilder.MoveToConstant();
    }

    /// <summary>
    /// Property filters go into a set instead of the ordered list used for family filters, so their
    /// order is not kept.
    /// </summary>
    private ConstantSet<IfcMappingPropertyFilter> BuildPropertyFilters(FamilyId familyFilterId, ReadOnlyDictionary<FamilyId, IfcMappingInstanceFilter> referencedObjectFilters)
    {
        if (!_propertyFiltersByFamilyFilterId.TryGetValue(familyFilterId, out List<IIfcMappingPropertyFilterFacade>? propertyFilterFacades))
        {
            return ConstantSet<IfcMappingPropertyFilter>.Empty;
        }

        // The set builder is filled in the stored order of the property filters and then made
        // constant.
        ConstantSet<IfcMappingPropertyFilter>.Builder propertyFilters = ConstantSet.CreateBuilder<IfcMappingPropertyFilter>();
        foreach (IIfcMappingPropertyFilterFacade propertyFilterFacade in propertyFilterFacades)
        {
            propertyFilters.Add(GetPropertyFilter(propertyFilterFacade, referencedObjectFilters));
        }

        return propertyFilters.MoveToConstant();
    }

    private static IfcMappingPropertyFilter GetPropertyFilter(IIfcMappingPropertyFilterFacade propertyFilter, ReadOnlyDictionary<FamilyId, IfcMappingInstanceFilter> referencedObjectFilters)
    {
        // A property filter that owns a referenced-object filter gets the fully built nested
        // filter; any other gets None.
        Optional<IfcMappingInstanceFilter> referencedObjectFilter = referencedObjectFilters.TryGetValue(propertyFilter.FamilyId, out IfcMappingInstanceFilter? foundReferencedObjectFilter)
                                                                     ? foundReferencedObjectFilter
                                                                     : Optional<IfcMappingInstanceFilter>.None;

        // Conditions are passed on as a constant list next to the filter's expression and property
        // id.
        return new IfcMappingPropertyFilter(new IfcMappingPropertyFilterId(propertyFilter.FamilyId), propertyFilter.PropertyId, referencedObjectFilter, propertyFilter.Expression, propertyFilter.PropertyFilterConditions.ToConstantList());
    }

    /// <summary>
    /// Groups items by key, keeping input order within each list. Items a(k1), b(k2), c(k1) give
    /// k1: [a, c] and k2: [b]. An empty input gives an empty dictionary.
    /// </summary>
    private static ConstantDictionary<TKey, List<TValue>> GroupItems<TKey, TValue>(IEnumerable<TValue> items, Func<TValue, TKey> keySelector)
    {
        ConstantDictionary<TKey, List<TValue>>.Builder builder = ConstantDictionary.CreateBuilder<TKey, List<TValue>>();
        foreach (TValue item in items)
        {
            // GetOrAdd creates the list only when a key is first met, and later items with that
            // key are appended to it.
            builder.GetOrAdd(keySelector(item), () => new List<TValue>()).Add(item);
        }

        return builder.MoveToConstant();
    }
}
