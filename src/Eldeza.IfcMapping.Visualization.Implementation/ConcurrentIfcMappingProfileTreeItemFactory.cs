/*
 * Builds the editable tree of an IFC mapping profile from saved presets and family data. The tree
 * has a root, one version node per supported IFC version, class translation rules with their
 * instance rule, family and property translation rules, and family and property filters. Most
 * Create methods take a parent node and an optional preset: with a preset they copy its saved
 * values onto the new node, and without one they use localized default names and empty filters.
 * Problems found in presets are added to the editing errors collector instead of being thrown, so
 * the tree is still built. Callers work top-down, because each child needs its parent node and the
 * version node supplies the schema version used for class and property lookups.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    /// <summary>
    /// The container gives one factory to each project lifetime scope, so every tree built within
    /// that project shares the same collaborators and errors collector.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcMappingProfileTreeItemFactory : IConcurrentIfcMappingProfileTreeItemFactory
    {
        private readonly IPropertyFilterExpressionConverter<IfcMappingPropertyFilter> _filterExpressionConverter;
        private readonly IConcurrentTemplateConfigurationTreeItemValidator _validator;
        private readonly IConcurrentIfcMappingProfileEditingErrorsCollector _editingErrorsCollector;
        private readonly IVisibleOrReferencePropertiesOrderer _propertiesOrderer;
        private readonly IConcurrentIfcMappingProfileTreeItemValidator _treeItemValidator;
        private readonly IConcurrentIfcStandardDefinitionsProvider _ifcStandardDefinitionsProvider;
        private readonly IConcurrentIfcValueTypeCorrespondencesProvider _ifcValueTypeCorrespondencesProvider;
        private readonly IConcurrentIfcObjectClassUsageProvider _objectClassUsageProvider;
        /// <summary>
        /// Created here instead of being injected, and used only to turn an IfcVersion into the
        /// display name of a version node.
        /// </summary>
        private readonly IConcurrentLocalizedConverter _localizedEnumConverter = new ConcurrentLocalizedEnumConverter<IfcVersion>();

        public ConcurrentIfcMappingProfileTreeItemFactory(
            IPropertyFilterExpressionConverter<IfcMappingPropertyFilter> filterExpressionConverter,
            IConcurrentTemplateConfigurationTreeItemValidator validator,
            IConcurrentIfcMappingProfileEditingErrorsCollector editingErrorsCollector,
            IVisibleOrReferencePropertiesOrderer propertiesOrderer, 
            IConcurrentIfcMappingProfileTreeItemValidator treeItemValidator,
            IConcurrentIfcStandardDefinitionsProvider ifcStandardDefinitionsProvider,
            IConcurrentIfcValueTypeCorrespondencesProvider ifcValueTypeCorrespondencesProvider,
            IConcurrentIfcObjectClassUsageProvider objectClassUsageProvider)
        {
            // Every dependency is checked before any field is assigned, so a partly built factory
            // can never exist.
            Guard.ThrowIf.Argument.IsNull(objectClassUsageProvider, nameof(objectClassUsageProvider));
            Guard.ThrowIf.Argument.IsNull(ifcValueTypeCorrespondencesProvider, nameof(ifcValueTypeCorrespondencesProvider));
            Guard.ThrowIf.Argument.IsNull(ifcStandardDefinitionsProvider, nameof(ifcStandardDefinitionsProvider));
            Guard.ThrowIf.Argument.IsNull(treeItemValidator, nameof(treeItemValidator));
            Guard.ThrowIf.Argument.IsNull(propertiesOrderer, nameof(propertiesOrderer));
            Guard.ThrowIf.Argument.IsNull(editingErrorsCollector, nameof(editingErrorsCollector));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(filterExpressionConverter, nameof(filterExpressionConverter));

            _filterExpressionConverter = filterExpressionConverter;
            _validator = validator;
            _editingErrorsCollector = editingErrorsCollector;
            _propertiesOrderer = propertiesOrderer;
            _treeItemValidator = treeItemValidator;
            _ifcStandardDefinitionsProvider = ifcStandardDefinitionsProvider;
            _ifcValueTypeCorrespondencesProvider = ifcValueTypeCorrespondencesProvider;
            _objectClassUsageProvider = objectClassUsageProvider;
        }


        /// <summary>
        /// Returns a root with one version child for each entry in IfcVersions.SupportedVersions,
        /// in that order. No class rules are added here; later calls attach them under a version
        /// node.
        /// </summary>
        public IfcMappingProfileRootTreeItem CreateRootTreeItem(ProductId profileId, string profileName)
        {
            Guard.ThrowIf.Argument.IsNull(profileName, nameof(profileName));

            var rootTreeItem = new IfcMappingProfileRootTreeItem(profileId, profileName);
            foreach (var version in IfcVersions.SupportedVersions)
            {
                rootTreeItem.AddItem(CreateVersionTreeItem(rootTreeItem, version));
            }

            return rootTreeItem;
        }


        public IfcMappingProfileClassTranslationRuleTreeItem CreateClassTranslationRuleTreeItem(
            IfcMappingProfileVersionTreeItem parent,
            IIfcMappingClassTranslationRule? preset)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            // When the provider has no class table for the parent's schema version, an empty
            // dictionary is used, so the node is still created but offers no IFC classes to choose
            // from.
            if (!_ifcStandardDefinitionsProvider.TryGetIfcClasses(parent.SchemaVersion, out var ifcClasses))
            {
                ifcClasses = ConstantDictionary<IfcObjectClass, IfcClassInfo>.Empty;
            }

            var ruleTreeItem = new IfcMappingProfileClassTranslationRuleTreeItem(
                preset?.Id ?? null,
                preset?.Name ?? Strings.GroupOfElements,
                parent,
                ifcClasses,
                _treeItemValidator,
                _objectClassUsageProvider);

            // The preset's class can only be resolved after construction, because
            // ResolveIfcClassEntry looks it up in the class table the node was given.
            if (preset is not null)
            {
                ruleTreeItem.IfcObjectClass = ruleTreeItem.ResolveIfcClassEntry(preset.IfcObjectClass);
            }

            // Every class rule gets exactly one instance rule child, built from the preset's
            // instance rule or from defaults when there is no preset.
            var instanceRuleTreeItem = CreateInstanceTranslationRuleTreeItem(ruleTreeItem, preset?.InstanceTranslationRule);
            ruleTreeItem.AddItem(instanceRuleTreeItem);

            return ruleTreeItem;
        }


        /// <summary>
        /// Only the Id comes from the preset. The display name is always Strings.ImportExportData,
        /// whatever the preset holds.
        /// </summary>
        public IfcMappingProfileInstanceTranslationRuleTreeItem CreateInstanceTranslationRuleTreeItem(
            IfcMappingProfileClassTranslationRuleTreeItem parent,
            IIfcMappingInstanceTranslationRule? preset)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            return new IfcMappingProfileInstanceTranslationRuleTreeItem(
                preset?.Id ?? null,
                Strings.ImportExportData,
                parent);
        }


        /// <summary>
        /// Adds one property child for every entry in facadeData.Properties, with no filtering or
        /// reordering, unlike family filters, which go through the properties orderer.
        /// </summary>
        public IfcMappingProfileFamilyTranslationRuleTreeItem CreateFamilyTranslationRuleTreeItem(
            IfcMappingProfileInstanceTranslationRuleTreeItem parent,
            IFamilyFacadeData facadeData,
            IIfcMappingInstanceTranslationRule? preset)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            
            var familyTreeItem = new IfcMappingProfileFamilyTranslationRuleTreeItem(
                FamilyDisplayNames.Get(facadeData),
                parent,
                facadeData.FacadeId,
                _treeItemValidator);

            foreach (var propertyData in facadeData.Properties)
            {
                // Export and import presets are matched by the same key, the facade id plus the
                // property id. For facade F and property P, the export rule is
                // TranslationToIfc[(F,P)] and the import rule is the first import rule whose
                // FamilyFieldId is (F,P).
                var familyFieldId = new FamilyFieldId(facadeData.FacadeId, propertyData.Id);
                // The comparison with true turns a null preset, where the conditional access
                // yields null, into the same "no export preset" branch as a missing key.
                var exportPreset = preset?.TranslationToIfc.TryGetValue(familyFieldId, out var presetTranslationToIfc) == true 
                    ? presetTranslationToIfc 
                    : null;
                var importPreset = preset?.ImportTranslationRules.AsEnumerable().FirstOrDefault(rule => rule.FamilyFieldId == familyFieldId);
                
                var propertyTreeItem = CreatePropertyTranslationRuleTreeItem(familyTreeItem, propertyData, exportPreset, importPreset);
                familyTreeItem.AddItem(propertyTreeItem);
            }

            return familyTreeItem;
        }


        /// <summary>
        /// The order of the steps matters. The consistency check only records errors. Restoring
        /// sets the IFC name, category and type. The name is then cleared if it only repeats the
        /// family property name, which needs the restored value. The masks come last and are set
        /// only for the directions that have a preset.
        /// </summary>
        public IfcMappingProfilePropertyTranslationRuleTreeItem CreatePropertyTranslationRuleTreeItem(
            IfcMappingProfileFamilyTranslationRuleTreeItem parent,
            IPropertyData propertyData,
            IIfcMappingPropertyExportTranslationRule? exportPreset,
            IIfcMappingPropertyImportTranslationRule? importPreset)
        {
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            var name = propertyData.Name;
            var propertyTreeItem = new IfcMappingProfilePropertyTranslationRuleTreeItem(
                name,
                parent,
                propertyData,
                new IfcMappingPropertyTranslationRuleFamilyIds(exportPreset?.FamilyId, importPreset?.FamilyId), 
                _ifcStandardDefinitionsProvider,
                _ifcValueTypeCorrespondencesProvider,
                _treeItemValidator);

            CollectErrorIfRulesAreInInconsistentState(exportPreset, importPreset, propertyData);

            RestoreIfcPropertyInfo(propertyTreeItem, parent.SchemaVersion, propertyData, exportPreset, importPreset);

            EmptyIfcPropertyNameIfSameAsFamilyPropertyName(propertyTreeItem, propertyData);

            RestoreImportSpecificInfoFromPreset(propertyTreeItem, importPreset);

            RestoreExportSpecificInfoFromPreset(propertyTreeItem, exportPreset);

            return propertyTreeItem;
        }


        /// <summary>
        /// Same as the overload below except for the parent type. The name falls back to
        /// Strings.Filter when there is no preset.
        /// </summary>
        public IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterTreeItem(
            IfcMappingProfileClassTranslationRuleTreeItem parent,
            IIfcMappingInstanceFilter? preset)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            return new IfcMappingProfileInstanceFilterTreeItem(
                preset?.Id ?? null,
                preset?.Name ?? Strings.Filter,
                parent);
        }


        public IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterTreeItem(
            IfcMappingProfilePropertyFilterTreeItem parent,
            IIfcMappingInstanceFilter? preset)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            return new IfcMappingProfileInstanceFilterTreeItem(
                preset?.Id ?? null,
                preset?.Name ?? Strings.Filter,
                parent);
        }


        /// <summary>
        /// Builds a family filter node whose property children come from the properties orderer,
        /// not from the full property list. After the children are built, preset filters on unknown
        /// or hidden properties are reported as editing errors, and both errors can be added for
        /// the same preset.
        /// </summary>
        public IfcMappingProfileFamilyFilterTreeItem CreateFamilyFilterTreeItem(
            IfcMappingProfileInstanceFilterTreeItem parent,
            IFamilyFacadeData facadeData,
            IFamilyFilter? preset)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            // The Id is kept only when the preset is the concrete IfcMappingFamilyFilter. Any
            // other IFamilyFilter implementation yields a node with a null id.
            var ruleId = (preset as IfcMappingFamilyFilter)?.Id;
            var familyTreeItem = new IfcMappingProfileFamilyFilterTreeItem(ruleId, facadeData, parent, _validator);

            if (preset is not null)
            {
                familyTreeItem.Condition = preset.Condition;
                familyTreeItem.FamilyLocation = preset.FamilyLocation.Location;
                familyTreeItem.FamilyLocationLevel = preset.FamilyLocation.Level;
                familyTreeItem.AbsenceFamilyLocation = preset.AbsenceFamilyLocation;
            }

            foreach (var propertyData in _propertiesOrderer.SelectAndOrder(facadeData))
            {
                // If the preset holds several filters for the same field, only the first is
                // restored. Properties without a matching filter get a fresh empty filter in
                // CreatePropertyFilterItem.
                var filter = preset?.PropertyFilters.FirstOrDefault(filter => filter.FieldId == propertyData.Id);
                familyTreeItem.AddItem(CreatePropertyFilterItem(familyTreeItem, propertyData, filter));
            }

            // With no preset there is nothing to check against the facade, so the node is returned
            // as built.
            if (preset is null)
            {
                return familyTreeItem;
            }

            if (DoesPresetHaveExcessPropertyFilter(facadeData, preset))
            {
                _editingErrorsCollector.AddErrorMessage(Strings.FamilyFilterHasFilterByUnknownProperty(facadeData.Name));
            }

            if (DoesPresetHaveFilterByHiddenProperty(facadeData, preset))
            {
                _editingErrorsCollector.AddErrorMessage(Strings.FamilyFilterHasFilterByHiddenProperty(facadeData.Name));
            }
            return familyTreeItem;
        }


        public IfcMappingProfilePropertyFilterTreeItem CreatePropertyFilterItem(
            IfcMappingProfileFamilyFilterTreeItem parent,
            IPropertyData propertyData,
            IPropertyFilter? preset)
        {
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            // A preset of any other filter type, or none, is replaced by a new filter for this
            // property with a null id, no instance filter, an empty string and no conditions.
            var filter = preset as IfcMappingPropertyFilter
                ?? new IfcMappingPropertyFilter(null, propertyData.Id, Optional<IfcMappingInstanceFilter>.None, string.Empty, ConstantList<PropertyFilterCondition>.Empty);
            return new IfcMappingProfilePropertyFilterTreeItem(filter, propertyData, parent, _filterExpressionConverter);
        }


        private IfcMappingProfileVersionTreeItem CreateVersionTreeItem(IfcMappingProfileRootTreeItem parent, IfcVersion version)
        {
            return new IfcMappingProfileVersionTreeItem(_localizedEnumConverter.Convert(version), parent, version);
        }


        /// <summary>
        /// Export and import rules for one property are expected to come as a pair. Neither present
        /// is valid, exactly one present is inconsistent, and when both are present they must agree
        /// on IFC property name, category, family field and type.
        /// </summary>
        private void CollectErrorIfRulesAreInInconsistentState(
            IIfcMappingPropertyExportTranslationRule? exportPreset,
            IIfcMappingPropertyImportTranslationRule? importPreset,
            IPropertyData propertyData)
        {
            if (exportPreset is null && importPreset is null)
            {
                return;
            }

            if (exportPreset is null || importPreset is null)
            {
                _editingErrorsCollector.AddErrorMessage(Strings.IfcPropertyTranslationRuleIsInconsistent(propertyData.Name));
                return;
            }

            // All four fields are compared together, so a pair that differs in several of them
            // still adds one message. For example, export category "Pset_A" against import
            // category "Pset_B" with everything else equal gives a single inconsistency error.
            if (!exportPreset.IfcPropertyName.Equals(importPreset.IfcPropertyName) ||
                exportPreset.IfcPropertyCategory != importPreset.IfcPropertyCategory ||
                exportPreset.FamilyFieldId != importPreset.FamilyFieldId ||
                exportPreset.IfcPropertyType != importPreset.IfcPropertyType)
            {
                _editingErrorsCollector.AddErrorMessage(Strings.IfcPropertyTranslationRuleIsInconsistent(propertyData.Name));
            }
        }
        
        /// <summary>
        /// True when any preset filter's FieldId matches none of the facade's properties. A preset
        /// with no property filters gives false.
        /// </summary>
        private static bool DoesPresetHaveExcessPropertyFilter(IFamilyFacadeData facadeData, IFamilyFilter preset)
        {
            return preset.PropertyFilters.Any(filter => facadeData.Properties.All(property => property.Id != filter.FieldId));
        }

        /// <summary>
        /// The import mask is rebuilt from the preset's mask and dependencies and bound to this
        /// tree item. Without an import preset, the item keeps its default mask.
        /// </summary>
        private static void RestoreImportSpecificInfoFromPreset(
            IfcMappingProfilePropertyTranslationRuleTreeItem treeItem,
            IIfcMappingPropertyImportTranslationRule? importPreset)
        {
            if (importPreset is null)
            {
                return;
            }

            treeItem.IfcImportMask = new IfcImportMaskOfTreeItem(
                new IfcMappingPropertyImportMask(importPreset.ImportMask.Mask, importPreset.ImportMask.Dependencies),
                treeItem);
        }

        /// <summary>
        /// Mirrors the import case for the export mask. With no export preset, the export mask is
        /// left unchanged.
        /// </summary>
        private static void RestoreExportSpecificInfoFromPreset(
            IfcMappingProfilePropertyTranslationRuleTreeItem treeItem,
            IIfcMappingPropertyExportTranslationRule? exportPreset)
        {
            if (exportPreset is null)
            {
                return;
            }

            treeItem.IfcExportMask = new IfcExportMaskOfTreeItem(
                new IfcMappingPropertyExportMask(exportPreset.ExportMask.Mask, exportPreset.ExportMask.Dependencies),
                treeItem);
        }

        /// <summary>
        /// The export rule wins over the import rule for name, category and type id, and the import
        /// rule is used only when the export rule is missing.
        /// </summary>
        private void RestoreIfcPropertyInfo(
            IfcMappingProfilePropertyTranslationRuleTreeItem treeItem,
            IfcVersion schemaVersion,
            IPropertyData propertyData,
            IIfcMappingPropertyExportTranslationRule? exportPreset, 
            IIfcMappingPropertyTranslationRule? importPreset)
        {
            var translationRule = exportPreset ?? importPreset;
            if (translationRule is null)
            {
                return;
            }

            treeItem.IfcPropertyNameOnPropertyPage = new StringWithSuggestions(translationRule.IfcPropertyName.Name);
            treeItem.IfcPropertyCategory = new StringWithSuggestions(translationRule.IfcPropertyCategory);

            var typeDefinitionId = translationRule.IfcPropertyType;
            // An empty type id means the rule names no IFC type, so the type info is cleared and
            // no correspondence lookup is tried.
            if (typeDefinitionId == TypeDefinitionId.Empty)
            {
                treeItem.PropertyType = IfcMappingEldezaPropertyTypeInfo.Empty;
                return;
            }
            
            // The IFC data type exists only on export rules. For an import-only rule it is
            // IfcTypeInfo.Empty, which makes TryGetCorrespondence use the default correspondence.
            var ifcDataType = exportPreset?.IfcDataType ?? IfcTypeInfo.Empty;
            // When the provider knows no correspondence, the type info is built directly from the
            // type id, the localized name of the family property's type and the IFC data type.
            treeItem.PropertyType = TryGetCorrespondence(schemaVersion, typeDefinitionId, ifcDataType, out var correspondence)
                ? correspondence.EldezaPropertyType
                : new IfcMappingEldezaPropertyTypeInfo(typeDefinitionId, propertyData.Type.LocalizedName, ifcDataType);
        }

        /// <summary>
        /// A named IFC data type asks for the exact correspondence for that data type. A null or
        /// empty name falls back to the default correspondence for the schema version and type
        /// definition.
        /// </summary>
        private bool TryGetCorrespondence(IfcVersion schemaVersion, TypeDefinitionId typeDefinitionId, IfcTypeInfo ifcDataType,
            [MaybeNullWhen(false)] out IfcValueTypeCorrespondence correspondence)
        {
            if (!string.IsNullOrEmpty(ifcDataType.Name))
            {
                return _ifcValueTypeCorrespondencesProvider.TryGetCorrespondence(schemaVersion, typeDefinitionId, ifcDataType, out correspondence);
            }

            return _ifcValueTypeCorrespondencesProvider.TryGetDefaultCorrespondence(schemaVersion, typeDefinitionId, out correspondence);
        }
        
        /// <summary>
        /// Only filters on properties that exist but are neither visible nor reference count here.
        /// Filters on unknown properties are caught by DoesPresetHaveExcessPropertyFilter.
        /// </summary>
        private static bool DoesPresetHaveFilterByHiddenProperty(IFamilyFacadeData facadeData, IFamilyFilter preset)
        {
            return preset.PropertyFilters.Any(filter => facadeData
                .Properties.Any(property => property.Id == filter.FieldId && !property.IsVisibleOrReference()));
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive. An IFC name "Width" on a property named
        /// "Width" is cleared, but "width" on "Width" is kept.
        /// </summary>
        private static void EmptyIfcPropertyNameIfSameAsFamilyPropertyName(
            IfcMappingProfilePropertyTranslationRuleTreeItem treeItem, IPropertyData propertyData)
        {
            if (string.Equals(
                treeItem.IfcPropertyNameOnPropertyPage.Value,
                propertyData.Name, StringComparison.Ordinal))
            {
                treeItem.IfcPropertyNameOnPropertyPage = StringWithSuggestions.Empty;
            }
        }
    }
}
