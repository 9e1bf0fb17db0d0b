/*
 * Finds the places where a product's IFC mapping settings still point at old building and level
 * families, and adds one summary entry for each distinct place. Four kinds of predefined mapping
 * family are read in turn: family filters, property filter conditions, import translation rules
 * and export mask dependencies. Each facade and field pair they name goes through AddIfOldFamily.
 * That helper keeps pairs whose facade fieldReplacements calls old and drops repeats. Entries are
 * reported at the end, in the order each pair was first found.
 */
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;


namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion
{
    internal static class OldBuildingAndLevelIfcMappingReferences
    {
        internal static void Report(
            IReadOnlyProduct profile,
            OldBuildingAndLevelFieldReplacements fieldReplacements,
            OldFamilyFieldNames fieldNames,
            ConversionSummary summary)
        {
            ThrowIf.Argument.IsNull(profile, nameof(profile));
            ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
            ThrowIf.Argument.IsNull(fieldNames, nameof(fieldNames));
            ThrowIf.Argument.IsNull(summary, nameof(summary));

            // The list keeps the order in which pairs were found, and the set lets each pair
            // through only once.
            List<OldFamilyField> oldFields = new List<OldFamilyField>();
            HashSet<OldFamilyField> foundOldFields = new HashSet<OldFamilyField>();
            foreach (ReadOnlyProductPredefinedFamily<IIfcMappingFamilyFilterFacade> predefinedFamily in
                        profile.GetPredefinedFamilies<IIfcMappingFamilyFilterFacade>())
            {
                FamilyFacadeId facadeId = predefinedFamily.Facade().SelectedFamilyFacadeId;
                // A family filter names a whole family, so the pair is recorded with no field.
                AddIfOldFamily(fieldReplacements, facadeId, fieldId: null, oldFields, foundOldFields);
            }

            foreach (ReadOnlyProductPredefinedFamily<IIfcMappingPropertyFilterFacade> predefinedFamily in
                        profile.GetPredefinedFamilies<IIfcMappingPropertyFilterFacade>())
            {
                foreach (PropertyFilterCondition condition in predefinedFamily.Facade().PropertyFilterConditions.ToReadOnly())
                {
                    // Every step of each identifier's hierarchy is checked. A nested path is
                    // reported when any step goes through an old family, even if its outer step
                    // does not.
                    foreach (NestedFamilyFieldIdInHierarchy identifier in condition.ReferenceValue.FormulaValue.PropertyIdentifiers)
                    {
                        foreach (FamilyFieldIdInHierarchy field in identifier.IdentifiersHierarchy)
                        {
                            AddIfOldFamily(fieldReplacements, field.FacadeId, field.FieldId, oldFields, foundOldFields);
                        }
                    }
                }
            }

            foreach (ReadOnlyProductPredefinedFamily<IIfcMappingPropertyImportTranslationRuleFacade> predefinedFamily in
                        profile.GetPredefinedFamilies<IIfcMappingPropertyImportTranslationRuleFacade>())
            {
                IIfcMappingPropertyImportTranslationRuleFacade facade = predefinedFamily.Facade();
                AddIfOldFamily(fieldReplacements, facade.FamilyFacadeId, facade.PropertyId, oldFields, foundOldFields);
            }

            foreach (ReadOnlyProductPredefinedFamily<IIfcMappingPropertyExportTranslationRuleFacade> predefinedFamily in
                        profile.GetPredefinedFamilies<IIfcMappingPropertyExportTranslationRuleFacade>())
            {
                foreach (IfcMappingExportMaskDependency dependency in predefinedFamily.Facade().ExportMaskDependencies.ToReadOnly())
                {
                    AddIfOldFamily(fieldReplacements, dependency.FamilyFacadeId, dependency.FieldId, oldFields, foundOldFields);
                }
            }

            // If nothing old was found, the list is empty and the summary gets no entries for this
            // profile.
            foreach (OldFamilyField oldField in oldFields)
            {
                summary.Add(Resources.Strings.IfcMappingRefersToOldLevels, profile, fieldNames.Describe(oldField));
            }
        }

        private static void AddIfOldFamily(
            OldBuildingAndLevelFieldReplacements fieldReplacements,
            FamilyFacadeId facadeId,
            DataValueFieldId fieldId,
            List<OldFamilyField> oldFields,
            HashSet<OldFamilyField> foundOldFields)
        {
            // Facades that are not old families are ignored here, so only old pairs are ever
            // stored.
            if (!fieldReplacements.IsOldFamily(facadeId))
            {
                return;
            }

            OldFamilyField oldField = new OldFamilyField(facadeId, fieldId);
            // HashSet.Add returns false for a pair already seen, so the list gets each pair once,
            // by OldFamilyField's equality.
            if (foundOldFields.Add(oldField))
            {
                oldFields.Add(oldField);
            }
        }
    }
}
