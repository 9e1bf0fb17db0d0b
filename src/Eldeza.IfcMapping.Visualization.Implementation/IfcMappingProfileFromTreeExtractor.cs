/*
 * Converts an edited mapping-profile tree into immutable IfcMappingData. Control walks down the
 * tree: the root gives schema versions, each version gives class translation rules, and each class
 * rule gives one instance translation rule plus instance filters. Instance translation rules are
 * built from families and their properties. Instance filters go down to family filters and then
 * property filters, and a property filter can hold a nested instance filter, so filter extraction
 * is mutually recursive. Every helper is static and the class keeps no state, so the result
 * depends only on the tree passed in.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.IfcMapping.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileFromTreeExtractor : IIfcMappingProfileFromTreeExtractor
{
    public IfcMappingData ExtractProfile(IfcMappingProfileRootTreeItem treeRoot)
    {
        ThrowIf.Argument.IsNull(treeRoot);
        var rootTreeViewItem = treeRoot;
        var profile = ConstantDictionary.CreateBuilder<IfcVersion, IfcMappingProfile>(0);
        foreach (var versionTreeItem in rootTreeViewItem.Items)
        {
            // A version with no class rules is left out of the result completely, not added as an
            // empty profile. For example, a tree with two versions where one has no children
            // yields a dictionary with a single entry.
            if (versionTreeItem.Items.IsEmpty())
            {
                continue;
            }
            profile.Add(versionTreeItem.SchemaVersion, ExtractVersionProfile(versionTreeItem));
        }
        // The trailing argument is always an empty string list when the data comes from a tree.
        return new IfcMappingData(rootTreeViewItem.Id, rootTreeViewItem.ProfileName, profile.MoveToConstant(),
            ConstantList<string>.Empty);
    }

    private static IfcMappingProfile ExtractVersionProfile(IfcMappingProfileVersionTreeItem versionTreeItem)
    {
        return
            new IfcMappingProfile(
                versionTreeItem.Items.Select((item, index) => ExtractClassTranslationRule(item, index))
                    .ToConstantList<IIfcMappingClassTranslationRule>());
    }

    private static IfcMappingClassTranslationRule ExtractClassTranslationRule(IfcMappingProfileClassTranslationRuleTreeItem treeItem, int serialNumber)
    {
        var ifcObjectClass = treeItem.IfcObjectClass.Class;
        // Single throws unless the class rule has exactly one instance translation rule child.
        // Children of other types are ignored by both OfType filters.
        var instanceRuleTreeItem =
            treeItem.Items.OfType<IfcMappingProfileInstanceTranslationRuleTreeItem>().Single();
        var instanceFiltersTreeItems =
            treeItem.Items.OfType<IfcMappingProfileInstanceFilterTreeItem>()
                .Select(item => ExtractInstanceFilter(item))
                .ToConstantList<IIfcMappingInstanceFilter>();
        return new IfcMappingClassTranslationRule(treeItem.Id, treeItem.ClassTranslationRuleName, ifcObjectClass,
            ExtractInstanceTranslationRule(instanceRuleTreeItem, ifcObjectClass),
            instanceFiltersTreeItems, serialNumber);
    }

    private static IfcMappingInstanceTranslationRule ExtractInstanceTranslationRule(
        IfcMappingProfileInstanceTranslationRuleTreeItem treeItem,
        IfcObjectClass ifcObjectClass)
    {
        var exportTranslationRuleBuilder = ConstantDictionary
            .CreateBuilder<FamilyFieldId, IIfcMappingPropertyExportTranslationRule>(0);
        var importTranslationRuleBuilder = ConstantList
            .CreateBuilder<IIfcMappingPropertyImportTranslationRule>(0);
        // Every property under every family produces one export rule and one import rule. Both
        // rules share the same FamilyFieldId, which is built from the family's FacadeId and the
        // property's PropertyId. Exports are keyed by that id, while imports keep tree order in a
        // list.
        foreach (var familyTranslationRuleTreeItem in treeItem.Items)
        {
            foreach (var propertyTranslationRuleTreeItem in familyTranslationRuleTreeItem.Items)
            {
                var familyFieldId =
                    new FamilyFieldId(familyTranslationRuleTreeItem.FacadeId, propertyTranslationRuleTreeItem.PropertyId);
                // Built once and shared by both rules, so export and import always agree on
                // property set, name and type definition.
                var ifcPropertyInfo = GetTypedIfcPropertyInfo(propertyTranslationRuleTreeItem);
                var exportTranslationRule =
                    CreateExportTranslationRule(familyFieldId, ifcPropertyInfo, propertyTranslationRuleTreeItem);
                exportTranslationRuleBuilder.Add(familyFieldId, exportTranslationRule);
                var importTranslationRule =
                    CreateImportTranslationRule(familyFieldId, ifcPropertyInfo, propertyTranslationRuleTreeItem);
                importTranslationRuleBuilder.Add(importTranslationRule);
            }
        }
        return new IfcMappingInstanceTranslationRule(treeItem.Id, ifcObjectClass,
            exportTranslationRuleBuilder.MoveToConstant(), importTranslationRuleBuilder.MoveToConstant());
    }

    private static IfcMappingPropertyExportTranslationRule CreateExportTranslationRule(FamilyFieldId familyFieldId,
        TypedIfcPropertyInfo ifcPropertyInfo,
        IfcMappingProfilePropertyTranslationRuleTreeItem propertyTranslationRuleTreeItem)
    {
        var ifcPropertyName = ifcPropertyInfo.PropertyInfo.Property;
        var ifcPropertySet = ifcPropertyInfo.PropertyInfo.PropertySet;
        var propertyType = propertyTranslationRuleTreeItem.PropertyType;
        // The export rule takes the export family id and the export mask. The import rule below
        // uses the import counterparts, and the rest of the arguments match.
        return new IfcMappingPropertyExportTranslationRule(propertyTranslationRuleTreeItem.TranslationRuleFamilyIds.ExportRuleFamilyId, familyFieldId,
            new IfcPropertyName(ifcPropertyName),
            propertyType.TypeDefinitionId, ifcPropertySet, propertyTranslationRuleTreeItem.IfcExportMask.Mask)
        {
            IfcDataType = propertyType.IfcType,
        };
    }
    
    private static TypedIfcPropertyInfo GetTypedIfcPropertyInfo(
        IfcMappingProfilePropertyTranslationRuleTreeItem propertyTranslationRuleTreeItem)
    {
        var ifcPropertyName = propertyTranslationRuleTreeItem.IfcPropertyName;
        // Pairs the category value and the IFC property name into a property info, then attaches
        // the type definition id of the property type.
        return new TypedIfcPropertyInfo(
            new ModelsRepository.IfcMapping.IfcPropertyInfo(propertyTranslationRuleTreeItem.IfcPropertyCategory.Value,
                ifcPropertyName), propertyTranslationRuleTreeItem.PropertyType.TypeDefinitionId);
    }

    private static IfcMappingPropertyImportTranslationRule CreateImportTranslationRule(FamilyFieldId familyFieldId,
        TypedIfcPropertyInfo ifcPropertyInfo,
        IfcMappingProfilePropertyTranslationRuleTreeItem propertyTranslationRuleTreeItem)
    {
        var ifcPropertyName = ifcPropertyInfo.PropertyInfo.Property;
        var ifcPropertySet = ifcPropertyInfo.PropertyInfo.PropertySet;
        var propertyTypeId = propertyTranslationRuleTreeItem.PropertyType.TypeDefinitionId;
        return new IfcMappingPropertyImportTranslationRule(
            propertyTranslationRuleTreeItem.TranslationRuleFamilyIds.ImportRuleFamilyId, familyFieldId,
            new IfcPropertyName(ifcPropertyName),
            propertyTypeId, ifcPropertySet, propertyTranslationRuleTreeItem.IfcImportMask.Mask);
    }

    private static IfcMappingInstanceFilter ExtractInstanceFilter(IfcMappingProfileInstanceFilterTreeItem treeItem)
    {
        // Recursion entry for filters. Each child family filter is extracted in order, and its
        // property filters may come back here through a nested child filter.
        return new IfcMappingInstanceFilter(treeItem.GetTypedId(), treeItem.FilterName,
            treeItem.TypedChildren.Select(ExtractFamilyFilter).ToConstantList());
    }

    private static IfcMappingFamilyFilter ExtractFamilyFilter(IfcMappingProfileFamilyFilterTreeItem treeItem)
    {
        // A tree item without an Id produces a family filter whose id is null, not a default id.
        var filterId = treeItem.Id.HasValue ? new IfcMappingFamilyFilterId(treeItem.Id.Value) : (IfcMappingFamilyFilterId?)null;
        return new IfcMappingFamilyFilter(filterId, treeItem.FacadeData.FacadeId, treeItem.Condition, treeItem.AbsenceFamilyLocation,
            new FamilyLocationInHierarchy(treeItem.FamilyLocation, treeItem.FamilyLocationLevel),
            treeItem.TypedChildren.Select(childTreeItem => ExtractPropertyFilter(childTreeItem)).ToConstantSet());
    }

    private static IfcMappingPropertyFilter ExtractPropertyFilter(IfcMappingProfilePropertyFilterTreeItem treeItem)
    {
        // Recursion stops at property filters that have no child filter, which get Optional None.
        // One that has a child filter gets the fully extracted nested instance filter.
        var childFilter = treeItem.TryGetChildFilter(out var childFilterTreeItem)
            ? new Optional<IfcMappingInstanceFilter>(ExtractInstanceFilter(childFilterTreeItem))
            : Optional<IfcMappingInstanceFilter>.None;
        var expression = treeItem.PropertyFilterData.Expression;
        // The filter expression is split into its format string and its conditions, which are
        // passed separately.
        return new IfcMappingPropertyFilter(treeItem.Id, treeItem.PropertyId, childFilter,
            expression.FormatString, expression.Conditions);
    }
}
