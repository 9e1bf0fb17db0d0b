/*
 * Writes an in-memory IfcMappingData profile into the families stored under one profile product.
 * Update sets the product name, then walks each schema version's class translation rules top-down.
 * Each level gets or adds its family facade, sets its properties and passes its own facade Id to
 * the next level down as the owner reference. Filters that point to referenced objects are nested
 * to any depth, so they go onto a queue and are drained one instance filter at a time rather than
 * by recursion. One provider per family kind is created up front, shared by all the methods and
 * released in Dispose.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.CommandHandlers
{
    internal sealed class IfcMappingProfileUpdater : IDisposable
    {
        /// <summary>
        /// The product whose families are written. It is only read from here; Dispose leaves it
        /// alone, so the caller keeps ownership.
        /// </summary>
        private readonly IProduct _profileProduct;
        /// <summary>
        /// Supplies one versioned-profile family per schema version. Its Id becomes the owner of
        /// that version's class translation rules.
        /// </summary>
        private readonly IfcMappingClassTranslationRuleProvider _versionProfiles;
        /// <summary>
        /// Each provider below turns raw ids into its typed key through the lambda passed to it.
        /// The export and import providers use the identity lambda, so a rule's FamilyId serves
        /// directly as the key.
        /// </summary>
        private readonly MultipleFamiliesProvider<IIfcMappingClassTranslationRuleFacade, IfcMappingClassTranslationRuleId> _classTranslationRules;
        private readonly MultipleFamiliesProvider<IIfcMappingInstanceTranslationRuleFacade, IfcMappingInstanceTranslationRuleId> _instanceTranslationRules;
        private readonly MultipleFamiliesProvider<IIfcMappingPropertyExportTranslationRuleFacade, FamilyId> _exportTranslationRules;
        private readonly MultipleFamiliesProvider<IIfcMappingPropertyImportTranslationRuleFacade, FamilyId> _importTranslationRules;
        private readonly MultipleFamiliesProvider<IIfcMappingInstanceFilterFacade, IfcMappingInstanceFilterId> _instanceFilters;
        private readonly MultipleFamiliesProvider<IIfcMappingFamilyFilterFacade, IfcMappingFamilyFilterId> _familyFilters;
        private readonly MultipleFamiliesProvider<IIfcMappingPropertyFilterFacade, IfcMappingPropertyFilterId> _propertyFilters;
        /// <summary>
        /// Keyed by IfcMappingInstanceFilterId like _instanceFilters, but it stores nested filters
        /// under a separate facade type.
        /// </summary>
        private readonly MultipleFamiliesProvider<IIfcMappingFilterByReferencedObject, IfcMappingInstanceFilterId> _filtersByReferencedObject;

        public IfcMappingProfileUpdater(IProduct profileProduct)
        {
            // Fails before any provider is built, so a half-built updater never has providers to
            // dispose.
            Guard.ThrowIf.Argument.IsNull(profileProduct, nameof(profileProduct));

            _profileProduct = profileProduct;

            _versionProfiles = new IfcMappingClassTranslationRuleProvider(profileProduct);
            _classTranslationRules = new MultipleFamiliesProvider<IIfcMappingClassTranslationRuleFacade, IfcMappingClassTranslationRuleId>(
                profileProduct,
                static id => new IfcMappingClassTranslationRuleId(id),
                null);
            _instanceTranslationRules = new MultipleFamiliesProvider<IIfcMappingInstanceTranslationRuleFacade, IfcMappingInstanceTranslationRuleId>(
                profileProduct,
                static id => new IfcMappingInstanceTranslationRuleId(id),
                null);
            _exportTranslationRules = new MultipleFamiliesProvider<IIfcMappingPropertyExportTranslationRuleFacade, FamilyId>(
                profileProduct,
                static id => id,
                null);
            _importTranslationRules = new MultipleFamiliesProvider<IIfcMappingPropertyImportTranslationRuleFacade, FamilyId>(
                profileProduct,
                static id => id,
                null);
            _instanceFilters = new MultipleFamiliesProvider<IIfcMappingInstanceFilterFacade, IfcMappingInstanceFilterId>(
                profileProduct,
                static family => new IfcMappingInstanceFilterId(family),
                null);
            _familyFilters = new MultipleFamiliesProvider<IIfcMappingFamilyFilterFacade, IfcMappingFamilyFilterId>(
                profileProduct,
                static id => new IfcMappingFamilyFilterId(id),
                null);
            _propertyFilters = new MultipleFamiliesProvider<IIfcMappingPropertyFilterFacade, IfcMappingPropertyFilterId>(
                profileProduct,
                static id => new IfcMappingPropertyFilterId(id),
                null);
            _filtersByReferencedObject = new MultipleFamiliesProvider<IIfcMappingFilterByReferencedObject, IfcMappingInstanceFilterId>(
                profileProduct,
                static id => new IfcMappingInstanceFilterId(id),
                null);
        }

        /// <summary>
        /// Applies the whole profile to the product. Parents are always handled before their
        /// children, because each child needs its parent's facade Id. A profile with no versions
        /// changes only the product name.
        /// </summary>
        public void Update(IfcMappingData profile)
        {
            Guard.ThrowIf.Argument.IsNull(profile, nameof(profile));

            var nameFacade = _profileProduct.GetPredefinedFamilyOrThrow<IProductName>();
            nameFacade.UpdatePropertyIfNeed(static facade => facade.Name, profile.ProductName);

            foreach (var (version, versioned) in profile.Profiles)
            {
                var versionProfile = _versionProfiles.GetOrAddFamily(version);
                // The version is written to the family as an enum property. This keeps the stored
                // family tied to its version even for a family that was just added.
                versionProfile.UpdateEnumPropertyIfNeed(static facade => facade.SchemaVersion, version);

                // Rules are taken in GetOrderedClassTranslationRules order, so for one version
                // they are written in that sequence.
                foreach (var rule in versioned.GetOrderedClassTranslationRules())
                {
                    UpdateClassTranslationRule(rule, versionProfile.Id);
                }
            }
        }

        /// <summary>
        /// Releases all nine providers in the order they were created. Calling Update after this
        /// relies on disposed providers.
        /// </summary>
        public void Dispose()
        {
            _versionProfiles.Dispose();
            _classTranslationRules.Dispose();
            _instanceTranslationRules.Dispose();
            _exportTranslationRules.Dispose();
            _importTranslationRules.Dispose();
            _instanceFilters.Dispose();
            _familyFilters.Dispose();
            _propertyFilters.Dispose();
            _filtersByReferencedObject.Dispose();
        }

        /// <summary>
        /// Links the rule to its version profile and copies the rule's own SerialNumber. It then
        /// writes the single instance translation rule and every instance filter, each owned by
        /// this rule's facade.
        /// </summary>
        private void UpdateClassTranslationRule(IIfcMappingClassTranslationRule rule, FamilyId versionProfileId)
        {
            var ruleFacade = _classTranslationRules.GetOrAddFamily(rule.Id);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.Name, rule.Name);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningVersionedProfileId, versionProfileId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.IfcClass, rule.IfcObjectClass);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.SerialNumber, rule.SerialNumber);

            UpdateInstanceTranslationRule(rule.InstanceTranslationRule, ruleFacade.Id);

            var filters = rule.GetFilters();
            // The list position becomes each filter's serial number. For filters [A, B, C], A gets
            // 0, B gets 1 and C gets 2.
            for (var index = 0; index < filters.Count; index++)
            {
                UpdateInstanceFilter(filters[index], ruleFacade.Id, index);
            }
        }

        /// <summary>
        /// Export rules come from the values of the TranslationToIfc dictionary, so its keys are
        /// not stored. Import rules come from a plain sequence. Both kinds are owned by this
        /// instance translation rule's facade.
        /// </summary>
        private void UpdateInstanceTranslationRule(IIfcMappingInstanceTranslationRule rule, FamilyId classTranslationRuleId)
        {
            var ruleFacade = _instanceTranslationRules.GetOrAddFamily(rule.Id);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningClassTranslationRuleId, classTranslationRuleId);

            foreach (var translation in rule.TranslationToIfc.Values)
            {
                UpdateExportTranslationRule(translation, ruleFacade.Id);
            }
            foreach (var translation in rule.ImportTranslationRules)
            {
                UpdateImportTranslationRule(translation, ruleFacade.Id);
            }
        }

        /// <summary>
        /// The mask is stored as two parts: its expression string and its list of dependencies.
        /// </summary>
        private void UpdateExportTranslationRule(IIfcMappingPropertyExportTranslationRule rule, FamilyId instanceTranslationRuleId)
        {
            var ruleFacade = _exportTranslationRules.GetOrAddFamily(rule.FamilyId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningInstanceTranslationRuleId, instanceTranslationRuleId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.IfcPropertyName, rule.IfcPropertyName);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.IfcCategory, rule.IfcPropertyCategory);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.IfcPropertyTypeId, rule.IfcPropertyType);

            ruleFacade.UpdatePropertyIfNeed(static facade => facade.ExportMaskExpression, rule.ExportMask.Mask);
            // A list-valued property, so it goes through UpdateListPropertyIfNeed rather than
            // UpdatePropertyIfNeed.
            ruleFacade.UpdateListPropertyIfNeed(static facade => facade.ExportMaskDependencies, rule.ExportMask.Dependencies);
        }

        private void UpdateImportTranslationRule(IIfcMappingPropertyImportTranslationRule rule, FamilyId instanceTranslationRuleId)
        {
            var ruleFacade = _importTranslationRules.GetOrAddFamily(rule.FamilyId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningInstanceTranslationRuleId, instanceTranslationRuleId);
            // The FamilyFieldId is split into two stored properties, the facade id and the
            // property id.
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.FamilyFacadeId, rule.FamilyFieldId.FacadeId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.PropertyId, rule.FamilyFieldId.PropertyId);

            ruleFacade.UpdatePropertyIfNeed(static facade => facade.ImportMaskExpression, rule.ImportMask.Mask);
            ruleFacade.UpdateListPropertyIfNeed(static facade => facade.ImportMaskDependencies, rule.ImportMask.Dependencies);
        }

        /// <summary>
        /// Writes an instance filter and every filter nested below it before returning. The queue
        /// holds this filter's nested filters only, so nested filters stay grouped with the
        /// instance filter that found them.
        /// </summary>
        private void UpdateInstanceFilter(IIfcMappingInstanceFilter filter, FamilyId classTranslationRuleId, int index)
        {
            var ruleFacade = _instanceFilters.GetOrAddFamily(filter.Id);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.Name, filter.Name);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningClassTranslationRuleId, classTranslationRuleId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.SerialNumber, index);

            var queue = new Queue<RecursiveFilter>();
            UpdateFamilyFilters(filter.OrderedFamilyFilters, ruleFacade.Id, queue);
            // Processing one nested filter runs UpdateFamilyFilters again, which can enqueue
            // deeper filters. The walk is breadth-first: all first-level nested filters are
            // written before any second-level ones. It stops once no property filter being
            // processed carries a referenced filter.
            while (queue.TryDequeue(out var recursive))
            {
                UpdateFilterByReferencedObject(recursive.Filter, recursive.PropertyFilterId, queue);
            }
        }

        /// <summary>
        /// Shared by top-level instance filters and nested referenced-object filters. The parent Id
        /// passed in is an instance filter facade in the first case and a referenced-object filter
        /// facade in the second.
        /// </summary>
        private void UpdateFamilyFilters(ConstantList<IfcMappingFamilyFilter> filters, FamilyId instanceFilterId, Queue<RecursiveFilter> recursiveFilters)
        {
            for (var index = 0; index < filters.Count; index++)
            {
                UpdateFamilyFilter(filters[index], instanceFilterId, index, recursiveFilters);
            }
        }

        /// <summary>
        /// FamilyLocation is split into a location enum and a level. The serial number is the
        /// filter's position among its siblings, so reordering the list changes stored serial
        /// numbers.
        /// </summary>
        private void UpdateFamilyFilter(IfcMappingFamilyFilter filter, FamilyId instanceFilterId, int index, Queue<RecursiveFilter> recursiveFilters)
        {
            var ruleFacade = _familyFilters.GetOrAddFamily(filter.Id);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningInstanceFilterId, instanceFilterId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.SelectedFamilyFacadeId, filter.FacadeId);
            ruleFacade.UpdateEnumPropertyIfNeed(static facade => facade.FamilyCondition, filter.Condition);
            ruleFacade.UpdateEnumPropertyIfNeed(static facade => facade.AbsenceFamilyLocation, filter.AbsenceFamilyLocation);
            ruleFacade.UpdateEnumPropertyIfNeed(static facade => facade.FamilyLocation, filter.FamilyLocation.Location);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.FamilyLocationLevel, filter.FamilyLocation.Level);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.SerialNumber, index);

            foreach (var propertyFilter in filter.IfcMappingPropertyFilters)
            {
                UpdatePropertyFilter(propertyFilter, ruleFacade.Id, recursiveFilters);
            }
        }

        /// <summary>
        /// The property filter is written at once, but any filter it references is only queued. The
        /// queued entry carries this facade's Id, so the nested filter can be linked to it as owner
        /// when dequeued.
        /// </summary>
        private void UpdatePropertyFilter(IfcMappingPropertyFilter filter, FamilyId familyFilterId, Queue<RecursiveFilter> recursiveFilters)
        {
            var ruleFacade = _propertyFilters.GetOrAddFamily(filter.Id);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningFamilyFilterId, familyFilterId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.PropertyId, filter.FieldId);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.Expression, filter.FormatString);

            ruleFacade.UpdateListPropertyIfNeed(static facade => facade.PropertyFilterConditions, filter.Conditions);

            // The property pattern matches only when HasValue is true, binding Value to
            // referenced. Filters without a referenced object enqueue nothing.
            if (filter.FilterByReferencedObject is { HasValue: true, Value: var referenced })
            {
                recursiveFilters.Enqueue(new RecursiveFilter(ruleFacade.Id, referenced));
            }
        }

        /// <summary>
        /// Stores the nested filter's name and its owning property filter. Its family filters are
        /// then written under its own facade Id, which can queue further levels onto the same
        /// queue.
        /// </summary>
        private void UpdateFilterByReferencedObject(IfcMappingInstanceFilter filter, FamilyId propertyFilterId, Queue<RecursiveFilter> recursiveFilters)
        {
            var ruleFacade = _filtersByReferencedObject.GetOrAddFamily(filter.Id);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.Name, filter.Name);
            ruleFacade.UpdatePropertyIfNeed(static facade => facade.OwningPropertyFilterId, propertyFilterId);

            UpdateFamilyFilters(filter.OrderedFamilyFilters, ruleFacade.Id, recursiveFilters);
        }

        /// <summary>
        /// A queued unit of work: the property filter facade Id that owns the nested filter, paired
        /// with that filter.
        /// </summary>
        private readonly record struct RecursiveFilter(
            FamilyId PropertyFilterId,
            IfcMappingInstanceFilter Filter);
    }
}
