/*
 * Turns IfcMappingData into a tree for one product, starting from a root item the factory creates.
 * For each schema-version child of that root, it adds the profile's class translation rules, their
 * instance filters, family filters, filters nested through property filters, and family
 * translation rule items. Every item comes from the injected factory, and this class only orders
 * and attaches them. Facade data is fetched once per BuildTree call, and that same object is
 * passed to every step. Records naming an unknown family or property are skipped and reported to
 * the editing errors collector instead of failing the build.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TemplateConfigurationTreeView.Items;
using Prisarix.Guard.Extensions;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileTreeBuilder : IIfcMappingProfileTreeBuilder
    {
        private readonly IConcurrentIfcMappingProfileTreeItemFactory _treeItemFactory;
        private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;
        private readonly IConcurrentIfcMappingProfileEditingErrorsCollector _editingErrorsCollector;

        /// <summary>
        /// Each dependency is required, and a null argument is rejected before any field is
        /// assigned.
        /// </summary>
        public IfcMappingProfileTreeBuilder(IConcurrentIfcMappingProfileTreeItemFactory treeItemFactory, IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider, IConcurrentIfcMappingProfileEditingErrorsCollector editingErrorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(editingErrorsCollector, "editingErrorsCollector");
            Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider, "actualFamilyFacadesDataProvider");
            Guard.ThrowIf.Argument.IsNull(treeItemFactory, "treeItemFactory");
            _treeItemFactory = treeItemFactory;
            _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
            _editingErrorsCollector = editingErrorsCollector;
        }

        public IfcMappingProfileRootTreeItem BuildTree(IfcMappingData mappingData)
        {
            Guard.ThrowIf.Argument.IsNull(mappingData, "mappingData");
            // CreateTreeItems treats every child of this root as a version item, and the builder
            // never adds version items itself. Only the versions the factory placed under the root
            // get filled.
            IfcMappingProfileRootTreeItem result = _treeItemFactory.CreateRootTreeItem(mappingData.ProductId, mappingData.ProductName);
            IActualFamilyFacadesData actualFamilyFacadesData = _actualFamilyFacadesDataProvider.GetActualFamilyFacadesData();
            CreateTreeItems(result, mappingData, actualFamilyFacadesData);
            return result;
        }

        private void CreateTreeItems(IfcMappingProfileRootTreeItem root, IfcMappingData mappingData, IActualFamilyFacadesData actualFamilyFacadesData)
        {
            foreach (IfcMappingProfileVersionTreeItem versionTreeItem in root.Items)
            {
                // A version whose schema has no profile in mappingData is left as the factory
                // built it, and no error is reported.
                if (mappingData.Profiles.TryGetValue(versionTreeItem.SchemaVersion, out var mappingProfile))
                {
                    foreach (IIfcMappingClassTranslationRule preset in mappingProfile.GetOrderedClassTranslationRules())
                    {
                        CreateClassTranslationRuleSubtree(preset, versionTreeItem, actualFamilyFacadesData);
                    }
                }
            }
        }

        private void CreateClassTranslationRuleSubtree(IIfcMappingClassTranslationRule preset, IfcMappingProfileVersionTreeItem parent, IActualFamilyFacadesData actualFamilyFacadesData)
        {
            IfcMappingProfileClassTranslationRuleTreeItem treeItem = _treeItemFactory.CreateClassTranslationRuleTreeItem(parent, preset);
            // The class item is attached before its filters are built, so the filters' parent
            // already sits in the tree.
            parent.AddItem(treeItem);
            foreach (IIfcMappingInstanceFilter filter in preset.GetFilters())
            {
                // The cast requires each filter to be the concrete IfcMappingInstanceFilter type;
                // any other implementation of the interface throws InvalidCastException.
                IfcMappingProfileInstanceFilterTreeItem filterTreeItem = CreateInstanceFilterSubtree((IfcMappingInstanceFilter)filter, treeItem, actualFamilyFacadesData);
                AddInstanceFilterBeforeInstanceTranslationRule(treeItem, filterTreeItem);
            }

            // Single relies on the class item holding exactly one instance translation rule child,
            // which it already has before any filter is added. Zero or several such children make
            // this throw.
            IfcMappingProfileInstanceTranslationRuleTreeItem instanceTranslationRuleTreeItem = treeItem.Items.OfType<IfcMappingProfileInstanceTranslationRuleTreeItem>().Single();
            CreateFamilyTranslationRuleSubtrees(preset.InstanceTranslationRule, instanceTranslationRuleTreeItem, actualFamilyFacadesData);
        }

        private static void AddInstanceFilterBeforeInstanceTranslationRule(IfcMappingProfileClassTranslationRuleTreeItem treeItem, IfcMappingProfileInstanceFilterTreeItem filterTreeItem)
        {
            // Inserting at Count - 1 keeps the last child last and preserves filter order.
            // Starting from [R], F1 goes to index 0 giving [F1, R], then F2 goes to index 1 giving
            // [F1, F2, R].
            treeItem.Insert(treeItem.Items.Count - 1, filterTreeItem);
        }

        private IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterSubtree(IfcMappingInstanceFilter preset, IfcMappingProfileClassTranslationRuleTreeItem parent, IActualFamilyFacadesData actualFamilyFacadesData)
        {
            IfcMappingProfileInstanceFilterTreeItem filterTreeItem = _treeItemFactory.CreateInstanceFilterTreeItem(parent, preset);
            FillInstanceFilterSubtree(preset, filterTreeItem, actualFamilyFacadesData);
            return filterTreeItem;
        }

        private IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterSubtree(IfcMappingInstanceFilter preset, IfcMappingProfilePropertyFilterTreeItem parent, IActualFamilyFacadesData actualFamilyFacadesData)
        {
            IfcMappingProfileInstanceFilterTreeItem filterTreeItem = _treeItemFactory.CreateInstanceFilterTreeItem(parent, preset);
            FillInstanceFilterSubtree(preset, filterTreeItem, actualFamilyFacadesData);
            return filterTreeItem;
        }

        private void FillInstanceFilterSubtree(IfcMappingInstanceFilter preset, IfcMappingProfileInstanceFilterTreeItem parent, IActualFamilyFacadesData actualFamilyFacadesData)
        {
            foreach (IfcMappingFamilyFilter familyFilter in preset.OrderedFamilyFilters)
            {
                if (!actualFamilyFacadesData.TryGetFacadeData(familyFilter.FacadeId, out var facadeData))
                {
                    // The message names the owning instance filter, not the missing family, since
                    // no facade data exists to name it.
                    _editingErrorsCollector.AddErrorMessage(Strings.FamilyFilterSkippedDueToFamilyIsUnknown(parent.FilterName));
                    continue;
                }

                IfcMappingProfileFamilyFilterTreeItem familyFilterTreeItem = _treeItemFactory.CreateFamilyFilterTreeItem(parent, facadeData, familyFilter);
                // The nested filters are filled before the family filter item is attached to its
                // parent.
                FillNestedInstanceFilters(familyFilter, familyFilterTreeItem, actualFamilyFacadesData);
                parent.AddItem(familyFilterTreeItem);
            }
        }

        private void FillNestedInstanceFilters(IfcMappingFamilyFilter preset, IfcMappingProfileFamilyFilterTreeItem parent, IActualFamilyFacadesData actualFamilyFacadesData)
        {
            foreach (IfcMappingPropertyFilter propertyFilter in preset.IfcMappingPropertyFilters)
            {
                // Property filters without a referenced object filter add nothing to the tree.
                if (!propertyFilter.FilterByReferencedObject.HasValue)
                {
                    continue;
                }

                // The search covers only the children the factory created for this family filter.
                // Children whose property data cannot be read never match, and two children with
                // the same field id make SingleOrDefault throw.
                IfcMappingProfilePropertyFilterTreeItem propertyFilterTreeItem = parent.TypedChildren.SingleOrDefault((IfcMappingProfilePropertyFilterTreeItem treeItem) => treeItem.TryGetPropertyData(out var property) && property.Id == propertyFilter.FieldId);
                // Casting to object makes this a reference null check that ignores any overloaded
                // equality operator.
                if ((object)propertyFilterTreeItem == null)
                {
                    _editingErrorsCollector.AddErrorMessage(Strings.FilterByUnknownPropertyIsSkipped(propertyFilter.FieldId, parent.FacadeData.Name));
                    continue;
                }

                IfcMappingInstanceFilter referenceObject = propertyFilter.FilterByReferencedObject.Value;
                // This is recursive: it goes through FillInstanceFilterSubtree and back here, so
                // nesting depth follows how deeply the referenced filters nest in the data.
                IfcMappingProfileInstanceFilterTreeItem nestedInstanceFilterTreeItem = CreateInstanceFilterSubtree(referenceObject, propertyFilterTreeItem, actualFamilyFacadesData);
                propertyFilterTreeItem.AddItem(nestedInstanceFilterTreeItem);
            }
        }

        private void CreateFamilyTranslationRuleSubtrees(IIfcMappingInstanceTranslationRule preset, IfcMappingProfileInstanceTranslationRuleTreeItem parent, IActualFamilyFacadesData actualFamilyFacadesData)
        {
            // The set gathers each facade referenced by export or import rules once. A facade used
            // by both kinds of rule, or by several fields, still yields a single id.
            var facadeIds = new System.Collections.Generic.HashSet<Eldeza.ModelsRepository.DataProvider.FamilyFacadeId>();
            foreach (var ifcRule in preset.TranslationToIfc.Values)
            {
                facadeIds.Add(ifcRule.FamilyFieldId.FacadeId);
            }
            foreach (var ifcRule in preset.ImportTranslationRules)
            {
                facadeIds.Add(ifcRule.FamilyFieldId.FacadeId);
            }

            foreach (IFamilyFacadeData facadeData in actualFamilyFacadesData.Values)
            {
                // Remove returns true only on the first hit. Each known facade therefore gets
                // exactly one item, ordered by actualFamilyFacadesData.Values rather than by the
                // rules.
                if (facadeIds.Remove(facadeData.FacadeId))
                {
                    IfcMappingProfileFamilyTranslationRuleTreeItem familyTranslationRuleTreeItem = _treeItemFactory.CreateFamilyTranslationRuleTreeItem(parent, facadeData, preset);
                    parent.AddItem(familyTranslationRuleTreeItem);
                }
            }

            // Ids still in the set reference facades absent from the current data. They are
            // reported with one message however many there are, and get no tree items.
            if (facadeIds.Count > 0)
            {
                _editingErrorsCollector.AddErrorMessage(Strings.FiltersByUnknownOptionsAreSkipped);
            }
        }
    }
}
