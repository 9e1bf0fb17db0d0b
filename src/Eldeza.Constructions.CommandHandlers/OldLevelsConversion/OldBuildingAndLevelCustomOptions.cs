/*
 * Carries the user custom options of replaced old instances over to the converted constructions,
 * and records in the conversion summary where values were copied, turned into plain values, hidden
 * or dropped. TransferToConstructions handles created and supplemented constructions first, then
 * typical levels, then insertions of existing levels. Each path builds a TransferredOptions, which
 * adds missing option families to the target product and registers every old family with a
 * DependencyTranslator. Values of newly added options come from the first replaced old instance
 * that has them, which is why the instance to take values from is moved to the front of the list.
 * Where an insertion's old values differ from its product, they are written on the insertion's
 * family, and DifferentValues reports fields whose values disagree among the compared families.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Constructions.OldLevelsConversion;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

/// <summary>Transfers the custom options of the replaced old instances to the converted constructions.</summary>
internal static class OldBuildingAndLevelCustomOptions
{
    /// <summary>Transfers the custom option values of the replaced old instances to the converted constructions.</summary>
    internal static void TransferToConstructions(ConvertedConstructions constructions,
                                                 OldBuildingAndLevelFieldReplacements fieldReplacements,
                                                 RepositoryObjectId levelParametersFamilyObjectId,
                                                 ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
                                                 ConversionSummary summary)
    {
        Guard.ThrowIf.Argument.IsNull(constructions, nameof(constructions));
        Guard.ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
        Guard.ThrowIf.Argument.IsNull(levelParametersFamilyObjectId, nameof(levelParametersFamilyObjectId));
        Guard.ThrowIf.Argument.IsNull(existingLevelFieldsWithInsertionValues,
                                      nameof(existingLevelFieldsWithInsertionValues));
        Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));

        // Keyed by construction product id, then by option facade, this map holds the families
        // that an earlier call copied into that construction as newly added options. It lives
        // across the whole loop so that a product met again as a supplemented construction can be
        // recognised: GetOrAddFamily then finds the option already present, and only this map
        // tells that the product's values came from the conversion.
        var copiedFamilyByAddedOptionByConstruction = new Dictionary<ProductId, Dictionary<FamilyFacadeId, IReadOnlyFamily>>();
        foreach (ConvertedConstructions.CreatedOrSupplementedConstruction construction
                     in constructions.CreatedAndSupplementedConstructions)
        {
            // Created constructions take a path with no insertion and no shared map; supplemented
            // ones go through TransferToExistingConstruction, which can also write values on their
            // insertion into the parent.
            if (construction is ConvertedConstructions.CreatedConstruction createdConstruction)
            {
                TransferToCreatedConstruction(createdConstruction, constructions, fieldReplacements,
                                              levelParametersFamilyObjectId, summary);
            }
            else if (construction is ConvertedConstructions.SupplementedConstruction supplementedConstruction)
            {
                TransferToSupplementedConstruction(supplementedConstruction, constructions, fieldReplacements,
                                                   levelParametersFamilyObjectId,
                                                   existingLevelFieldsWithInsertionValues,
                                                   copiedFamilyByAddedOptionByConstruction, summary);
            }
            else
            {
                // Any other subtype of CreatedOrSupplementedConstruction stops the whole transfer
                // with this exception, after earlier constructions have already been changed.
                throw new InvalidOperationException("A construction of the command is created or supplemented");
            }
        }

        // Typical levels and insertions of existing levels each build their own
        // TransferredOptions, so options added in the loop above are not seen as added by these
        // paths.
        foreach (ConvertedConstructions.TypicalLevel typicalLevel in constructions.TypicalLevels)
            TransferToTypicalLevel(typicalLevel, constructions, fieldReplacements,
                                   levelParametersFamilyObjectId, existingLevelFieldsWithInsertionValues, summary);

        foreach (ConvertedConstructions.InsertedLevel insertion in constructions.InsertionsOfExistingLevels)
        {
            TransferToInsertionOfExistingLevel(insertion, constructions, fieldReplacements,
                                               levelParametersFamilyObjectId, existingLevelFieldsWithInsertionValues,
                                               summary);
        }
    }

    private static void TransferToCreatedConstruction(ConvertedConstructions.CreatedConstruction createdConstruction,
                                                      ConvertedConstructions constructions,
                                                      OldBuildingAndLevelFieldReplacements fieldReplacements,
                                                      RepositoryObjectId levelParametersFamilyObjectId,
                                                      ConversionSummary summary)
    {
        // With no replaced old instances there is nothing to copy or compare, so the product is
        // left untouched and nothing is reported.
        if (createdConstruction.ReplacedOldInstances.Count == 0)
        {
            return;
        }

        IProduct product = createdConstruction.Product;
        // The old instance to take values from is moved to the front. AddOptionsOf records the
        // first old family it meets for each option as the one to copy, and DifferentValues treats
        // the first compared family as holding the kept value. Example: replaced [A, B, C] with B
        // as the source gives [B, A, C], so B's values are copied.
        var replacedOldInstances = SelectReplacedOldInstancesToTakeValuesFromFirst(constructions,
                                                                                   createdConstruction.ReplacedOldInstances,
                                                                                   createdConstruction.OldInstanceToTakeValuesFrom);
        var transferredOptions = new TransferredOptions(product, fieldReplacements, levelParametersFamilyObjectId);
        // Adds to the product each user custom option family it lacks and registers each old
        // family with the dependency translator; this must precede copying, because copied
        // formulas are translated through those registrations.
        transferredOptions.AddOptionsOf(replacedOldInstances.ToReadOnly());
        // When a parent is given, summary lines describe the construction as placed in that
        // parent.
        IReadOnlyProduct? parent = createdConstruction.ParentNamedInSummary?.AsReadOnly();
        var reportedObject = ReportedObject.OfConstruction(product.AsReadOnly(), parent);
        // Values are copied before differences are reported. Options added here are then compared
        // among the old instances only, while options the product already had are compared against
        // the product's own family as the kept one.
        CopyValuesOfAddedOptions(transferredOptions, reportedObject, summary);
        ReportDifferentValuesOfAllOptions(transferredOptions, replacedOldInstances, reportedObject, summary);
    }

    private static void TransferToSupplementedConstruction(ConvertedConstructions.SupplementedConstruction supplementedConstruction,
                                                           ConvertedConstructions constructions,
                                                           OldBuildingAndLevelFieldReplacements fieldReplacements,
                                                           RepositoryObjectId levelParametersFamilyObjectId,
                                                           ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
                                                           Dictionary<ProductId, Dictionary<FamilyFacadeId, IReadOnlyFamily>> copiedFamilyByAddedOptionByConstruction,
                                                           ConversionSummary summary)
    {
        IProduct construction = supplementedConstruction.Product;
        IProductInstance insertion = supplementedConstruction.InsertionIntoParent;
        var replacedOldInstances = SelectReplacedOldInstancesToTakeValuesFromFirst(constructions,
                                                                                   supplementedConstruction.ReplacedOldInstances,
                                                                                   supplementedConstruction.OldInstanceToTakeValuesFrom);
        // The first time this product is seen, an empty map is created and stored, so
        // TransferToExistingConstruction can fill it for the product's later occurrences.
        if (!copiedFamilyByAddedOptionByConstruction.TryGetValue(construction.Id,
                                                                 out Dictionary<FamilyFacadeId, IReadOnlyFamily>? copiedFamilyByAddedOption))
        {
            copiedFamilyByAddedOption = new Dictionary<FamilyFacadeId, IReadOnlyFamily>();
            copiedFamilyByAddedOptionByConstruction.Add(construction.Id, copiedFamilyByAddedOption);
        }

        // ParentConstruction may be null; the report then names the construction itself instead of
        // its insertion.
        IReadOnlyProduct? parentNamedInSummary = supplementedConstruction.ParentConstruction?.AsReadOnly();
        TransferToExistingConstruction(construction, parentNamedInSummary, insertion,
                                       replacedOldInstances.ToReadOnly(), fieldReplacements,
                                       levelParametersFamilyObjectId, existingLevelFieldsWithInsertionValues,
                                       copiedFamilyByAddedOption, summary);
    }

    private static void TransferToTypicalLevel(ConvertedConstructions.TypicalLevel typicalLevel,
                                               ConvertedConstructions constructions,
                                               OldBuildingAndLevelFieldReplacements fieldReplacements,
                                               RepositoryObjectId levelParametersFamilyObjectId,
                                               ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
                                               ConversionSummary summary)
    {
        // A single TransferredOptions serves all insertions of the typical level. Each option is
        // therefore added to the level product once, and its copied values come from the first
        // insertion's first ordered old instance that has it.
        var transferredOptions = new TransferredOptions(typicalLevel.Product, fieldReplacements,
                                                        levelParametersFamilyObjectId);
        // Each insertion is kept with its ordered old instances, because reporting and writing
        // insertion values need them after the values have been copied to the product.
        var replacedOldInstancesBySource =
            new List<(ConvertedConstructions.InsertedLevel Insertion, List<ConvertedConstructions.OldInstanceReplacement> ReplacedOldInstances)>(typicalLevel.Insertions.Count);
        foreach (ConvertedConstructions.InsertedLevel insertion in typicalLevel.Insertions)
        {
            var replacedOldInstances = SelectReplacedOldInstancesToTakeValuesFromFirst(constructions,
                                                                                       insertion.CommandInsertion);
            // Options and dependency registrations accumulate across insertions in the shared
            // TransferredOptions.
            transferredOptions.AddOptionsOf(replacedOldInstances.ToReadOnly());
            replacedOldInstancesBySource.Add((insertion, replacedOldInstances));
        }

        var reportedObject = ReportedObject.OfConstruction(typicalLevel.Product.AsReadOnly(), null);
        // Product values are copied once, after every insertion has contributed its options, and
        // only for options the conversion added.
        CopyValuesOfAddedOptions(transferredOptions, reportedObject, summary);
        foreach ((ConvertedConstructions.InsertedLevel insertion, List<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances)
                 in replacedOldInstancesBySource)
        {
            // An insertion report names the insertion inside its parent, and the summary line is
            // recorded under the parent product.
            var reportedInsertion = ReportedObject.OfInsertion(insertion.Insertion,
                                                               insertion.ParentConstruction.AsReadOnly());
            ReportDifferentValuesOfAllOptions(transferredOptions, replacedOldInstances, reportedInsertion, summary);
            // For options the conversion added to the level product, an insertion whose own old
            // instances hold different values gets them written on its insertion family; options
            // the product already had are only reported.
            foreach (ConstructionOption option in transferredOptions.Options)
            {
                if (option.TryGetCopiedFamily(out IReadOnlyFamily? copiedFamily))
                {
                    WriteInsertionValues(insertion.Insertion, option.Family, copiedFamily, replacedOldInstances,
                                         transferredOptions.DependencyTranslator,
                                         existingLevelFieldsWithInsertionValues, reportedInsertion, summary);
                }
            }
        }
    }

    private static void TransferToInsertionOfExistingLevel(ConvertedConstructions.InsertedLevel insertion,
                                                           ConvertedConstructions constructions,
                                                           OldBuildingAndLevelFieldReplacements fieldReplacements,
                                                           RepositoryObjectId levelParametersFamilyObjectId,
                                                           ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
                                                           ConversionSummary summary)
    {
        // On an existing level nothing is copied into the level product; old values that differ
        // from the product are written on this insertion instead.
        var replacedOldInstances = SelectReplacedOldInstancesToTakeValuesFromFirst(constructions,
                                                                                   insertion.CommandInsertion);
        var transferredOptions = new TransferredOptions(insertion.Insertion.Product, fieldReplacements,
                                                        levelParametersFamilyObjectId);
        transferredOptions.AddOptionsOf(replacedOldInstances.ToReadOnly());
        IReadOnlyProduct parent = insertion.ParentConstruction.AsReadOnly();
        var reportedInsertion = ReportedObject.OfInsertion(insertion.Insertion, parent);
        foreach (ConstructionOption option in transferredOptions.Options)
        {
            // An option that AddOptionsOf had to add to the existing level product would carry a
            // copied family and fails this invariant.
            Guard.ThrowIf.Invariant.Failed(!option.TryGetCopiedFamily(out _),
                                           "An existing level has every option of its insertions");
            ProductFamily family = option.Family;
            IFamilyDescription description = family.FamilyDescription;
            // Options come only from the replaced old instances, so one of them must hold this
            // facade; the first in the ordered list supplies the insertion values.
            IReadOnlyFamily? firstOption = FindFirstOption(replacedOldInstances, description.FacadeId);
            Guard.ThrowIf.Invariant.Failed(firstOption != null,
                                           "An option of an insertion comes from its replaced old instance");
            // The product's own family is the baseline. Fields whose first old value differs from
            // it are written on the insertion, unless they are locked and the existing level
            // already holds insertion values for them; those come back in the out list as hidden.
            WriteDifferentInsertionValues(insertion.Insertion, family, family.AsReadOnly().AsRepositoryObject(),
                                          firstOption, existingLevelFieldsWithInsertionValues,
                                          transferredOptions.DependencyTranslator, reportedInsertion, summary,
                                          out List<DataValueFieldId>? fieldsHiddenOnOtherInsertions);
            // With no kept option only the old instances are compared, and the hidden fields are
            // left out because a hidden-values line was already added for this option.
            DifferentValues.Report(description, null, replacedOldInstances, transferredOptions.DependencyTranslator,
                                   reportedInsertion, summary, fieldsHiddenOnOtherInsertions);
        }
    }

    private static List<ConvertedConstructions.OldInstanceReplacement> SelectReplacedOldInstancesToTakeValuesFromFirst(
        ConvertedConstructions constructions, LevelInsertion levelInsertion)
    {
        // Turns the try-pattern result into an Optional so both entry points share one ordering
        // routine.
        Optional<ProductInstanceId> valueSource = levelInsertion.TryGetOldInstanceToTakeValuesFrom(out ProductInstanceId originalValueSource)
                                                      ? originalValueSource
                                                      : Optional<ProductInstanceId>.None;
        return SelectReplacedOldInstancesToTakeValuesFromFirst(constructions, levelInsertion.ReplacedOldInstances,
                                                               valueSource);
    }

    private static List<ConvertedConstructions.OldInstanceReplacement>
        SelectReplacedOldInstancesToTakeValuesFromFirst(ConvertedConstructions constructions,
                                                        ConstantList<ProductInstanceId> replacedOldInstanceIds,
                                                        Optional<ProductInstanceId> oldInstanceToTakeValuesFrom)
    {
        // The value source is added first, even when it does not appear in the id list.
        var replacedOldInstances = new List<ConvertedConstructions.OldInstanceReplacement>(replacedOldInstanceIds.Count);
        if (oldInstanceToTakeValuesFrom.HasValue)
        {
            ConvertedConstructions.OldInstanceReplacement firstReplacement =
                constructions.GetReplacement(oldInstanceToTakeValuesFrom.Value);
            replacedOldInstances.Add(firstReplacement);
        }

        // The value source is skipped here so it is not listed twice; the other ids keep their
        // given order.
        foreach (ProductInstanceId oldInstanceId in replacedOldInstanceIds)
        {
            if (!oldInstanceToTakeValuesFrom.HasValue || oldInstanceId != oldInstanceToTakeValuesFrom.Value)
            {
                ConvertedConstructions.OldInstanceReplacement replacement = constructions.GetReplacement(oldInstanceId);
                replacedOldInstances.Add(replacement);
            }
        }

        return replacedOldInstances;
    }

    private static void TransferToExistingConstruction(
        IProduct construction,
        IReadOnlyProduct? parentNamedInSummary,
        IProductInstance? insertion,
        ReadOnlyList<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances,
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        RepositoryObjectId levelParametersFamilyObjectId,
        ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
        Dictionary<FamilyFacadeId, IReadOnlyFamily> copiedFamilyByAddedOption,
        ConversionSummary summary)
    {
        // Unlike the created path this does not return early; with no replaced instances no option
        // is added and the loops below do nothing.
        var transferredOptions = new TransferredOptions(construction, fieldReplacements, levelParametersFamilyObjectId);
        transferredOptions.AddOptionsOf(replacedOldInstances);
        var reportedConstruction = ReportedObject.OfConstruction(construction.AsReadOnly(), parentNamedInSummary);
        // Only options added in this call carry a copied family, so only they receive product
        // values here.
        CopyValuesOfAddedOptions(transferredOptions, reportedConstruction, summary);
        // With both an insertion and a named parent, report lines name the insertion in its
        // parent; otherwise they name the construction.
        var reportedReplacement = insertion != null && parentNamedInSummary != null
                                      ? ReportedObject.OfInsertion(insertion, parentNamedInSummary)
                                      : reportedConstruction;
        foreach (ConstructionOption option in transferredOptions.Options)
        {
            TransferExistingConstructionOption(option, insertion, replacedOldInstances,
                                               transferredOptions.DependencyTranslator,
                                               existingLevelFieldsWithInsertionValues, copiedFamilyByAddedOption,
                                               reportedReplacement, summary);
        }

        // Recorded only after the loop, so during this call the map holds only options added by
        // earlier calls for the same product. In a later call such an option is found existing,
        // and the recorded copy decides which insertion values to write.
        foreach (ConstructionOption option in transferredOptions.Options)
        {
            if (option.TryGetCopiedFamily(out IReadOnlyFamily? copiedFamily))
            {
                copiedFamilyByAddedOption[option.Family.FamilyDescription.FacadeId] = copiedFamily;
            }
        }
    }

    private static void TransferExistingConstructionOption(ConstructionOption option,
                                                           IProductInstance? insertion,
                                                           ReadOnlyList<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances,
                                                           DependencyTranslator dependencyTranslator,
                                                           ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
                                                           ReadOnlyDictionary<FamilyFacadeId, IReadOnlyFamily> copiedFamilyByAddedOption,
                                                           ReportedObject reportedInsertion,
                                                           ConversionSummary summary)
    {
        ProductFamily family = option.Family;
        IFamilyDescription description = family.FamilyDescription;
        // Added in this call: the product's values came from the first old instance, so only
        // disagreement among the old instances is reported.
        if (option.TryGetCopiedFamily(out IReadOnlyFamily? copiedFamily))
        {
            DifferentValues.Report(description, null, replacedOldInstances, dependencyTranslator, reportedInsertion,
                                   summary, null);
            return;
        }

        // The option exists, but an earlier call for this product added it, so the product holds
        // that copied family's values. This insertion's own first old values are written where
        // they differ, then the old instances are compared among themselves.
        if (insertion != null && copiedFamilyByAddedOption.TryGetValue(description.FacadeId,
                                                                        out IReadOnlyFamily? copiedOptionAddedByConversion))
        {
            WriteInsertionValues(insertion, family, copiedOptionAddedByConversion, replacedOldInstances,
                                 dependencyTranslator, existingLevelFieldsWithInsertionValues,
                                 reportedInsertion, summary);
            DifferentValues.Report(description, null, replacedOldInstances, dependencyTranslator, reportedInsertion,
                                   summary, null);
        }
        else
        {
            // Otherwise the construction's own family is passed as kept, so the report compares
            // every old instance with the values the product keeps.
            DifferentValues.Report(description, family.AsReadOnly().AsRepositoryObject(), replacedOldInstances,
                                   dependencyTranslator, reportedInsertion, summary, null);
        }
    }

    private static void AddLevelParameters(IReadOnlyProductInstance oldLevel,
                                           RepositoryObjectId levelParametersFamilyObjectId,
                                           DependencyTranslator dependencyTranslator)
    {
        // The old level's additional level parameters family is fetched even when it is not
        // attached, so every old level registers one.
        IReadOnlyPredefinedFamily oldFamily = oldLevel.GetTransientFamilyEvenIfNotAttached<IAdditionalLevelParameters>()
                                                      .AsRepositoryObject();
        // Registered as transient: dependencies on its fields translate through the field
        // replacements onto the level parameters family object, but TryCopyValueWithDependencies
        // then takes its writer branch instead of SetValueDependent or SetValueFormula for values
        // reading such a field.
        dependencyTranslator.AddReplacedTransientFamily(oldFamily, oldFamily.FamilyDescription.FacadeId,
                                                        levelParametersFamilyObjectId);
    }

    private static void CopyValuesOfAddedOptions(TransferredOptions options, ReportedObject reportedConstruction,
                                                 ConversionSummary summary)
    {
        foreach (ConstructionOption option in options.Options)
        {
            if (option.TryGetCopiedFamily(out IReadOnlyFamily? copiedFamily))
            {
                // Writes the copied family's instance values into the product's family; the flag
                // tells whether any formula or delegate had to become a plain value.
                CopyValues(copiedFamily, option.Family, options.DependencyTranslator, out bool hasFormulasReplacedWithValues);

                if (hasFormulasReplacedWithValues)
                {
                    // One summary line per option, however many of its fields were turned into
                    // values.
                    reportedConstruction.AddOption(Strings.OptionFormulasReplacedWithValues,
                                                   option.Family.FamilyDescription.Name, summary);
                }
            }
        }
    }

    private static void ReportDifferentValuesOfAllOptions(TransferredOptions options,
                                                          ReadOnlyList<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances,
                                                          ReportedObject reportedObject,
                                                          ConversionSummary summary)
    {
        foreach (ConstructionOption option in options.Options)
        {
            // Added options pass null so the old instances are compared among themselves; options
            // the product already had pass its own family, which then holds the kept value.
            IReadOnlyFamily? keptMainImmutableOption =
                option.TryGetCopiedFamily(out _) ? null : option.Family.AsReadOnly().AsRepositoryObject();
            IFamilyDescription description = option.Family.FamilyDescription;
            DifferentValues.Report(description, keptMainImmutableOption, replacedOldInstances,
                                   options.DependencyTranslator, reportedObject, summary, null);
        }
    }

    private static void WriteInsertionValues(
        IProductInstance insertion,
        ProductFamily productFamily,
        IReadOnlyFamily copiedFamily,
        ReadOnlyList<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances,
        DependencyTranslator dependencyTranslator,
        ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
        ReportedObject reportedInsertion,
        ConversionSummary summary)
    {
        // The first ordered old instance holding this option gives the insertion's values. No
        // holder means nothing to write; the same family id as the copied one means its values
        // already are the product's.
        IReadOnlyFamily? firstOption = FindFirstOption(replacedOldInstances, productFamily.FamilyDescription.FacadeId);
        if (firstOption == null || firstOption.Id.Equals(copiedFamily.Id))
        {
            return;
        }

        WriteDifferentInsertionValues(insertion, productFamily, copiedFamily, firstOption,
                                      existingLevelFieldsWithInsertionValues, dependencyTranslator,
                                      reportedInsertion, summary,
                                      out List<DataValueFieldId>? fieldsHiddenOnOtherInsertions);
        // The out list must stay null here: no field of an option added by the conversion may be
        // hidden.
        Guard.ThrowIf.Invariant.Failed(fieldsHiddenOnOtherInsertions == null,
                                       "An option added by the conversion has no values on other insertions");
    }

    private static void WriteDifferentInsertionValues(
        IProductInstance insertion,
        ProductFamily productFamily,
        IReadOnlyFamily familyWithProductValues,
        IReadOnlyFamily familyWithInsertionValues,
        ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues,
        DependencyTranslator dependencyTranslator,
        ReportedObject reportedInsertion,
        ConversionSummary summary,
        out List<DataValueFieldId>? fieldsHiddenOnOtherInsertions)
    {
        // The insertion must carry a family for the option; the invariant throws otherwise, and
        // the Value access below relies on it.
        ProductInstanceFamily? insertionFamily = insertion.FirstOrDefaultFamily(productFamily.FamilyDescription.FacadeId);
        Guard.ThrowIf.Invariant.Failed(insertionFamily.HasValue, "An insertion has every option of its level product");

        // The two families compared when the product value is a formula or delegate; equal
        // translated values mean the insertion needs no value for that field.
        var comparedOptions = new List<IReadOnlyFamily>(2) { familyWithProductValues, familyWithInsertionValues };
        bool hasFormulasReplacedWithValues = false;
        fieldsHiddenOnOtherInsertions = null;
        // Walks only the properties of the insertion-values family; the matching product property
        // is looked up by data field id.
        foreach (IReadOnlyPropertyInstance insertionProperty in familyWithInsertionValues.GetProperties())
        {
            DataValueFieldId dataValueFieldId = insertionProperty.FieldId.DataFieldId;
            IPropertyInstance productProperty = productFamily.GetProperty(dataValueFieldId);
            if (!DifferentValues.IsInsertionValueDifferent(productProperty.ToReadOnly(), insertionProperty,
                                                           comparedOptions, dependencyTranslator))
            {
                continue;
            }

            // A locked product field for which the existing level already holds insertion values
            // is not written; the field is collected as hidden and one line is reported for the
            // option below.
            if (!productProperty.IsUnlocked && existingLevelFieldsWithInsertionValues.HasInsertionValue(productFamily.Id,
                                                                                                      dataValueFieldId))
            {
                (fieldsHiddenOnOtherInsertions ??= new List<DataValueFieldId>()).Add(dataValueFieldId);
                continue;
            }

            // Locked product properties are unlocked before the insertion value is set; unlocked
            // ones are left as they are.
            if (!productProperty.IsUnlocked)
            {
                productProperty.SetUnlock(true);
            }

            // Always writes the evaluated value, so a formula on the old option becomes a plain
            // value on the insertion.
            insertionFamily.Value.GetProperty(dataValueFieldId).SetUntypedValue(insertionProperty.Evaluate().Value);
            // Flags the option when the old instance value was not a constant, since that value
            // has now been written in evaluated form.
            hasFormulasReplacedWithValues |= insertionProperty.TryGetInstanceValue(out IEvaluableValue? insertionValue) &&
                                                    insertionValue is not IConstantValue;
        }

        string optionName = productFamily.FamilyDescription.Name;
        if (hasFormulasReplacedWithValues)
        {
            reportedInsertion.AddOption(Strings.OptionFormulasReplacedWithValues,
                                        optionName, summary);
        }

        if (fieldsHiddenOnOtherInsertions != null)
        {
            reportedInsertion.AddOption(Strings.InsertionOptionValuesHiddenOnOtherInsertions,
                                        optionName, summary);
        }
    }

    [Pure]
    private static IReadOnlyFamily? FindFirstOption(
        ReadOnlyList<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances,
        FamilyFacadeId optionId)
    {
        foreach (ConvertedConstructions.OldInstanceReplacement replacement in replacedOldInstances)
        {
            // Returns the first match in list order, which is why callers put the value source
            // first.
            ReadOnlyProductInstanceFamily? oldValue = replacement.OldInstance.AsReadOnly().FirstOrDefaultFamily(optionId);
            if (oldValue.HasValue)
            {
                return oldValue.Value.AsRepositoryObject();
            }
        }

        return null;
    }

    private static void TranslateDependenciesOnReplacedFamily(IProduct construction,
                                                              IReadOnlyFamily oldInstanceFamily,
                                                              OldBuildingAndLevelFieldReplacements fieldReplacements,
                                                              DependencyTranslator dependencyTranslator)
    {
        FamilyFacadeId oldFacadeId = oldInstanceFamily.FamilyDescription.FacadeId;
        // Only families that aren't user custom options reach here. They are registered only when
        // the field replacements name a replacing facade and the construction has a family for it;
        // dependencies on any other such family stay untranslatable.
        if (fieldReplacements.TryGetReplacingFamily(oldFacadeId, out FamilyFacadeId constructionFacadeId) &&
            construction.FirstOrDefaultFamily(constructionFacadeId) is { } constructionFamily)
        {
            dependencyTranslator.AddReplacedFamily(oldInstanceFamily, oldFacadeId, constructionFamily.Id);
        }
    }

    private static void CopyValues(IReadOnlyFamily copiedFamily, ProductFamily constructionFamily,
                                   DependencyTranslator dependencyTranslator,
                                   out bool hasFormulasReplacedWithValues)
    {
        hasFormulasReplacedWithValues = false;
        // Only properties with an instance value are copied; the others keep what the product
        // family already has.
        foreach (IReadOnlyPropertyInstance readOnlyProperty in copiedFamily.GetProperties())
        {
            DataValueFieldId fieldId = readOnlyProperty.FieldId.DataFieldId;

            if (!readOnlyProperty.TryGetInstanceValue(out IEvaluableValue? value))
            {
                continue;
            }

            IPropertyInstance propertyInstance = constructionFamily.GetProperty(fieldId);
            // Constants are copied as they are and never count as formulas replaced with values.
            if (value is IConstantValue constant)
            {
                propertyInstance.SetUntypedValue(constant.Value);
                continue;
            }

            IPropertyInstanceValue propertyValue = readOnlyProperty.Evaluate();
            // A non-constant value is kept with its dependencies only if it evaluates without
            // error on the old family and translates onto construction fields; otherwise its
            // evaluated value is written and the option is flagged.
            if (!PropertyEvaluationStates.IsError(propertyValue.EvaluationState) &&
                TryCopyValueWithDependencies(value, constructionFamily, fieldId, dependencyTranslator))
            {
                continue;
            }

            // Fallback also used when evaluation reported an error: the evaluated value becomes a
            // plain value.
            propertyInstance.SetUntypedValue(propertyValue.Value);
            hasFormulasReplacedWithValues = true;
        }
    }

    [Pure]
    private static bool TryCopyValueWithDependencies(
        IEvaluableValue value, ProductFamily constructionFamily, DataValueFieldId fieldId,
        DependencyTranslator dependencyTranslator)
    {
        // A value that is not a delegate or formula, or that reads an unregistered field, cannot
        // be translated; the caller then writes its evaluated value.
        if (!dependencyTranslator.TryTranslate(value, out IEvaluableValue translated))
        {
            return false;
        }

        IPropertyInstance property = constructionFamily.GetProperty(fieldId);
        switch (translated)
        {
            // A delegate to a field outside the transient families becomes a dependent value on
            // the product property.
            case IDelegateValue { ValueSource: var valueSource } when !dependencyTranslator.IsTransientFamilyField(valueSource):
                property.SetValueDependent(valueSource);
                return true;
            // A formula keeps its expression with the translated dependencies as long as none of
            // them reads a transient family.
            case IFormulaValue { Dependencies: var dependencies, Expression: var expression }
                when !ReadsTransientFamily(dependencies, dependencyTranslator):
                property.SetValueFormula(dependencies, expression);
                return true;
            // Remaining translated values, including delegates and formulas that read a transient
            // family, are written by the writer for their value type into the construction
            // family's object reflection; this branch also reports success.
            default:
                var writer = EvaluableValueWriter.ForValueType(translated.ValueType);
                writer.Write(
                    constructionFamily.AsRepositoryObject().GetObjectReflection(),
                    new InstanceFieldId(constructionFamily.Id, fieldId),
                    translated);
                return true;
        }
    }

    /// <summary>Indicates whether any of the dependencies is a field of a transient family.</summary>
    [Pure]
    private static bool ReadsTransientFamily(ConstantList<InstanceFieldId> dependencies,
                                             DependencyTranslator dependencyTranslator)
    {
        foreach (InstanceFieldId dependency in dependencies)
        {
            if (dependencyTranslator.IsTransientFamilyField(dependency))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>An option of a constructed product, together with its copied family when the conversion added it.</summary>
    private sealed class ConstructionOption
    {
        /// <summary>
        /// Non-null only when created by CreateAddedByConversion; it is the old family whose values
        /// the product receives.
        /// </summary>
        private readonly IReadOnlyFamily? _copiedFamily;

        private ConstructionOption(ProductFamily family, IReadOnlyFamily? copiedFamily)
        {
            Family = family;
            _copiedFamily = copiedFamily;
        }

        internal ProductFamily Family { get; }

        /// <summary>
        /// For an option the product already had: no copied family, so the product's values are
        /// kept and compared against.
        /// </summary>
        [Pure]
        internal static ConstructionOption CreateExisting(ProductFamily family)
        {
            return new ConstructionOption(family, null);
        }

        /// <summary>
        /// The null check keeps a true result from TryGetCopiedFamily tied to a non-null family.
        /// </summary>
        [Pure]
        internal static ConstructionOption CreateAddedByConversion(ProductFamily family, IReadOnlyFamily copiedFamily)
        {
            Guard.ThrowIf.Argument.IsNull(copiedFamily, nameof(copiedFamily));
            return new ConstructionOption(family, copiedFamily);
        }

        /// <summary>
        /// True only for options added by the conversion, returning the family their values are
        /// copied from.
        /// </summary>
        internal bool TryGetCopiedFamily([MaybeNullWhen(returnValue: false)] out IReadOnlyFamily copiedFamily)
        {
            copiedFamily = _copiedFamily;
            return copiedFamily != null;
        }
    }

    /// <summary>Tracks the dependencies copied from the replaced old instances to the converted constructions.</summary>
    private sealed class DependencyTranslator
    {
        private readonly OldBuildingAndLevelFieldReplacements _fieldReplacements;
        /// <summary>
        /// Maps each registered old family to the construction family and, for replaced families,
        /// to the old facade used to look up replacing fields.
        /// </summary>
        private readonly Dictionary<FamilyId, ConstructionFamily> _constructionFamilyByOldInstanceFamily = new();
        // The same family of a level can replace the transient (non-attached) family of several old instances.
        private readonly HashSet<RepositoryObjectId> _transientConstructionFamilies = new();

        internal DependencyTranslator(OldBuildingAndLevelFieldReplacements fieldReplacements)
        {
            Guard.ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
            _fieldReplacements = fieldReplacements;
        }

        /// <summary>
        /// For user custom options: a field keeps its data field id in the construction family.
        /// </summary>
        internal void AddOption(IReadOnlyFamily oldInstanceFamily, FamilyId constructionFamilyId)
        {
            Guard.ThrowIf.Argument.IsNull(oldInstanceFamily, nameof(oldInstanceFamily));
            Add(oldInstanceFamily, new ConstructionFamily(constructionFamilyId, OldFacadeId: null));
        }

        /// <summary>
        /// For replaced families: field ids are mapped through the field replacements of the old
        /// facade.
        /// </summary>
        internal void AddReplacedFamily(IReadOnlyFamily oldInstanceFamily, FamilyFacadeId oldFacadeId,
                                        FamilyId constructionFamilyId)
        {
            Guard.ThrowIf.Argument.IsNull(oldInstanceFamily, nameof(oldInstanceFamily));
            Guard.ThrowIf.Argument.IsNull(oldFacadeId, nameof(oldFacadeId));
            Add(oldInstanceFamily, new ConstructionFamily(constructionFamilyId, oldFacadeId));
        }

        internal void AddReplacedTransientFamily(IReadOnlyFamily oldInstanceFamily, FamilyFacadeId oldFacadeId,
                                                 RepositoryObjectId constructionFamilyObject)
        {
            Guard.ThrowIf.Argument.IsNull(oldInstanceFamily, nameof(oldInstanceFamily));
            Guard.ThrowIf.Argument.IsNull(oldFacadeId, nameof(oldFacadeId));
            Guard.ThrowIf.Argument.IsNull(constructionFamilyObject, nameof(constructionFamilyObject));
            // Marks the construction family object as transient, then registers it like any
            // replaced family.
            _transientConstructionFamilies.Add(constructionFamilyObject);
            Add(oldInstanceFamily, new ConstructionFamily(new FamilyId(constructionFamilyObject), oldFacadeId));
        }

        [Pure]
        internal bool IsTransientFamilyField(InstanceFieldId constructionFieldId)
        {
            // Compared by the family's data object id, so every field of a registered transient
            // object matches.
            return _transientConstructionFamilies.Contains(constructionFieldId.FamilyId.DataObjectId);
        }

        [Pure]
        internal bool TryTranslate(IEvaluableValue value, [NotNullWhen(returnValue: true)] out IEvaluableValue? constructionValue)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // Only delegates and formulas translate, and only when every field they read is
            // registered; anything else leaves the out value null and returns false.
            switch (value)
            {
                case IDelegateValue delegateValue
                    when TryTranslate(delegateValue.ValueSource, out InstanceFieldId constructionFieldId):
                    constructionValue = EvaluableValueWriter.ForValueType(delegateValue.ValueType)
                                                             .CreateDelegate(constructionFieldId);
                    return true;
                case IFormulaValue formulaValue
                    when TryTranslate(formulaValue.Dependencies, out ConstantList<InstanceFieldId> constructionFieldIds):
                    constructionValue = EvaluableValueWriter.ForValueType(formulaValue.ValueType)
                                                             .CreateFormula(constructionFieldIds, formulaValue.Expression);
                    return true;
            }

            constructionValue = null;
            return false;
        }

        [Pure]
        private bool TryTranslate(ConstantList<InstanceFieldId> oldFieldIds,
                                  out ConstantList<InstanceFieldId> constructionFieldIds)
        {
            // All or nothing: the first untranslatable dependency discards the partial list;
            // otherwise dependencies keep their order.
            ConstantList<InstanceFieldId>.Builder builder =
                Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<InstanceFieldId>(oldFieldIds.Count);
            foreach (InstanceFieldId oldFieldId in oldFieldIds)
            {
                if (!TryTranslate(oldFieldId, out InstanceFieldId constructionFieldId))
                {
                    constructionFieldIds = default;
                    return false;
                }

                builder.Add(constructionFieldId);
            }

            constructionFieldIds = builder.MoveToConstant();
            return true;
        }

        [Pure]
        private bool TryTranslate(InstanceFieldId oldFieldId, out InstanceFieldId constructionFieldId)
        {
            constructionFieldId = default;
            // A field of an unregistered old family cannot be translated.
            if (!_constructionFamilyByOldInstanceFamily.TryGetValue(oldFieldId.FamilyId,
                                                                    out ConstructionFamily constructionFamily))
            {
                return false;
            }

            // No old facade means a user custom option copied by identity: the same data field id
            // in the construction family.
            if (constructionFamily.OldFacadeId == null)
            {
                constructionFieldId = new InstanceFieldId(constructionFamily.Id, oldFieldId.DataFieldId);
                return true;
            }

            // A replaced family's field needs a replacing field for its old facade. Example: a
            // dependency on field F of an old family registered with facade X translates only if
            // the replacements give a field for X and F.
            if (!_fieldReplacements.TryGetReplacingValueField(constructionFamily.OldFacadeId, oldFieldId.DataFieldId,
                                                              out DataValueFieldId replacingFieldId))
            {
                return false;
            }

            constructionFieldId = new InstanceFieldId(constructionFamily.Id, replacingFieldId);
            return true;
        }

        private void Add(IReadOnlyFamily oldInstanceFamily, ConstructionFamily constructionFamily)
        {
            // The family id and an id built from its data object id both map to the same target,
            // so a dependency naming the family either way resolves; a later Add for the same ids
            // overwrites an earlier one.
            var oldObjectFamilyId = new FamilyId(oldInstanceFamily.Id.DataObjectId);
            _constructionFamilyByOldInstanceFamily[oldInstanceFamily.Id] = constructionFamily;
            _constructionFamilyByOldInstanceFamily[oldObjectFamilyId] = constructionFamily;
        }

        /// <param name="OldFacadeId"><see langword="null"/> when the field is copied by its own identifier.</param>
        private readonly record struct ConstructionFamily(FamilyId Id, FamilyFacadeId? OldFacadeId);
    }

    /// <summary>Reports values that differ from the construction values or from other old instances.</summary>
    private static class DifferentValues
    {
        private const string ValuesSeparator = ", ";

        /// <param name="option">The option reported in the construction.</param>
        /// <param name="keptOption">
        /// The existing option of the construction, whose values are kept, or <see langword="null"/>.
        /// </param>
        /// <param name="replacedOldInstances">
        /// The replacements of the old instances whose options are compared.
        /// </param>
        /// <param name="fieldsHiddenOnOtherInsertions">
        /// The fields left out of the report, or <see langword="null"/> when no field was hidden.
        /// </param>
        internal static void Report(IFamilyDescription option, IReadOnlyFamily? keptOption,
                                    ReadOnlyList<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances,
                                    DependencyTranslator dependencyTranslator,
                                    ReportedObject reportedObject, ConversionSummary summary,
                                    List<DataValueFieldId>? fieldsHiddenOnOtherInsertions)
        {
            Guard.ThrowIf.Argument.IsNull(option, nameof(option));
            Guard.ThrowIf.Argument.IsStructNotInitialized(replacedOldInstances.IsValid, nameof(replacedOldInstances));
            Guard.ThrowIf.Argument.IsNull(dependencyTranslator, nameof(dependencyTranslator));
            Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
            // Compared families in order: the kept option, if any, then each old instance's family
            // of this facade. Owners stay parallel, with null marking the kept option.
            var options = new List<IReadOnlyFamily>(replacedOldInstances.Count + 1);
            var optionOwners = new List<IReadOnlyProduct?>(replacedOldInstances.Count + 1);
            if (keptOption != null)
            {
                options.Add(keptOption);
                optionOwners.Add(null);
            }

            foreach (ConvertedConstructions.OldInstanceReplacement replacement in replacedOldInstances)
            {
                if (replacement.OldInstance.AsReadOnly().FirstOrDefaultFamily(option.FacadeId) is { } oldValue)
                {
                    options.Add(oldValue.AsRepositoryObject());
                    optionOwners.Add(replacement.Owner.AsReadOnly());
                }
            }

            // A single family has nothing to differ from, so nothing is reported.
            if (options.Count < 2)
            {
                return;
            }

            // Fields are taken from the first compared family, whose value becomes the kept value
            // of each report line.
            foreach (IReadOnlyPropertyInstance firstProperty in options[0].GetProperties())
            {
                var fieldId = firstProperty.FieldId.DataFieldId;
                // Fields reported as hidden on other insertions are skipped.
                if (fieldsHiddenOnOtherInsertions?.Contains(fieldId) == true)
                {
                    continue;
                }

                // Formulas that are equal after translation are not reported, even when they
                // evaluate differently on each instance.
                if (HasSameFormula(options, fieldId, dependencyTranslator))
                {
                    continue;
                }

                if (HasDifferentFieldValues(options, fieldId))
                {
                    // Uses the property description's name when one is found, else the option
                    // name.
                    string fieldName = option.TryGetPropertyDescription(fieldId, out IPropertyDescription? description)
                                           ? description.Name
                                           : option.Name;
                    // Groups compared families by evaluated value in order of first appearance, so
                    // the first group holds the first family's value and the rest are the dropped
                    // values.
                    List<ValueWithProducts> values = GroupValues(options, optionOwners, fieldId);
                    reportedObject.AddDifferentValues(option.Name, fieldName, values[0].Describe(),
                                                      DescribeDroppedValues(values), summary);
                }
            }
        }

        /// <summary>Indicates whether an insertion value differs from the product value: by formula when the
        /// product has one, otherwise by the evaluated values.</summary>
        internal static bool IsInsertionValueDifferent(
            IReadOnlyPropertyInstance productProperty, IReadOnlyPropertyInstance insertionProperty,
            ReadOnlyList<IReadOnlyFamily> comparedOptions, DependencyTranslator dependencyTranslator)
        {
            Guard.ThrowIf.Argument.IsNull(productProperty, nameof(productProperty));
            Guard.ThrowIf.Argument.IsNull(insertionProperty, nameof(insertionProperty));
            Guard.ThrowIf.Argument.IsStructNotInitialized(comparedOptions.IsValid, nameof(comparedOptions));
            Guard.ThrowIf.Argument.IsNull(dependencyTranslator, nameof(dependencyTranslator));

            // A non-constant product value is judged by comparing translated formulas across
            // comparedOptions, not by the product property itself; a constant or missing instance
            // value falls back to comparing evaluated values.
            if (productProperty.TryGetInstanceValue(out IEvaluableValue? productValue) && productValue is not IConstantValue)
            {
                DataValueFieldId fieldId = insertionProperty.FieldId.DataFieldId;
                return !HasSameFormula(comparedOptions, fieldId, dependencyTranslator);
            }

            return !Equals(productProperty.Evaluate().Value, insertionProperty.Evaluate().Value);
        }

        [Pure]
        private static List<ValueWithProducts> GroupValues(ReadOnlyList<IReadOnlyFamily> options,
                                                           ReadOnlyList<IReadOnlyProduct?> optionOwners,
                                                           DataValueFieldId fieldId)
        {
            var values = new List<ValueWithProducts>(options.Count);
            for (var index = 0; index < options.Count; index++)
            {
                // A null owner, the kept option, is named with ValueAlreadyOnConstruction; values
                // equal by object Equals join one group. Example: kept 3, old A 3, old B 5 gives
                // one group for 3 with the construction and A, and one for 5 with B.
                object? value = options[index].GetProperty(fieldId).Evaluate().Value;
                IReadOnlyProduct? optionOwner = optionOwners[index];
                string productName = optionOwner?.GetProductName() ?? Strings.ValueAlreadyOnConstruction;
                ValueWithProducts? existing = values.Find(candidate => Equals(candidate.Value, value));
                if (existing == null)
                {
                    existing = new ValueWithProducts(value);
                    values.Add(existing);
                }

                existing.AddProduct(productName);
            }

            return values;
        }

        [Pure]
        private static string DescribeDroppedValues(ReadOnlyList<ValueWithProducts> values)
        {
            // Skips the first group, the kept value; Report calls this only after values were
            // found to differ, so at least two groups exist.
            var descriptions = new List<string>(values.Count - 1);
            for (var index = 1; index < values.Count; index++)
            {
                descriptions.Add(values[index].Describe());
            }

            return string.Join(ValuesSeparator, descriptions);
        }

        [Pure]
        private static bool HasSameFormula(ReadOnlyList<IReadOnlyFamily> options, DataValueFieldId fieldId,
                                           DependencyTranslator dependencyTranslator)
        {
            // True only if every family has a non-constant instance value and all translated
            // values equal the first; a constant or missing instance value anywhere returns false.
            // Values that do not translate are compared as they are.
            IEvaluableValue? formulaValue = null;
            foreach (IReadOnlyFamily option in options)
            {
                if (!option.GetProperty(fieldId).TryGetInstanceValue(out IEvaluableValue? value) ||
                    value is IConstantValue)
                {
                    return false;
                }

                IEvaluableValue translated = dependencyTranslator.TryTranslate(value, out IEvaluableValue? replaced)
                                                 ? replaced
                                                 : value;
                formulaValue ??= translated;
                if (!formulaValue.Equals(translated))
                {
                    return false;
                }
            }

            return true;
        }

        [Pure]
        private static bool HasDifferentFieldValues(ReadOnlyList<IReadOnlyFamily> options, DataValueFieldId fieldId)
        {
            // Compares each evaluated value with the first family's using object Equals, and
            // returns true at the first mismatch.
            object? firstValue = options[0].GetProperty(fieldId).Evaluate().Value;
            for (var index = 1; index < options.Count; index++)
            {
                if (!Equals(firstValue, options[index].GetProperty(fieldId).Evaluate().Value))
                {
                    return true;
                }
            }

            return false;
        }

        private sealed class ValueWithProducts
        {
            /// <summary>
            /// Product names in order of first addition; a name added twice is listed once.
            /// </summary>
            private readonly List<string> _productNames = new();

            internal ValueWithProducts(object? value)
            {
                Value = value;
            }

            internal object? Value { get; }

            internal void AddProduct(string productName)
            {
                Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
                if (!_productNames.Contains(productName))
                {
                    _productNames.Add(productName);
                }
            }

            /// <summary>
            /// The text combines the described value with the joined product names through the
            /// ValueOfComponents resource.
            /// </summary>
            [Pure]
            internal string Describe() => Strings.ValueOfComponents(PropertyValueTexts.Describe(Value),
                                                                    string.Join(ValuesSeparator, _productNames));
        }
    }

    /// <summary>Describes a constructed product and its insertion in a report line.</summary>
    private readonly struct ReportedObject
    {
        /// <summary>
        /// For an insertion this holds the parent product, under which summary lines are recorded.
        /// </summary>
        private readonly IReadOnlyProduct _product;
        private readonly IReadOnlyProduct? _parentNamedInSummary;
        private readonly IProductInstance? _insertion;

        private ReportedObject(IReadOnlyProduct product, IReadOnlyProduct? parentNamedInSummary, IProductInstance? insertion)
        {
            _product = product;
            _parentNamedInSummary = parentNamedInSummary;
            _insertion = insertion;
        }

        /// <param name="parentNamedInSummary">The parent reported as the target of this product; <see langword="null"/> when the product names itself.</param>
        [Pure]
        internal static ReportedObject OfConstruction(IReadOnlyProduct construction, IReadOnlyProduct? parentNamedInSummary)
        {
            Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
            return new ReportedObject(construction, parentNamedInSummary, insertion: null);
        }

        [Pure]
        internal static ReportedObject OfInsertion(IProductInstance insertion, IReadOnlyProduct parent)
        {
            Guard.ThrowIf.Argument.IsNull(insertion, nameof(insertion));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            // The parent becomes the reported product, so lines are recorded under the parent
            // while the text names the insertion.
            return new ReportedObject(parent, parentNamedInSummary: null, insertion);
        }

        internal void AddOption(string reason, string optionName, ConversionSummary summary)
        {
            Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            Guard.ThrowIf.Argument.IsNull(optionName, nameof(optionName));
            Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
            string change = Strings.ObjectOption(Describe(), Strings.QuotedName(optionName));
            // Each line is recorded under the reported product with the reason it was given.
            summary.AddLine(reason, _product, change);
        }

        internal void AddDifferentValues(string optionName, string propertyName, string keptValue, string droppedValues,
                                         ConversionSummary summary)
        {
            Guard.ThrowIf.Argument.IsNull(optionName, nameof(optionName));
            Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));
            Guard.ThrowIf.Argument.IsNull(keptValue, nameof(keptValue));
            Guard.ThrowIf.Argument.IsNull(droppedValues, nameof(droppedValues));
            Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
            string change = Strings.OptionValuesKept(Describe(), Strings.QuotedName(optionName),
                                                     Strings.QuotedName(propertyName), keptValue, droppedValues);
            // Every difference line uses the same reason, with the kept value and the dropped
            // values as its texts.
            summary.AddLine(Strings.OptionValuesDifferFromReplacedOldLevels, _product, change);
        }

        [Pure]
        private string Describe()
        {
            // An insertion is described by the kind of its own product with the insertion's name,
            // placed in the parent.
            if (_insertion != null)
            {
                string insertionName = Strings.QuotedName(_insertion.GetProductInstanceName());
                return Strings.ConstructionInParent(DescribeConstruction(_insertion.Product.AsReadOnly(), insertionName),
                                                    Strings.QuotedName(_product.GetProductName()));
            }

            var constructionDescription = DescribeConstruction(_product, Strings.QuotedName(_product.GetProductName()));
            // A construction is described by its own name, placed in the named parent when one was
            // given.
            return _parentNamedInSummary != null
                       ? Strings.ConstructionInParent(constructionDescription, Strings.QuotedName(_parentNamedInSummary.GetProductName()))
                       : constructionDescription;
        }

        [Pure]
        private static string DescribeConstruction(IReadOnlyProduct construction, string name)
        {
            // Maps the construction kind to its description resource; a kind not listed in the
            // switch throws InvalidEnumArgumentException.
            ConstructionKind kind = ConstructionKinds.GetKind(construction);
            return kind switch
            {
                ConstructionKind.Site => Strings.SiteDescription(name),
                ConstructionKind.Building => Strings.BuildingDescription(name),
                ConstructionKind.BuildingSection => Strings.BuildingSectionDescription(name),
                ConstructionKind.Level => Strings.LevelDescription(name),
                ConstructionKind.Unknown => Strings.ConstructionDescription(name),
                _ => throw new InvalidEnumArgumentException(nameof(kind), (int) kind, typeof(ConstructionKind)),
            };
        }
    }

    /// <summary>Collects the custom options that the replaced old instances give to a construction.</summary>
    private sealed class TransferredOptions
    {
        private readonly IProduct _construction;
        private readonly bool _isLevel;
        private readonly OldBuildingAndLevelFieldReplacements _fieldReplacements;
        private readonly RepositoryObjectId _levelParametersFamilyObjectId;
        /// <summary>
        /// Options in order of first addition, with a facade index that lets each option appear
        /// only once.
        /// </summary>
        private readonly List<ConstructionOption> _options = new();
        private readonly Dictionary<FamilyFacadeId, ConstructionOption> _optionByFacade = new();

        internal TransferredOptions(IProduct construction, OldBuildingAndLevelFieldReplacements fieldReplacements,
                                    RepositoryObjectId levelParametersFamilyObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
            Guard.ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
            Guard.ThrowIf.Argument.IsNull(levelParametersFamilyObjectId, nameof(levelParametersFamilyObjectId));
            _construction = construction;
            // Decided once from the product: only level products register the old instances' level
            // parameters.
            _isLevel = construction.ContainsPredefinedFamilies<INewLevel>();
            _fieldReplacements = fieldReplacements;
            _levelParametersFamilyObjectId = levelParametersFamilyObjectId;
            DependencyTranslator = new DependencyTranslator(fieldReplacements);
        }

        internal ReadOnlyList<ConstructionOption> Options => _options.ToReadOnly();

        /// <summary>Translates the dependencies on the families of the replaced old instances.</summary>
        internal DependencyTranslator DependencyTranslator { get; }

        /// <summary>Adds the custom options of the replaced old instances to the construction, if the construction doesn't have one.</summary>
        internal void AddOptionsOf(ReadOnlyList<ConvertedConstructions.OldInstanceReplacement> replacedOldInstances)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(replacedOldInstances.IsValid, nameof(replacedOldInstances));
            foreach (ConvertedConstructions.OldInstanceReplacement replacement in replacedOldInstances)
            {
                IReadOnlyProductInstance oldInstance = replacement.OldInstance.AsReadOnly();
                // For a level product, every old instance's level parameters are registered before
                // its families, so values reading them can be translated.
                if (_isLevel)
                {
                    AddLevelParameters(oldInstance, _levelParametersFamilyObjectId, DependencyTranslator);
                }

                foreach (ReadOnlyProductInstanceFamily oldFamily in oldInstance.Families)
                {
                    IReadOnlyFamily oldInstanceFamily = oldFamily.AsRepositoryObject();
                    IFamilyDescription description = oldInstanceFamily.FamilyDescription;
                    // Families that aren't user custom options are never added; only their
                    // dependencies are registered when a replacing family exists on the
                    // construction.
                    if (!UserCustomOptions.IsUserCustomOption(description))
                    {
                        TranslateDependenciesOnReplacedFamily(_construction, oldInstanceFamily, _fieldReplacements,
                                                              DependencyTranslator);
                        continue;
                    }

                    // The first old family met for a facade decides the option: a family the
                    // product lacked is added and remembers that old family as the source of
                    // copied values.
                    if (!_optionByFacade.TryGetValue(description.FacadeId, out ConstructionOption? option))
                    {
                        ProductFamily addedFamily = _construction.GetOrAddFamily(description, out bool exists);
                        option = exists
                                     ? ConstructionOption.CreateExisting(addedFamily)
                                     : ConstructionOption.CreateAddedByConversion(addedFamily, oldInstanceFamily);
                        _optionByFacade.Add(description.FacadeId, option);
                        _options.Add(option);
                    }

                    // Every old family of this facade, not just the first, is mapped to the
                    // construction family, so dependencies on any old instance's option translate.
                    DependencyTranslator.AddOption(oldInstanceFamily, option.Family.Id);
                }
            }
        }
    }
}
