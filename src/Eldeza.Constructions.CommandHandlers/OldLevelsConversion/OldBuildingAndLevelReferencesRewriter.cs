/*
 * Rewrites every product in a repository so it stops referring to old building and level fields,
 * while passing instance values on. The static entry point builds one rewriter and walks all
 * products. For each product it rewrites table view profiles or DWG view templates, or reports IFC
 * mapping references. It then rewrites formulas, then view selections and view references. The
 * shared OldBuildingAndLevelFormulas object accumulates across all products and is returned to the
 * caller. Unrewritable references are recorded in the ConversionSummary, not thrown.
 */
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.Constructions.OldLevelsConversion.Filters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion
{
    internal sealed partial class OldBuildingAndLevelReferencesRewriter
    {
        /// <summary>
        /// Maps old building and level fields to their replacements; the view, filter and leader
        /// template planners all take it as input.
        /// </summary>
        private readonly OldBuildingAndLevelFieldReplacements _fieldReplacements;
        private readonly OldOrNewConstructionKindCache _productKinds;
        private readonly IConcurrentFamilyFacadeSchema _schema;
        /// <summary>
        /// Built once from the schema and handed to the formulas object too, so summary entries and
        /// IFC reports describe fields the same way.
        /// </summary>
        private readonly OldFamilyFieldNames _fieldNames;
        private readonly OldBuildingAndLevelBindings _bindings;
        private readonly ExistingLevelFieldsWithInsertionValues _existingLevelFieldsWithInsertionValues;
        private readonly ConversionSummary _summary;
        /// <summary>
        /// Created in the constructor from the same arguments and the same _fieldNames instance,
        /// and kept for the whole run. Every product's formula rewrite goes through this one
        /// object, which is why the entry point can return it at the end.
        /// </summary>
        private readonly OldBuildingAndLevelFormulas _formulas;

        private OldBuildingAndLevelReferencesRewriter(
            RepositoryWriteAccess writeAccess,
            OldBuildingAndLevelFieldReplacements fieldReplacements,
            OldOrNewConstructionKindCache productKinds,
            IConcurrentFamilyFacadeSchema schema,
            IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
            ConvertedConstructions constructions,
            OldBuildingAndLevelBindings bindings,
            ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
            ConversionSummary summary)
        {
            _fieldReplacements = fieldReplacements;
            _productKinds = productKinds;
            _schema = schema;
            _fieldNames = new OldFamilyFieldNames(schema);
            _bindings = bindings;
            _existingLevelFieldsWithInsertionValues = existingLevelFieldsWithInsertionValues;
            _summary = summary;
            _formulas = new OldBuildingAndLevelFormulas(
                writeAccess,
                fieldReplacements,
                productKinds,
                schema,
                fieldIdProvider,
                _fieldNames,
                constructions,
                summary);
        }

        /// <summary>
        /// Guards every reference argument except writeAccess. It then creates the rewriter that
        /// owns the shared formulas object.
        /// </summary>
        internal static OldBuildingAndLevelFormulas RewriteAndPassInstanceValues(
            RepositoryWriteAccess writeAccess,
            OldBuildingAndLevelFieldReplacements fieldReplacements,
            OldOrNewConstructionKindCache productKinds,
            IConcurrentFamilyFacadeSchema schema,
            IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
            ConvertedConstructions constructions,
            OldBuildingAndLevelBindings bindings,
            ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
            ConversionSummary summary)
        {
            Guard.ThrowIf.Argument.IsNull(fieldReplacements);
            Guard.ThrowIf.Argument.IsNull(productKinds);
            Guard.ThrowIf.Argument.IsNull(schema);
            Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
            Guard.ThrowIf.Argument.IsNull(constructions);
            Guard.ThrowIf.Argument.IsNull(bindings);
            Guard.ThrowIf.Argument.IsNull(existingLevelFieldsWithInsertionValues);
            Guard.ThrowIf.Argument.IsNull(summary);
            var rewriter = new OldBuildingAndLevelReferencesRewriter(
                writeAccess,
                fieldReplacements,
                productKinds,
                schema,
                fieldIdProvider,
                constructions,
                bindings,
                existingLevelFieldsWithInsertionValues,
                summary);
            // The product sequence is passed through ToReadOnly before the loop body, which edits
            // and removes families of each product. The three steps per product run in fixed
            // order: families and formulas first, then view selections, then view references.
            foreach (var product in writeAccess.GetProducts(ObjectAccessStrategy.Direct).ToReadOnly())
            {
                rewriter.RewriteProduct(product);
                OldLevelViewSelections.ReplaceWithConstructionSelections(product, constructions, summary);
                OldBuildingAndLevelViewReferences.TransferReferencesAndReportNotTransferred(product, constructions, summary);
            }
            // The formulas object is returned after every product has been processed, so it
            // carries state gathered from the whole repository.
            return rewriter._formulas;
        }

        /// <summary>
        /// Only the first matching kind among table view profile, DWG view template and IFC mapping
        /// is handled, because of the else-if chain. IFC mapping products are only reported, never
        /// changed. After that, any product that is not itself an old building or level goes on to
        /// the formula rewrite.
        /// </summary>
        private void RewriteProduct(IProduct product)
        {
            if (product.ContainsPredefinedFamilies<ITableViewProfile>())
            {
                RewriteTableViewProfile(product);
            }
            else if (product.ContainsPredefinedFamilies<IDwgViewTemplate>())
            {
                RewriteViewTemplate(product);
            }
            else if (product.ContainsPredefinedFamilies<IIfcMappingProfileFacade>())
            {
                OldBuildingAndLevelIfcMappingReferences.Report(product.AsReadOnly(), _fieldReplacements, _fieldNames, _summary);
            }

            var readOnlyProduct = product.AsReadOnly();
            // Old building or level products stop here, after their view families are handled, and
            // get no formula rewrite.
            if (_productKinds.IsOldBuildingOrLevel(readOnlyProduct))
            {
                return;
            }
            // Without leader templates there are no replaced options, so the formula pass gets an
            // empty replacement map.
            if (!product.ContainsPredefinedFamilies<ILeaderTemplate>())
            {
                _formulas.RewriteAndPassInstanceValues(
                    product,
                    ConstantDictionary<RepositoryObjectId, OldBuildingAndLevelFormulas.ReplacedFamily>.Empty,
                    _bindings,
                    _existingLevelFieldsWithInsertionValues);
                return;
            }

            var removedFamilies = new List<ProductFamily>();
            // Replaces leader template options that use old fields. It returns the replacement
            // keyed by family id and fills removedFamilies with the options to drop afterwards.
            var replacedOptionsByFamilyId = OldBuildingAndLevelLeaderTemplateOptions.Replace(product, _fieldReplacements, _formulas, _schema, removedFamilies);
            _formulas.RewriteAndPassInstanceValues(product, replacedOptionsByFamilyId, _bindings, _existingLevelFieldsWithInsertionValues);
            // Removal waits until the formula pass has used the replacement map. Each removal must
            // succeed or the invariant guard throws, so a family listed twice would fail on its
            // second removal.
            foreach (var family in removedFamilies)
            {
                Guard.ThrowIf.Invariant.Failed(
                    product.TryRemoveFamily(family),
                    "A replaced option of the leader template is removed");
            }
        }

        /// <summary>
        /// Indexes the editable filter and column families by id, then has the planner decide every
        /// change up front from the facades. The changes are applied through the indexes
        /// afterwards. Referenced-object filters are not indexed, because the plan only ever
        /// removes them.
        /// </summary>
        private void RewriteTableViewProfile(IProduct profile)
        {
            var columnsByFamilyId = IndexFamilies<ITableViewColumnReflection>(profile);
            var filtersByFamilyByFacade = IndexFamilies<ITableViewFilterByFamily>(profile);
            var propertyFiltersByExpressionId = IndexFamilies<ITableViewFilterByPropertyExpression>(profile);
            var conditionsByPropertyId = IndexFamilies<ITableViewFilterByPropertyCondition>(profile);
            var rewriting = OldBuildingAndLevelTableViewProfileRewriting.Plan(
                _fieldReplacements,
                SelectFacades<ITableViewColumnReflection>(columnsByFamilyId),
                SelectFacades<ITableViewFilterByFamily>(filtersByFamilyByFacade),
                SelectFacades<ITableViewFilterByPropertyExpression>(propertyFiltersByExpressionId),
                SelectFacades<ITableViewFilterByPropertyCondition>(conditionsByPropertyId),
                SelectFacades<ITableViewFilterByReferencedObject>(profile));
            // Reporting comes before the IsEmpty check, so fields that cannot be rewritten are
            // reported even when the plan has nothing to change.
            ReportNotRewritten(
                profile,
                Resources.Strings.TableViewProfilesReferToOldLevelFields,
                rewriting.NotRewrittenFields);
            if (rewriting.IsEmpty)
            {
                return;
            }
            // Removal runs last, after all edits made through families looked up in the indexes,
            // which were built before any family was removed.
            RewriteColumns(rewriting, columnsByFamilyId);
            RewriteConditions(rewriting, conditionsByPropertyId);
            ReplaceFamilyFilters(rewriting.Filters, filtersByFamilyByFacade);
            ReplacePropertyFilters(rewriting.Filters, propertyFiltersByExpressionId);
            RelocateFamilyFilters(rewriting.Filters, filtersByFamilyByFacade);
            RemoveFilters(profile, rewriting.Filters);
        }

        /// <summary>
        /// Same shape as the table view profile rewrite, with location and property filters. Here
        /// the property filter index serves both ReplacePropertyFilters and RewriteConditions,
        /// which set different properties (PropertyId and PropertyFilterConditions) on the same
        /// families.
        /// </summary>
        private void RewriteViewTemplate(IProduct template)
        {
            var locationFiltersById = IndexFamilies<IDwgViewTemplateFamilyFilter>(template);
            var propertyFiltersById = IndexFamilies<IDwgViewTemplatePropertyFilter>(template);
            var rewriting = OldBuildingAndLevelViewTemplateRewriting.Plan(
                _fieldReplacements,
                SelectFacades<IDwgViewTemplateFamilyFilter>(locationFiltersById),
                SelectFacades<IDwgViewTemplatePropertyFilter>(propertyFiltersById),
                SelectFacades<IDwgViewTemplateFilterByReferencedObject>(template));
            ReportNotRewritten(
                template,
                Resources.Strings.ViewTemplatesReferToOldLevelFields,
                rewriting.NotRewrittenFields);
            if (rewriting.IsEmpty)
            {
                return;
            }
            ReplaceFamilyFilters(rewriting.Filters, locationFiltersById);
            ReplacePropertyFilters(rewriting.Filters, propertyFiltersById);
            RewriteConditions(rewriting, propertyFiltersById);
            RelocateFamilyFilters(rewriting.Filters, locationFiltersById);
            RemoveFilters(template, rewriting.Filters);
        }

        /// <summary>
        /// Each plan entry carries a family id taken from facades drawn from this index, so the
        /// indexer lookups are expected to match. Field identifiers and nested field identifiers
        /// come as separate lists, so one column may be edited twice.
        /// </summary>
        private static void RewriteColumns(
            OldBuildingAndLevelTableViewProfileRewriting rewriting,
            ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<ITableViewColumnReflection>> reflections)
        {
            foreach (var columnFields in rewriting.ColumnFields)
            {
                reflections[columnFields.Id].EditableFacade().SetProperty(reflection => reflection.FamilyFieldIdentifiers, columnFields.Fields.AsReadOnly());
            }

            foreach (var nestedFieldIds in rewriting.ColumnNestedFieldIds)
            {
                reflections[nestedFieldIds.Id].EditableFacade().SetProperty(reflection => reflection.NestedFamilyFieldIdentifiers, nestedFieldIds.NestedFieldIds.AsReadOnly());
            }
        }

        /// <summary>
        /// Condition families can get a new PropertyId and, in a separate loop, new nested field
        /// identifiers for their formula.
        /// </summary>
        private static void RewriteConditions(
            OldBuildingAndLevelTableViewProfileRewriting rewriting,
            ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<ITableViewFilterByPropertyCondition>> conditions)
        {
            foreach (var propertyReplacement in rewriting.ConditionProperties)
            {
                conditions[propertyReplacement.Id].EditableFacade().SetProperty(condition => condition.PropertyId, propertyReplacement.PropertyId);
            }

            foreach (var nestedFieldIds in rewriting.ConditionFormulaNestedFieldIds)
            {
                conditions[nestedFieldIds.Id].EditableFacade().SetProperty(condition => condition.NestedFamilyFieldIdentifiers, nestedFieldIds.NestedFieldIds.AsReadOnly());
            }
        }

        /// <summary>
        /// Overwrites the whole PropertyFilterConditions list of a property filter with
        /// AllConditions. The plan therefore has to supply both the rewritten conditions and the
        /// kept ones, not just the changes.
        /// </summary>
        private static void RewriteConditions(
            OldBuildingAndLevelViewTemplateRewriting rewriting,
            ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<IDwgViewTemplatePropertyFilter>> propertyFilters)
        {
            foreach (var conditionReplacement in rewriting.Conditions)
            {
                propertyFilters[conditionReplacement.PropertyFilterId].EditableFacade()
                    .SetProperty(filter => filter.PropertyFilterConditions, conditionReplacement.AllConditions.AsReadOnly());
            }
        }

        /// <summary>
        /// Points a table view family filter at the replacement facade id chosen by the plan.
        /// </summary>
        private static void ReplaceFamilyFilters(
            OldBuildingAndLevelFiltersRewriting filters,
            ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<ITableViewFilterByFamily>> filtersByFamily)
        {
            foreach (var filterReplacement in filters.ReplacedFamilyFilters)
            {
                filtersByFamily[filterReplacement.Id].EditableFacade().SetProperty(filter => filter.SelectedFamilyFacadeId, filterReplacement.FacadeId);
            }
        }

        /// <summary>
        /// Same as the table view overload but for DWG view template location filters; the two
        /// differ only in facade type.
        /// </summary>
        private static void ReplaceFamilyFilters(
            OldBuildingAndLevelFiltersRewriting filters,
            ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<IDwgViewTemplateFamilyFilter>> familyFilters)
        {
            foreach (var filterReplacement in filters.ReplacedFamilyFilters)
            {
                familyFilters[filterReplacement.Id].EditableFacade().SetProperty(filter => filter.SelectedFamilyFacadeId, filterReplacement.FacadeId);
            }
        }

        /// <summary>
        /// Switches a table view property expression filter to the replacement property id.
        /// </summary>
        private static void ReplacePropertyFilters(
            OldBuildingAndLevelFiltersRewriting filters,
            ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<ITableViewFilterByPropertyExpression>> propertyFilters)
        {
            foreach (var propertyReplacement in filters.ReplacedPropertyFilters)
            {
                propertyFilters[propertyReplacement.Id].EditableFacade().SetProperty(filter => filter.PropertyId, propertyReplacement.PropertyId);
            }
        }

        /// <summary>
        /// Switches a DWG view template property filter to the replacement property id; its
        /// conditions are handled separately by RewriteConditions.
        /// </summary>
        private static void ReplacePropertyFilters(
            OldBuildingAndLevelFiltersRewriting filters,
            ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<IDwgViewTemplatePropertyFilter>> propertyFilters)
        {
            foreach (var propertyReplacement in filters.ReplacedPropertyFilters)
            {
                propertyFilters[propertyReplacement.Id].EditableFacade().SetProperty(filter => filter.PropertyId, propertyReplacement.PropertyId);
            }
        }

        /// <summary>
        /// Drops the family, property and referenced-object filters the plan marked for removal.
        /// Each removal is checked by RemoveFamilies.
        /// </summary>
        private static void RemoveFilters(IProduct product, OldBuildingAndLevelFiltersRewriting filters)
        {
            RemoveFamilies(product, filters.RemovedFamilyFilters);
            RemoveFamilies(product, filters.RemovedPropertyFilters);
            RemoveFamilies(product, filters.RemovedReferencedObjectFilters);
        }

        /// <summary>
        /// Adds one summary entry per field that could not be rewritten, pairing the given reason
        /// with the product and the field's description. For example, two unrewritable fields in a
        /// profile give two entries with the same reason.
        /// </summary>
        private void ReportNotRewritten(
            IProduct product,
            string reason,
            ConstantList<OldFamilyField> notRewrittenFields)
        {
            // Returns early on an empty list, so AsReadOnly is not called for products with
            // nothing to report.
            if (notRewrittenFields.IsEmpty)
            {
                return;
            }
            var readOnlyProduct = product.AsReadOnly();
            foreach (var notRewrittenField in notRewrittenFields)
            {
                _summary.Add(reason, readOnlyProduct, _fieldNames.Describe(notRewrittenField));
            }
        }

        /// <summary>
        /// ToDictionary throws on a repeated key, so this relies on family ids being distinct
        /// within one product.
        /// </summary>
        private static Dictionary<FamilyId, ProductPredefinedFamily<TFacade>> IndexFamilies<TFacade>(IProduct product)
            where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
        {
            return product.GetPredefinedFamilies<TFacade>().ToDictionary(family => family.Id);
        }

        /// <summary>
        /// Presizes the list to the index count and yields one facade per indexed family, in the
        /// dictionary's enumeration order.
        /// </summary>
        private static List<TFacade> SelectFacades<TFacade>(ReadOnlyDictionary<FamilyId, ProductPredefinedFamily<TFacade>> families)
            where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
        {
            var facades = new List<TFacade>(families.Count);
            foreach (var (_, family) in families)
            {
                facades.Add(family.Facade());
            }
            return facades;
        }

        /// <summary>
        /// Used for referenced-object filters, which are planned only for removal and so need no id
        /// index.
        /// </summary>
        private static List<TFacade> SelectFacades<TFacade>(IProduct product)
            where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
        {
            return product.GetPredefinedFamilies<TFacade>().Select(family => family.Facade()).ToList();
        }

        /// <summary>
        /// Removes by the id's DataObjectId. An id that cannot be removed, such as one already
        /// removed, makes the invariant guard throw instead of being skipped.
        /// </summary>
        private static void RemoveFamilies(IProduct product, ConstantList<FamilyId> familyIds)
        {
            foreach (var familyId in familyIds)
            {
                Guard.ThrowIf.Invariant.Failed(
                    product.TryRemoveFamily(familyId.DataObjectId),
                    "A filter family planned for removal is removed");
            }
        }
    }
}
