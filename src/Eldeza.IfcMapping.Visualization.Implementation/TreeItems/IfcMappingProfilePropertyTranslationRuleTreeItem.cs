/*
 * Models one property's translation rule in an IFC mapping profile tree: the IFC property set
 * (category), the IFC property name and the chosen property type, plus an import mask and an
 * export mask. Setting the category, name or type recomputes the offered property types and
 * rewrites the first import-mask dependency to match the new values. Mask changes refresh the
 * annotation shown beside the node name. Offered categories come from the class translation rule
 * two levels up, whose PropertyChanged is subscribed to in the constructor. Validation depends on
 * what changed: mask edits re-check only this item, while category, name or type edits ask the
 * instance translation rule ancestor to re-check its property rules.
 */
using Eldeza.WPF.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.IfcMapping.Visualization.Resources;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;
using Eldeza.CommonValueObjects;
using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.ExpressionEditor;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Gui;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;
using NaturalSort.Extension;
using System.Linq;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Exposes its editable values to the property page through attributes, which bind range lists,
    /// watermarks, defaults and read-only state to other properties of this item by name.
    /// </summary>
    internal sealed class IfcMappingProfilePropertyTranslationRuleTreeItem :
        TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>,
        IIfcMappingProfilePropertyTranslationRuleTreeItem, IIfcMappingProfileCopyableTreeItem, IIfcMappingProfilePastingTargetTreeItem
    {
        private readonly IConcurrentIfcMappingProfileTreeItemValidator _validator;
        private readonly IConcurrentIfcStandardDefinitionsProvider _ifcStandardDefinitionsProvider;
        private readonly IConcurrentIfcValueTypeCorrespondencesProvider _ifcValueTypeCorrespondencesProvider;
        /// <summary>
        /// Resolved once, for the parent's schema version at construction time, and not refreshed
        /// afterwards.
        /// </summary>
        private readonly StandardIfcProperties _standardIfcProperties;
        /// <summary>
        /// Found by walking parent → instance translation rule → class translation rule; its
        /// IfcObjectClass decides which property sets are offered as categories.
        /// </summary>
        private readonly IIfcMappingProfileClassTranslationRuleTreeItem _classTranslationRule;
        private readonly IIfcMappingProfileFamilyTranslationRuleTreeItem _parent;
        /// <summary>
        /// Mask fields are replaced by new instances rather than edited, so a reference comparison
        /// shows whether a value changed.
        /// </summary>
        private IfcMappingPropertyExportMask _ifcExportMask;
        private IfcMappingPropertyImportMask _ifcImportMask;
        private readonly IPropertyData _propertyData;
        private readonly IfcImportMaskToStringConverter _importMaskConverter = new();
        private readonly IfcExportMaskToStringConverter _exportMaskConverter = new();
        /// <summary>
        /// Natural ordering for the offered lists, so digit runs compare by number: "Pset2" sorts
        /// before "Pset10".
        /// </summary>
        private readonly NaturalSortComparer _stringComparer = new(StringComparison.Ordinal);
        private StringWithSuggestions _ifcPropertyNameOnPropertyPage = StringWithSuggestions.Empty;
        private IfcMappingEldezaPropertyTypeInfo _propertyType = IfcMappingEldezaPropertyTypeInfo.Empty;
        private StringWithSuggestions _ifcPropertyCategory = StringWithSuggestions.Empty;

        /// <summary>
        /// Cached list, replaced only by UpdateAvailablePropertyTypes; its callers raise the change
        /// notification themselves.
        /// </summary>
        public RangeValues AvailablePropertyTypes { get; private set; } = RangeValues.Empty;

        public IfcMappingProfilePropertyTranslationRuleTreeItem(string name,
            IIfcMappingProfileFamilyTranslationRuleTreeItem parent, IPropertyData propertyData,
            IfcMappingPropertyTranslationRuleFamilyIds translationRuleFamilyIds,
            IConcurrentIfcStandardDefinitionsProvider ifcStandardDefinitionsProvider,
            IConcurrentIfcValueTypeCorrespondencesProvider ifcValueTypeCorrespondencesProvider,
            IConcurrentIfcMappingProfileTreeItemValidator validator) :
            base(name, parent)
        {
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(ifcValueTypeCorrespondencesProvider, nameof(ifcValueTypeCorrespondencesProvider));
            Guard.ThrowIf.Argument.IsNull(ifcStandardDefinitionsProvider, nameof(ifcStandardDefinitionsProvider));
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            _propertyData = propertyData;
            _validator = validator;
            _ifcStandardDefinitionsProvider = ifcStandardDefinitionsProvider;
            _ifcValueTypeCorrespondencesProvider = ifcValueTypeCorrespondencesProvider;
            _parent = parent;
            TranslationRuleFamilyIds = translationRuleFamilyIds;
            // When the provider has no definitions for the schema version, Empty is used instead
            // of failing.
            _standardIfcProperties = _ifcStandardDefinitionsProvider.TryGetStandardIfcProperties(_parent.SchemaVersion, out var properties) ? properties : StandardIfcProperties.Empty;
            _classTranslationRule = GetClassTranslationRuleTreeItem(parent);
            // Lets this item re-announce AvailableIfcPropertyCategories whenever the class rule's
            // IFC object class changes.
            _classTranslationRule.PropertyChanged += OnClassTranslationRulePropertyChanged;
            // Runs while category, name override and type still hold their Empty defaults, so the
            // lookup uses no property set and the fallback name from the property data.
            UpdateAvailablePropertyTypes();

            // Both masks start with empty text and one main dependency. The import dependency is
            // built from the empty category, the fallback name and the empty type, and it is
            // corrected later by NormalizeImportMask.
            _ifcImportMask = new IfcMappingPropertyImportMask(
                string.Empty,
                ConstantList.Create(CreateMainImportMaskDependency()));
            _ifcExportMask = new IfcMappingPropertyExportMask(
                string.Empty,
                ConstantList.Create(CreateMainExportMaskDependency()));
        }

        public string CopyingDescription => Strings.CopyPropertyTranslationRule;
        public string PastingDescription => Strings.PastePropertyTranslationRule;

        public DataValueFieldId PropertyId => _propertyData.Id;

        /// <summary>
        /// Mapping counts as enabled only once a non-empty property type is chosen; this also
        /// controls MasksAreReadOnly.
        /// </summary>
        public bool IsMappingEnabled => !PropertyType.IsEmpty;
        public IfcMappingPropertyTranslationRuleFamilyIds TranslationRuleFamilyIds { get; }
        public override Bitmap Icon => Images.Circle16;

        /// <summary>
        /// Both lists are rebuilt on every read, so they always reflect the current category and
        /// class.
        /// </summary>
        public RangeValues AvailableIfcPropertyNames => GetStandardIfcProperties();
        public RangeValues AvailableIfcPropertyCategories => GetStandardIfcPropertyCategories();

        public string FallbackIfcPropertyName => _propertyData.Name;

        [NameFromResourceInPropertyPage(nameof(Strings.IfcPropertyCategory), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.PropertiesOfIfcProperty), typeof(Strings))]
        [RangeValuesFromItemPropertyInPropertyPage(nameof(AvailableIfcPropertyCategories))]
        public StringWithSuggestions IfcPropertyCategory
        {
            get => _ifcPropertyCategory;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _ifcPropertyCategory = value;
                // Types are recomputed before the notifications below, so listeners that re-read
                // AvailablePropertyTypes get the new list; the name list also changes because it
                // includes the selected set's properties.
                UpdateAvailablePropertyTypes();
                UpdateMainImportMaskDependency();
                OnPropertyChanged(nameof(IfcPropertyCategory));
                OnPropertyChanged(nameof(AvailableIfcPropertyNames));
                OnPropertyChanged(nameof(AvailablePropertyTypes));
            }
        }

        [NameFromResourceInPropertyPage(nameof(Strings.IfcPropertyName), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.PropertiesOfIfcProperty), typeof(Strings))]
        [RangeValuesFromItemPropertyInPropertyPage(nameof(AvailableIfcPropertyNames))]
        [WatermarkFromItemPropertyInPropertyPage(nameof(FallbackIfcPropertyName))]
        public StringWithSuggestions IfcPropertyNameOnPropertyPage
        {
            get => _ifcPropertyNameOnPropertyPage;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                // The type constraint and the import dependency both depend on the effective name,
                // so both are refreshed.
                _ifcPropertyNameOnPropertyPage = value;
                UpdateAvailablePropertyTypes();
                UpdateMainImportMaskDependency();
                OnPropertyChanged(nameof(IfcPropertyNameOnPropertyPage));
                OnPropertyChanged(nameof(AvailablePropertyTypes));
            }
        }

        /// <summary>
        /// An empty or null override falls back to the property data name: an override of "" on a
        /// property named "Length" gives "Length".
        /// </summary>
        public string IfcPropertyName => string.IsNullOrEmpty(IfcPropertyNameOnPropertyPage.Value) ? FallbackIfcPropertyName : IfcPropertyNameOnPropertyPage.Value;

        [NameFromResourceInPropertyPage(nameof(Strings.PropertyType), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.PropertiesOfIfcProperty), typeof(Strings))]
        [RangeValuesFromItemPropertyInPropertyPage(nameof(AvailablePropertyTypes))]
        [DiscardToDefaultValueFromItemPropertyInPropertyPage(nameof(DefaultPropertyType))]
        public IfcMappingEldezaPropertyTypeInfo PropertyType
        {
            get => _propertyType;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                // The offered types do not depend on the chosen type, so only the import
                // dependency is refreshed here.
                _propertyType = value;
                UpdateMainImportMaskDependency();
                OnPropertyChanged(nameof(PropertyType));
            }
        }

        public IfcMappingEldezaPropertyTypeInfo DefaultPropertyType => IfcMappingEldezaPropertyTypeInfo.Empty;

        [NameFromResourceInPropertyPage(nameof(Strings.IfcExportMask), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.IfcExport), typeof(Strings))]
        [ReadOnlyInPropertyPageWhen(nameof(MasksAreReadOnly))]
        public IfcExportMaskOfTreeItem IfcExportMask
        {
            // Wraps the stored mask with this item on every read, so two reads return distinct
            // wrapper objects.
            get => new(_ifcExportMask, this);
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                // The export mask is stored as given; its main dependency comes from the facade id
                // and property id, which category, name and type edits do not touch.
                _ifcExportMask = value.Mask;
                UpdateNameAnnotation();
                OnPropertyChanged(nameof(IfcExportMask));
            }
        }

        [NameFromResourceInPropertyPage(nameof(Strings.IfcImportMask), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.IfcImport), typeof(Strings))]
        [ReadOnlyInPropertyPageWhen(nameof(MasksAreReadOnly))]
        public IfcImportMaskOfTreeItem IfcImportMask
        {
            get => new(_ifcImportMask, this);
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                // Whatever mask the editor returns, its first dependency is forced to match the
                // current category, name and type.
                _ifcImportMask = NormalizeImportMask(value.Mask);
                UpdateNameAnnotation();
                OnPropertyChanged(nameof(IfcImportMask));
            }
        }

        public IfcImportMaskEditorContext CreateImportMaskEditorContext() =>
            new(_ifcImportMask, _propertyData.Type) { SourcePropertyType = PropertyType };

        public bool MasksAreReadOnly => !IsMappingEnabled;

        /// <summary>
        /// Supplies a freshly built main export dependency together with family, property and type
        /// information for the editor.
        /// </summary>
        public IfcExportMaskEditorContext CreateExportMaskEditorContext() =>
            new(_ifcExportMask, CreateMainExportMaskDependency(), _parent.FamilyName, _propertyData.Name, _propertyData.Type.TypeDefinitionId, PropertyType.TypeDefinitionId);

        /// <summary>
        /// NormalizeImportMask returns the same instance when nothing needs rewriting, so the
        /// reference check raises IfcImportMask only on a real change. The annotation is rebuilt in
        /// every case because it also shows the category and name.
        /// </summary>
        private void UpdateMainImportMaskDependency()
        {
            var oldExportMask = _ifcImportMask;
            _ifcImportMask = NormalizeImportMask(_ifcImportMask);
            UpdateNameAnnotation();
            if (!ReferenceEquals(oldExportMask, _ifcImportMask))
                OnPropertyChanged(nameof(IfcImportMask));
        }

        [Localizable(false)]
        private void UpdateNameAnnotation()
        {
            // Example: category "Pset_WallCommon", name "FireRating", an export mask shown as "X"
            // and an empty import mask give three spaces, then "Pset_WallCommon.FireRating; ",
            // then the export sign followed by " X".
            if (PropertyType.IsEmpty)
                NameAnnotation = FormattedText.Empty;
            else
                NameAnnotation = new FormattedText("   " + string.Join("; ", GetNameAnnotationParts()));
        }

        [Localizable(false)]
        private IEnumerable<string> GetNameAnnotationParts()
        {
            // This part is always yielded; the category prefix and its dot appear only when a
            // category is set.
            yield return string.IsNullOrEmpty(IfcPropertyCategory.Value) ?
                IfcPropertyName : IfcPropertyCategory.Value + "." + IfcPropertyName;

            // The converters are asked for a value hint on empty masks; parts that still convert
            // to null or empty text are left out.
            if (_exportMaskConverter.Convert(IfcExportMask, typeof(string), EmptyMaskDisplay.ValueHint, CultureInfo.CurrentCulture) is string exportMaskString &&
                !string.IsNullOrEmpty(exportMaskString))
            {
                yield return Eldeza.ExpressionEditor.Visualization.Resources.Strings.ExportSign + " " + exportMaskString;
            }

            if (_importMaskConverter.Convert(IfcImportMask, typeof(string), EmptyMaskDisplay.ValueHint, CultureInfo.CurrentCulture) is string importMaskString &&
                !string.IsNullOrEmpty(importMaskString))
            {
                yield return Eldeza.ExpressionEditor.Visualization.Resources.Strings.ImportSign + " " + importMaskString;
            }
        }

        private IfcMappingPropertyImportMask NormalizeImportMask(IfcMappingPropertyImportMask mask)
        {
            // With no dependencies there is no main slot to rewrite, so the mask is kept as is.
            if (mask.Dependencies.Count == 0)
                return mask;

            var mainDependency = CreateMainImportMaskDependency();
            // When the first dependency already matches, the same instance is returned; callers
            // rely on this to skip notifications.
            if (mask.Dependencies[0].Equals(mainDependency))
                return mask;

            // The copy keeps the mask text and every later dependency and replaces only index 0:
            // [stale, B, C] becomes [main, B, C].
            var builder = ConstantList.CreateBuilder<IfcMappingImportMaskDependency>(mask.Dependencies.Count);
            builder.Add(mainDependency);
            for (var i = 1; i < mask.Dependencies.Count; ++i)
            {
                builder.Add(mask.Dependencies[i]);
            }
            return new IfcMappingPropertyImportMask(mask.Mask, builder.MoveToConstant());
        }

        private IfcMappingExportMaskDependency CreateMainExportMaskDependency() =>
            new(_parent.FacadeId, PropertyId);

        /// <summary>
        /// Uses the effective name, so an empty override yields a dependency on the property data
        /// name.
        /// </summary>
        private IfcMappingImportMaskDependency CreateMainImportMaskDependency() =>
            new(IfcPropertyCategory.Value, IfcPropertyName, PropertyType.TypeDefinitionId);

        /// <summary>
        /// OwnError holds the validator's error, or is cleared to null when the validator reports
        /// none.
        /// </summary>
        public override void CheckForOwnErrors() =>
            OwnError = _validator.DoesTreeItemHaveErrors(this, out var error) ? error : null;

        protected override void CheckChangedPropertyForErrors(string changedPropertyName)
        {
            Guard.ThrowIf.Argument.IsNull(changedPropertyName, nameof(changedPropertyName));
            // Mask edits affect only this item's own checks.
            var checkOnlyItself = changedPropertyName switch
            {
                nameof(IfcImportMask) or nameof(IfcExportMask) => true,
                _ => false
            };
            if (checkOnlyItself)
            {
                CheckForOwnErrors();
                return;
            }

            switch (changedPropertyName)
            {
                case nameof(IfcPropertyNameOnPropertyPage):
                case nameof(PropertyType):
                case nameof(IfcPropertyCategory):
                    // These three values feed the import dependency and the type choice, so the
                    // check is handed to the instance translation rule found above the parent.
                    _parent
                        .GetParentOrThrow<IfcMappingProfileInstanceTranslationRuleTreeItem>()
                        .CheckPropertyTranslationRulesForErrors();
                    break;
            }
        }

        /// <summary>
        /// Combines the schema's standard properties with those of the selected property set, then
        /// sorts the names naturally; duplicate names are not removed.
        /// </summary>
        private RangeValues GetStandardIfcProperties() =>
            ToRangeValues(_standardIfcProperties.StandardProperties.AsEnumerable()
                .Concat(GetPropertySetProperties(IfcPropertyCategory))
                .Select(property => property.PropertyName)
                .OrderBy(value => value, _stringComparer));

        private RangeValues GetAvailablePropertyTypes()
        {
            var typeConstraint = default(IfcTypeInfo);
            // Without a category the constraint lookup uses only the property name.
            var ifcPropertySet = string.IsNullOrEmpty(IfcPropertyCategory.Value) ?
                Optional<IfcPropertySetInfo>.None : new IfcPropertySetInfo(IfcPropertyCategory.Value);
            var ifcProperty = new IfcPropertyInfo(ifcPropertySet, IfcPropertyName);
            var correspondences = _ifcValueTypeCorrespondencesProvider.GetCorrespondences(_parent.SchemaVersion).AsEnumerable();
            // With a known IFC type constraint, only correspondences of that IFC type remain;
            // otherwise every correspondence for the schema is offered.
            if (_ifcStandardDefinitionsProvider.TryGetIfcTypeConstraint(_parent.SchemaVersion, ifcProperty, out typeConstraint))
            {
                correspondences = correspondences.Where(correspondence => typeConstraint.Equals(correspondence.IfcType));
            }
            // Sorted by Eldeza type name, then default correspondences first within equal names,
            // then by IFC type name. For two entries named "Length", the one with IsDefault true
            // comes first.
            return new RangeValues(
                correspondences
                .OrderBy(correspondence => correspondence.EldezaPropertyType.EldezaTypeName, _stringComparer)
                .ThenByDescending(correspondence => correspondence.IsDefault)
                .ThenBy(correspondence => correspondence.IfcType.Name, StringComparer.Ordinal)
                .Select(correspondence => correspondence.EldezaPropertyType)
                .ToList(), false);
        }

        private void UpdateAvailablePropertyTypes() =>
            AvailablePropertyTypes = GetAvailablePropertyTypes();

        /// <summary>
        /// Property set names are matched as given, including an empty category.
        /// </summary>
        private IEnumerable<IfcPropertyInfo> GetPropertySetProperties(StringWithSuggestions propertySetName) =>
            _standardIfcProperties.GetProperties(new IfcPropertySetInfo(propertySetName.Value)).AsEnumerable();

        private RangeValues GetStandardIfcPropertyCategories() =>
            _classTranslationRule.IfcObjectClass.IsEmpty ?
                ToRangeValues(Enumerable.Empty<string>()) :
                ToRangeValues(_standardIfcProperties.GetPropertySets(_classTranslationRule.IfcObjectClass.Info).AsEnumerable()
                    .Select(propertySet => propertySet.Name)
                    .OrderBy(value => value, _stringComparer));

        private void OnClassTranslationRulePropertyChanged(object? sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Other class-rule changes are ignored; only the object class affects the offered
                // categories.
                case nameof(IIfcMappingProfileClassTranslationRuleTreeItem.IfcObjectClass):
                    OnPropertyChanged(nameof(AvailableIfcPropertyCategories));
                    break;
            }
        }

        private RangeValues ToRangeValues(IEnumerable<string> values) =>
            new(values.Select(value => new StringWithSuggestions(value)).ToList(), false);

        private static IIfcMappingProfileClassTranslationRuleTreeItem GetClassTranslationRuleTreeItem(IIfcMappingProfileFamilyTranslationRuleTreeItem parent) =>
            parent.GetParentOrThrow<IIfcMappingProfileInstanceTranslationRuleTreeItem>().GetParentOrThrow<IIfcMappingProfileClassTranslationRuleTreeItem>();
    }
}
