/*
 * Declares how each kind of IFC mapping profile tree item is made, and the parent parameter types
 * fix the tree's shape. Rules go root, version, class, instance, family, property; filters hang
 * off a class rule as instance, family, then property filter.
 */
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    /// <summary>
    /// Creates the items of the IFC mapping profile tree, from the profile's rules or new.
    /// </summary>
    internal interface IConcurrentIfcMappingProfileTreeItemFactory
    {
        /// <summary>
        /// The root takes only the profile's product id and name, not its mapping data.
        /// </summary>
        IfcMappingProfileRootTreeItem CreateRootTreeItem(ProductId profileId, string profileName);

        IfcMappingProfileClassTranslationRuleTreeItem CreateClassTranslationRuleTreeItem(IfcMappingProfileVersionTreeItem parent, IIfcMappingClassTranslationRule? preset = null);

        IfcMappingProfileInstanceTranslationRuleTreeItem CreateInstanceTranslationRuleTreeItem(IfcMappingProfileClassTranslationRuleTreeItem parent, IIfcMappingInstanceTranslationRule? preset = null);

        IfcMappingProfileFamilyTranslationRuleTreeItem CreateFamilyTranslationRuleTreeItem(IfcMappingProfileInstanceTranslationRuleTreeItem parent, IFamilyFacadeData familyFacadeData, IIfcMappingInstanceTranslationRule? preset = null);

        /// <summary>
        /// Export and import presets are separate, so a property rule can be seeded from either,
        /// both or neither.
        /// </summary>
        IfcMappingProfilePropertyTranslationRuleTreeItem CreatePropertyTranslationRuleTreeItem(IfcMappingProfileFamilyTranslationRuleTreeItem parent, IPropertyData propertyData, IIfcMappingPropertyExportTranslationRule? exportPreset = null, IIfcMappingPropertyImportTranslationRule? importPreset = null);

        IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterTreeItem(IfcMappingProfileClassTranslationRuleTreeItem parent, IIfcMappingInstanceFilter? preset = null);

        /// <summary>
        /// This overload nests an instance filter under a property filter, so by type the filter
        /// chain can repeat.
        /// </summary>
        IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterTreeItem(IfcMappingProfilePropertyFilterTreeItem parent, IIfcMappingInstanceFilter? preset = null);

        /// <summary>
        /// Family-level items need the family's facade data and property-level items the property's
        /// data, with or without a preset.
        /// </summary>
        IfcMappingProfileFamilyFilterTreeItem CreateFamilyFilterTreeItem(IfcMappingProfileInstanceFilterTreeItem parent, IFamilyFacadeData facadeData, IFamilyFilter? preset = null);

        IfcMappingProfilePropertyFilterTreeItem CreatePropertyFilterItem(IfcMappingProfileFamilyFilterTreeItem parent, IPropertyData propertyData, IPropertyFilter? preset = null);
    }
}
