/*
 * Replaces the single root construction of a product with a new instance of another construction,
 * and moves every value that pointed into the old construction tree over to the matching places
 * inside the new root. Callers check and analyse first (CanReplaceRootConstruction,
 * TryAnalyzeOldTree, SelectNewRootConstructionCandidates, TryAnalyzeNewTree,
 * TrySelectSamePlacePairs), then call TryReplaceRootConstruction with a map from old constructions
 * to places in the new root. TryReplaceRootConstruction runs its checks in a fixed order: single
 * root, candidate, pairs, placement, collecting values, mappings. Only after all of them pass does
 * it insert the new root, set its placement, rewrite the collected values through an
 * OldTreeTranslation and remove the old root. OldTreeReferenceClassifier is shared by the
 * collecting steps; it recognises the old root by its data object id and recognises the old root's
 * own placement, binding and mapping families.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Functional;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

/// <summary>
/// Replaces the root construction of a product with another construction.
/// </summary>
[PublicExtension]
public static partial class RootConstructionReplacement
{
    /// <summary>
    /// Checks whether the root construction of the specified product may be replaced.
    /// </summary>
    /// <param name="product">The product to be modified.</param>
    /// <param name="errorDescription">Contains an error description when the result is false.</param>
    /// <returns>The product contains one root construction that may be rewritten; otherwise, false.</returns>
    public static bool CanReplaceRootConstruction(IReadOnlyProduct product,
        [NotNullWhen(returnValue: false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        // Short-circuits, so the rewrite check runs only once exactly one root construction is
        // found. Both steps write errorDescription, so on false it holds the message of whichever
        // step failed.
        return TryGetSingleRootConstruction(product, out var oldRootConstruction, out errorDescription) &&
               new OldRootReferencesAndOverrides(oldRootConstruction).CanRewrite(product, out errorDescription);
    }

    /// <summary>
    /// Checks whether the specified product has a root construction and is inserted by an instance that maps a
    /// construction.
    /// </summary>
    /// <param name="product">The product to be modified.</param>
    /// <param name="readAccess">Provides read access to the repository.</param>
    /// <param name="backwardReferenceProvider">Finds backward references.</param>
    /// <param name="mappingDescription">The description of the mapping instance.</param>
    /// <returns>The product is inserted by a mapping instance; otherwise, false.</returns>
    public static bool IsMappedInInsertionOwner(IReadOnlyProduct product, IRepositoryReadAccess readAccess,
        IConcurrentBackwardReferenceProvider backwardReferenceProvider,
        [NotNullWhen(returnValue: true)] out string? mappingDescription)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));

        // Without a single root construction no backward reference is examined, and the method
        // reports that there is no mapping.
        if (ConstructionNavigation.TryGetRootConstruction(product, out var oldRoot))
        {
            // Reads top-level references from other products into this one, including invisible
            // but not deleted ones; the first reference that is a construction mapping decides the
            // result, so only that mapping is described.
            foreach (var backwardReference in backwardReferenceProvider.GetTopLevelBackwardReferences(product,
                         readAccess, ObjectAccessStrategy.InvisibleAllowedButNotDeleted))
            {
                if (ConstructionMappings.TryGetConstructionFromMapping(backwardReference,
                        out _))
                {
                    // The description names the product that holds the referencing instance,
                    // together with the name of the old root instance.
                    mappingDescription = DescribeMapping(readAccess, backwardReference, oldRoot);
                    return true;
                }
            }
        }

        mappingDescription = null;
        return false;
    }

    /// <summary>
    /// Selects the pairs for the case when the constructions of the product are the same as the constructions of a
    /// new root construction.
    /// </summary>
    /// <param name="product">The product consisting of constructions.</param>
    /// <param name="newRootConstruction">The new root construction for the product.</param>
    /// <param name="oldRootPlace">
    /// The place of a construction of the product inside the new root construction that will be the place of the old
    /// root construction.
    /// </param>
    /// <param name="pairs">
    /// Receives the pair of the place of each old construction. Each pair is the place of a construction inside the new
    /// root construction.
    /// </param>
    /// <param name="errorDescription">
    /// Contains an error description when the method returns false.
    /// </param>
    /// <returns>
    /// The constructions of the product are the same as the constructions of the new root construction;
    /// otherwise, false.
    /// </returns>
    public static bool TrySelectSamePlacePairs(IReadOnlyProduct product, IReadOnlyProduct newRootConstruction,
        ProductInstanceId oldRootPlace,
        out ConstantDictionary<ProductInstanceId, NewTreePlace> pairs,
        [NotNullWhen(returnValue: false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(newRootConstruction, nameof(newRootConstruction));
        Guard.ThrowIf.Argument.IsStructNotInitialized(oldRootPlace.IsValid, nameof(oldRootPlace));

        // Assigned before any early return, so on every false path the caller gets the empty
        // dictionary rather than an uninitialized one.
        pairs = ConstantDictionary<ProductInstanceId, NewTreePlace>.Empty;

        if (!TryGetSingleRootConstruction(product, out var oldRootConstruction, out errorDescription))
        {
            return false;
        }

        // Throws rather than returning false: the caller must pass an oldRootPlace that names a
        // construction inside newRootConstruction. The placement output is not needed here and is
        // discarded.
        Guard.ThrowIf.Precondition.Failed(ConstructionNavigation.TryGetConstructionInConstructionProduct(
            newRootConstruction, oldRootPlace, out var oldRootPlaceConstruction,
            out _), "The old root place is a construction inside the new root construction");
        // Same-place pairing needs the place to hold the very product of the old root, because
        // each old construction is then expected at the same relative path below that place.
        if (oldRootPlaceConstruction.Product.Id != oldRootConstruction.Product.Id)
        {
            errorDescription = Resources.Strings.OldRootConstructionNotInNewRoot;
            return false;
        }

        var oldRoot = oldRootConstruction.Id;
        // Contains the old root itself and each construction below it, in the order the subtree
        // traversal visits them.
        var oldConstructions = SelectOldTreeConstructions(oldRootConstruction);
        var builder = ConstantDictionary.CreateBuilder<ProductInstanceId, NewTreePlace>(oldConstructions.Count);
        foreach (var oldConstruction in oldConstructions)
        {
            // Rebases the construction id from the old root onto oldRootPlace. The old root itself
            // becomes oldRootPlace, and a construction nested under the old root becomes the
            // construction at the same relative path under oldRootPlace.
            var newPlace = GetSamePlace(oldConstruction.Id, oldRoot, oldRootPlace);
            builder.Add(oldConstruction.Id, newPlace);
        }

        // Every old-tree construction gets exactly one entry, so the dictionary has as many pairs
        // as the old tree has constructions.
        pairs = builder.MoveToConstant();
        return true;
    }

    /// <summary>
    /// Analyzes the old tree: each construction product, the placement of each construction inside its product, each
    /// reference to a construction or to an object of the construction tree, each opened field value between them.
    /// </summary>
    /// <param name="product">The product consisting of one tree of constructions.</param>
    /// <param name="readAccess">Provides read access to the repository.</param>
    /// <param name="backwardReferenceProvider">Finds backward references.</param>
    /// <param name="oldTree">Receives the old tree analysis results.</param>
    /// <param name="errorDescription">Contains an error description when the method returns false.</param>
    /// <returns>The analysis succeeded; otherwise, false.</returns>
    public static bool TryAnalyzeOldTree(IReadOnlyProduct product, IRepositoryReadAccess readAccess,
        IConcurrentBackwardReferenceProvider backwardReferenceProvider,
        [NotNullWhen(returnValue: true)] out RootReplacementOldTree? oldTree,
        [NotNullWhen(returnValue: false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));

        oldTree = null;
        // The single-root check comes first because the analysis needs the old root instance that
        // it yields; oldTree stays null when either step fails.
        return TryGetSingleRootConstruction(product, out var oldRoot, out errorDescription) &&
               ReplacementAnalyzer.TryAnalyzeOldTree(product, oldRoot, readAccess, backwardReferenceProvider,
                   out oldTree, out errorDescription);
    }

    /// <summary>
    /// Selects of the specified products the ones that may become the new root construction.
    /// </summary>
    /// <param name="oldTree">The analysis of the old tree.</param>
    /// <param name="products">The constructions to be considered.</param>
    /// <returns>The products that may become the new root construction.</returns>
    public static ConstantList<IReadOnlyProduct> SelectNewRootConstructionCandidates(RootReplacementOldTree oldTree,
        IReadOnlyList<IReadOnlyProduct> products)
    {
        Guard.ThrowIf.Argument.IsNull(oldTree, nameof(oldTree));
        Guard.ThrowIf.Argument.IsNull(products, nameof(products));

        // Starts with capacity zero because the number of accepted candidates is not known in
        // advance.
        var builder = ConstantList.CreateBuilder<IReadOnlyProduct>(0);
        foreach (var newRootConstruction in products)
        {
            // Each candidate is judged by the same check that TryAnalyzeNewTree and
            // TryReplaceRootConstruction apply. The error text is discarded, so rejected products
            // are simply left out and the accepted ones keep their input order.
            if (CanBecomeNewRoot(
                    oldTree.OldRootProduct,
                    newRootConstruction,
                    out _))
            {
                builder.Add(newRootConstruction);
            }
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Analyzes a new root construction: each construction product, the placement of each one inside the new root
    /// construction and the fields read by formulas from the old tree.
    /// </summary>
    /// <param name="product">The product consisting of the old tree of constructions.</param>
    /// <param name="newRootConstruction">The construction to become the root construction.</param>
    /// <param name="newTree">Receives the new root construction analysis results.</param>
    /// <param name="errorDescription">Contains an error description when the method returns false.</param>
    /// <returns>The analysis succeeded; otherwise, false.</returns>
    public static bool TryAnalyzeNewTree(IReadOnlyProduct product, IReadOnlyProduct newRootConstruction,
        [NotNullWhen(returnValue: true)] out RootReplacementNewTree? newTree,
        [NotNullWhen(returnValue: false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(newRootConstruction, nameof(newRootConstruction));

        newTree = null;
        // The new root is compared with the old root product only after the old root is known, and
        // the costly analysis runs only for a candidate that passed that comparison.
        return
            TryGetSingleRootConstruction(product, out var oldRoot, out errorDescription) &&
            CanBecomeNewRoot(oldRoot.Product.Id, newRootConstruction, out errorDescription) &&
            ReplacementAnalyzer.TryAnalyzeNewTree(product, oldRoot, newRootConstruction, out newTree,
                out errorDescription);
    }

    /// <summary>
    /// Replaces the root construction of the product with a <see cref="Eldeza.ModelsRepository.Products.IProductInstance"/>
    /// of the specified construction. The values referring to the old tree are translated to the new root construction.
    /// </summary>
    /// <param name="product">The product consisting of the old tree of constructions.</param>
    /// <param name="newRootConstruction">The construction to become the root construction.</param>
    /// <param name="pairs">
    /// Maps constructions of the old tree to their places inside the new root construction.
    /// </param>
    /// <param name="newRootPlacement">
    /// The placement of the new root instance. When the old root construction has a pair, a specified placement must not
    /// move the old root construction; without a specified placement, the pair is put where the old root construction
    /// was. When the old root construction has no pair, a placement must be specified.
    /// </param>
    /// <param name="errorDescription">Contains an error description when the method returns false.</param>
    /// <returns>The root construction replacement succeeded; otherwise, false.</returns>
    public static bool TryReplaceRootConstruction(IProduct product, IProduct newRootConstruction,
        ConstantDictionary<ProductInstanceId, NewTreePlace> pairs,
        Optional<TransformationMatrix> newRootPlacement,
        [NotNullWhen(returnValue: false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(newRootConstruction, nameof(newRootConstruction));
        Guard.ThrowIf.Argument.IsStructNotInitialized(pairs.IsValid, nameof(pairs));

        // The checks and the analysis read through the read-only view; the editable product is
        // first written at NewProductInstance below, after every check has passed.
        var readOnlyProduct = product.AsReadOnly();
        if (!TryGetSingleRootConstruction(readOnlyProduct, out var oldRoot, out errorDescription))
        {
            return false;
        }

        // The read-only view of the new construction is used for checking and pairing, while the
        // editable one is what gets inserted later.
        var readOnlyNewRootConstruction = newRootConstruction.AsReadOnly();
        if (!CanBecomeNewRoot(oldRoot.Product.Id, readOnlyNewRootConstruction, out errorDescription))
        {
            return false;
        }

        // Fails when a requested place cannot be found inside the new root construction, or when a
        // pair key is not a construction of the old tree.
        if (!OldTreePairs.TryCreate(oldRoot, readOnlyNewRootConstruction, pairs, out var oldTreePairs))
        {
            errorDescription = Resources.Strings.ConstructionPairsDoNotFitTrees;
            return false;
        }

        // Decides the transformation of the new root instance from the requested placement and
        // from where the old root's pair sits inside the new root.
        if (!TryGetNewRootPlacement(oldRoot, oldTreePairs, newRootPlacement, out var placement, out errorDescription))
        {
            return false;
        }

        // Scans product families, view families and nested instances; a binding or mapping that is
        // held as a formula aborts the collection with an error naming the instance.
        var rewritingAnalyzer = new OldRootReferencesAndOverrides(oldRoot);
        if (!rewritingAnalyzer.TryCollect(product, oldTreePairs, out var rewriting, out errorDescription))
        {
            return false;
        }

        if (!rewriting.CanMoveMappings(readOnlyProduct, oldTreePairs, out errorDescription))
        {
            return false;
        }

        // First modification of the product; every earlier step returns before anything is
        // written.
        var newRoot = product.NewProductInstance(newRootConstruction);
        // The placement is written through the predefined space graphic model family of the new
        // instance.
        newRoot.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
            .SetProperty(model => model.Transformation, placement);

        // Built only after the new instance exists, because the translation needs the new root's
        // id.
        var translation = new OldTreeTranslation(readOnlyProduct, oldTreePairs, newRoot.Id);
        // Writes the collected values and overrides through the translation while the old root is
        // still present in the product.
        rewriting.Write(newRoot, newRootConstruction, translation);

        // Removing the old root is the last step. It is checked as an invariant because the old
        // root was found as a top instance of this same product earlier in this call.
        Guard.ThrowIf.Invariant.Failed(product.RemoveProductInstance(oldRoot.Id.DataObjectId),
            "The old root construction is a top instance of the product");
        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Groups values per property into distinct values and returns the index of the first equal
    /// value seen. Example: adding A, B, A for one property returns 0, 1, 0, so an index above zero
    /// means the value differs from the first one recorded.
    /// </summary>
    private sealed class EqualValueGroups<TProperty>
    {
        /// <returns>The index of the distinct value inside the property.</returns>
        internal int Add(TProperty property, IEvaluableValue value)
        {
            Guard.ThrowIf.Argument.IsNull(property, nameof(property));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // The list for a property is created on its first value, so a property is present in
            // the dictionary only once a value has been added for it.
            if (!_distinctValuesByProperty.TryGetValue(property, out var distinctValues))
            {
                distinctValues = [];
                _distinctValuesByProperty.Add(property, distinctValues);
            }

            // Linear search with the value equality comparer, so two separate value objects with
            // equal content share one index.
            for (var index = 0; index < distinctValues.Count; index++)
            {
                var distinctValue = distinctValues[index];
                if (EqualityComparer.ValueEqualityComparer.Equals(ref distinctValue, ref value))
                {
                    return index;
                }
            }

            // A new distinct value is appended, and its index is the last position in the list.
            distinctValues.Add(value);
            return distinctValues.Count - 1;
        }

        private readonly Dictionary<TProperty, List<IEvaluableValue>> _distinctValuesByProperty = [];
    }

    /// <summary>
    /// Gathers what must be rewritten when the old root goes away: values elsewhere that point into
    /// the old tree, and the old root's own overrides and opened fields. All checks use one
    /// classifier built from the old root.
    /// </summary>
    private sealed class OldRootReferencesAndOverrides
    {
        internal OldRootReferencesAndOverrides(IReadOnlyProductInstance oldRoot)
        {
            Guard.ThrowIf.Argument.IsNull(oldRoot, nameof(oldRoot));
            _classifier = new OldTreeReferenceClassifier(oldRoot);
        }

        /// <summary>
        /// Read-only pre-check. It scans the instance values of every nested instance and fails on
        /// the first binding or mapping field whose value is not a constant.
        /// </summary>
        internal bool CanRewrite(IReadOnlyProduct product,
            [NotNullWhen(returnValue: false)] out string? errorDescription)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            foreach (var instance in product.NestedInstances)
            {
                var isOldRoot = _classifier.IsOldRoot(instance.Id);
                foreach (var (fieldId, dataField) in instance.GetObjectReflection().GetCurrentContextInstanceValues())
                {
                    // The old root's own placement, binding and mapping fields are not carried
                    // over, so a formula in one of them does not block the replacement.
                    if (isOldRoot && _classifier.IsNotTransferredField(fieldId.FamilyId))
                    {
                        continue;
                    }

                    // The cast expects every instance value to be an IEvaluableValue; any other
                    // value type would throw InvalidCastException.
                    if (_classifier.IsConstructionReferenceFormula(fieldId,
                            (IEvaluableValue)dataField.GetValue()))
                    {
                        errorDescription = Resources.Strings.ConstructionReferenceIsFormula(instance.GetProductInstanceName());
                        return false;
                    }
                }
            }

            errorDescription = null;
            return true;
        }

        /// <summary>
        /// Walks three kinds of owners in turn: product families, the families listed by each model
        /// view, and nested instances. The results are frozen into constant lists owned by the
        /// returned OldRootRewriting.
        /// </summary>
        internal bool TryCollect(IProduct product, OldTreePairs pairs,
            [NotNullWhen(returnValue: true)] out OldRootRewriting? rewriting,
            [NotNullWhen(returnValue: false)] out string? errorDescription)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(pairs, nameof(pairs));

            // Null on every false path.
            rewriting = null;
            var referencingValues = ConstantList.CreateBuilder<OldRootRewriting.ReferencingValue>(0);
            var overrides = ConstantList.CreateBuilder<OldRootRewriting.Override>(0);
            var openedFields = ConstantList.CreateBuilder<InstanceFieldId>(0);

            foreach (var family in product.Families)
            {
                // Product families get the Other role, since binding, mapping and view roles do
                // not apply to them.
                CollectReferencingValues(family.AsRepositoryObject().GetObjectReflection(),
                    ReferenceRole.Other, referencingValues);
            }

            foreach (var view in product.ModelViews)
            {
                var readOnlyView = view.AsReadOnly();
                // View families are read through the view's family collection reference; the role
                // depends on whether the family is the view's current-construction family or its
                // visible-constructions-selection family.
                foreach (var family in view.GetObjectReflection().GetCollectionReferences<IFamily>(
                             ProductViewDataFieldIds.Families))
                {
                    var role = OldTreeReferenceClassifier.GetViewFamilyRole(readOnlyView, family.Id);
                    CollectReferencingValues(family.GetObjectReflection(), role, referencingValues);
                }
            }

            foreach (var instance in product.NestedInstances)
            {
                var reflection = instance.GetObjectReflection();
                // The old root contributes the overrides and opened fields to carry over to its
                // pair; every other instance contributes its values that refer into the old tree.
                var isCompletelySuccessful = _classifier.IsOldRoot(instance.Id)
                    ? TryCollectOverrides(reflection, pairs, overrides, openedFields)
                    : TryCollectInstanceReferencingValues(reflection, referencingValues);
                // Either branch returns false only for a binding or mapping held as a formula,
                // hence the single error message.
                if (!isCompletelySuccessful)
                {
                    errorDescription = Resources.Strings.ConstructionReferenceIsFormula(instance.AsReadOnly().GetProductInstanceName());
                    return false;
                }
            }

            rewriting = new OldRootRewriting(referencingValues.MoveToConstant(), overrides.MoveToConstant(),
                openedFields.MoveToConstant());
            errorDescription = null;
            return true;
        }

        /// <summary>
        /// Keeps only values that mention the old tree; values of this owner with no such reference
        /// are left out.
        /// </summary>
        private void CollectReferencingValues(IRepositoryObjectReflection owner, ReferenceRole role,
            ConstantList<OldRootRewriting.ReferencingValue>.Builder referencingValues)
        {
            foreach (var (fieldId, dataField) in owner.GetCurrentContextInstanceValues())
            {
                var value = (IEvaluableValue)dataField.GetValue();
                if (_classifier.RefersToOldRootTree(value))
                {
                    referencingValues.Add(new OldRootRewriting.ReferencingValue(owner, fieldId, value, role));
                }
            }
        }

        private bool TryCollectInstanceReferencingValues(IRepositoryObjectReflection instance,
            ConstantList<OldRootRewriting.ReferencingValue>.Builder referencingValues)
        {
            foreach (var (fieldId, dataField) in instance.GetCurrentContextInstanceValues())
            {
                var value = (IEvaluableValue)dataField.GetValue();
                // Checked before the reference test, so a binding or mapping held as a formula
                // fails even when it does not mention the old tree.
                if (_classifier.IsConstructionReferenceFormula(fieldId, value))
                {
                    return false;
                }

                if (_classifier.RefersToOldRootTree(value))
                {
                    // The role decides later whether an id that has no pair is cleared, kept, or
                    // treated as impossible.
                    var role = _classifier.GetInstanceFieldRole(fieldId);
                    referencingValues.Add(new OldRootRewriting.ReferencingValue(instance, fieldId, value, role));
                }
            }

            return true;
        }

        /// <summary>
        /// Two passes. The first keys each transferable old-root value by its pair place and by the
        /// field made relative to its construction, and groups equal values per key. The second
        /// keeps only keys whose values all matched the first one. Example: overrides 5 and 5 for
        /// one key are both kept, while 5 and 7 drop both.
        /// </summary>
        private bool TryCollectOverrides(IReadOnlyRepositoryObjectReflection oldRootReflection,
            OldTreePairs pairs, ConstantList<OldRootRewriting.Override>.Builder overrides,
            ConstantList<InstanceFieldId>.Builder openedFields)
        {
            var candidateOverrides = new List<((NewTreePlace Place, InstanceFieldId FieldId), OldRootRewriting.Override)>();
            var equalValues = new EqualValueGroups<(NewTreePlace Place, InstanceFieldId FieldId)>();
            var duplicateProperties = new HashSet<(NewTreePlace Place, InstanceFieldId FieldId)>();
            foreach (var (fieldId, dataField) in oldRootReflection.GetCurrentContextInstanceValues())
            {
                // The old root's placement, binding and mapping families stay behind with the old
                // root.
                if (_classifier.IsNotTransferredField(fieldId.FamilyId))
                {
                    continue;
                }

                var value = (IEvaluableValue)dataField.GetValue();
                if (_classifier.IsConstructionReferenceFormula(fieldId, value))
                {
                    return false;
                }

                // Only fields of constructions that have a pair of the same product are
                // transferred as overrides; all others are skipped without error.
                if (!pairs.TryGetSameProductPairProperty(fieldId,
                        out var property))
                {
                    continue;
                }

                // An index above zero means this key already holds a different value, so every
                // override for the key is dropped in the second pass.
                if (equalValues.Add(property, value) != 0)
                {
                    duplicateProperties.Add(property);
                }

                var role = _classifier.GetInstanceFieldRole(fieldId);
                candidateOverrides.Add((property, new OldRootRewriting.Override(fieldId, value, role)));
            }

            // Runs after all values are grouped, because a later conflicting value must also drop
            // overrides that were collected earlier.
            foreach (var candidateOverride in candidateOverrides)
            {
                var (property, valueOverride) = candidateOverride;
                if (!duplicateProperties.Contains(property))
                {
                    overrides.Add(valueOverride);
                }
            }

            // Opened fields are carried over unless they belong to the non-transferred families;
            // unlike values, they are not filtered by pair.
            foreach (var fieldId in oldRootReflection.GetCurrentContextOpenedFields())
            {
                if (!_classifier.IsNotTransferredField(fieldId.FamilyId))
                {
                    openedFields.Add(fieldId);
                }
            }

            return true;
        }

        private readonly OldTreeReferenceClassifier _classifier;
    }

    private sealed partial class OldRootRewriting
    {
        /// <summary>
        /// Holds the collected references and overrides. Its static helpers translate each value
        /// through an OldTreeTranslation and write it back on its owner, or clear it.
        /// </summary>
        internal OldRootRewriting(
            ConstantList<ReferencingValue> referencingValues,
            ConstantList<Override> overrides,
            ConstantList<InstanceFieldId> openedFields)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(referencingValues.IsValid, nameof(referencingValues));
            Guard.ThrowIf.Argument.IsStructNotInitialized(overrides.IsValid, nameof(overrides));
            Guard.ThrowIf.Argument.IsStructNotInitialized(openedFields.IsValid, nameof(openedFields));
            _referencingValues = referencingValues;
            _overrides = overrides;
            _openedFields = openedFields;
        }

        private readonly ConstantList<ReferencingValue> _referencingValues;

        private readonly ConstantList<Override> _overrides;

        private readonly ConstantList<InstanceFieldId> _openedFields;

        /// <summary>
        /// Applies one translation outcome to the owner field: nothing for Unchanged, a rewrite for
        /// Translated, and clearing the instance value for Removed.
        /// </summary>
        private static void RewriteInPlace(ReferencingValue referencingValue,
            OldTreeTranslation translation)
        {
            var value = referencingValue.Value;
            var valueTranslation = TranslateValue(value, referencingValue.Role, translation,
                out var translatedValue);
            switch (valueTranslation)
            {
                case ValueTranslation.Unchanged:
                    break;
                case ValueTranslation.Translated:
                    // The writer is chosen by the original value type, so the translated value is
                    // written as the same kind of field value.
                    EvaluableValueWriter.ForValueType(value.ValueType).Write(referencingValue.Owner, referencingValue.FieldId,
                        translatedValue!);
                    break;
                case ValueTranslation.Removed:
                    referencingValue.Owner.ClearInstanceValue(referencingValue.FieldId);
                    break;
                default:
                    throw new InvalidEnumArgumentException(nameof(valueTranslation), (int)valueTranslation,
                        typeof(ValueTranslation));
            }
        }

        /// <summary>
        /// Walks the insertions from the new root construction down to the pair place. On each
        /// insertion that is not on the old construction's path, it opens the paired field
        /// expressed relative to that insertion.
        /// </summary>
        private static void OpenLocksOnPathToPair(IProduct newRootConstruction, InstanceFieldId fieldId,
            ProductInstanceId oldConstruction, NewTreePlace place)
        {
            // A place that is the new root itself has no path inside the new root product, so
            // nothing is opened.
            if (!place.TryGetIdInNewRootProduct(out var placePairId))
            {
                return;
            }

            // The field moved from the old construction onto the pair, expressed from the top of
            // the new root construction.
            var pair = fieldId.Rebase(ref oldConstruction, ref placePairId);
            var oldPath = oldConstruction.ToContextId().RootPathId;
            var productWithFields = newRootConstruction;
            var contextPrefix = ProductInstanceId.Empty;
            // Iterates from the outermost insertion inward; contextPrefix grows by one level per
            // step, so it always names the insertion just reached.
            foreach (var construction in placePairId.ToContextId().RootPathId.Forward())
            {
                var constructionId = new ProductInstanceId(construction);
                contextPrefix = contextPrefix.IsEmpty()
                    ? constructionId
                    : new ProductInstanceId(construction, contextPrefix.ToContextId());
                // Each step must find the next insertion directly inside the product reached so
                // far; otherwise the place did not lie inside the new root construction.
                Guard.ThrowIf.Invariant.Failed(
                    productWithFields.TryGetDirectNestedInstance(construction, out var instance),
                    "The place of the pair is found in the new root construction");
                // Insertions whose id also lies on the old construction's path are skipped.
                if (!oldPath.Contains(construction))
                {
                    // Rebases the pair field from the full prefix onto the single insertion id,
                    // giving the field as seen from the product that holds this insertion.
                    var fieldInInstance = pair.Rebase(ref contextPrefix, ref constructionId);
                    OpenLock(instance.GetObjectReflection(), fieldInInstance);
                }

                // Descends into the inserted product for the next level of the path.
                productWithFields = instance.Product;
            }
        }

        private static void OpenLock(IRepositoryObjectReflection insertion, InstanceFieldId fieldId)
        {
            // Writes only when the field is not opened yet, so repeated calls for the same field
            // change nothing.
            if (!insertion.GetCurrentContextOpenedFields().Contains(fieldId))
            {
                insertion.SetInstanceValueOpened(fieldId, true);
            }
        }

        /// <summary>
        /// Dispatches on the value kind: constants translate their ids, formulas their
        /// dependencies, delegates their value source, and indirect formulas their instance
        /// parameters. Any other kind throws ArgumentOutOfRangeException.
        /// </summary>
        private static ValueTranslation TranslateValue(IEvaluableValue value, ReferenceRole role,
            OldTreeTranslation translation,
            out IEvaluableValue? translatedValue)
        {
            // Defaults to the original value, so every Unchanged return hands back the input.
            translatedValue = value;
            var writer = EvaluableValueWriter.ForValueType(value.ValueType);
            switch (value)
            {
                case IConstantValue constantValue:
                    return TranslateConstant(constantValue, role, writer, translation,
                        out translatedValue);
                case IFormulaValue formulaValue:
                    // A formula is rewritten only when at least one dependency was translated;
                    // dependencies without a pair stay as they were.
                    if (!TryTranslateDependencies(formulaValue.Dependencies, translation,
                            out var dependencies))
                    {
                        return ValueTranslation.Unchanged;
                    }

                    // The rebuilt formula keeps its expression and changes only its dependency
                    // list.
                    translatedValue = writer.CreateFormula(dependencies, formulaValue.Expression);
                    return ValueTranslation.Translated;
                case IDelegateValue delegateValue:
                    // A delegate is rewritten only when its source field is translated;
                    // NotInOldTree and NoPair both leave it unchanged.
                    if (translation.TranslateField(delegateValue.ValueSource,
                            out var translatedValueSource) != TranslationResult.Translated)
                    {
                        return ValueTranslation.Unchanged;
                    }

                    translatedValue = writer.CreateDelegate(translatedValueSource);
                    return ValueTranslation.Translated;
                case IIndirectFormulaValue indirectFormulaValue:
                    if (!TryTranslateParameters(indirectFormulaValue.Parameters, translation,
                            out var parameters))
                    {
                        return ValueTranslation.Unchanged;
                    }

                    translatedValue = writer.CreateIndirectFormula(parameters, indirectFormulaValue.Expression);
                    return ValueTranslation.Translated;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        /// <summary>
        /// Handles a single instance id, or a list of ids whose declared type can hold a
        /// List&lt;InstanceId&gt;. Any other constant is returned unchanged.
        /// </summary>
        private static ValueTranslation TranslateConstant(IConstantValue constantValue, ReferenceRole role,
            EvaluableValueWriter writer,
            OldTreeTranslation translation,
            out IEvaluableValue? translatedValue)
        {
            translatedValue = constantValue;
            ValueTranslation valueTranslation;
            object? newValue;
            switch (constantValue.Value)
            {
                case InstanceId id:
                    valueTranslation = TranslateId(id, role, translation, out var translatedId);
                    newValue = translatedId;
                    break;
                // The list case is guarded by the declared type because the translated ids come
                // back as a List<InstanceId> that the constant must be able to hold.
                case IEnumerable<InstanceId> ids when
                    IsRewritableIdList(constantValue.ValueType):
                    valueTranslation = TranslateIds(ids, role, translation, out var translatedIds);
                    newValue = translatedIds;
                    break;
                default:
                    return ValueTranslation.Unchanged;
            }

            // For Removed, translatedValue stays the original constant and RewriteInPlace clears
            // the field instead of writing it.
            if (valueTranslation == ValueTranslation.Translated)
            {
                translatedValue = writer.CreateConstant(newValue);
            }

            return valueTranslation;
        }

        /// <summary>
        /// Maps the pair lookup to an outcome; only NoPair depends on the role the reference plays.
        /// </summary>
        private static ValueTranslation TranslateId(InstanceId id, ReferenceRole role, OldTreeTranslation translation,
            out InstanceId translatedId)
        {
            var result = translation.TranslateInstance(id, out translatedId);
            switch (result)
            {
                case TranslationResult.NotInOldTree:
                    return ValueTranslation.Unchanged;
                case TranslationResult.Translated:
                    return ValueTranslation.Translated;
                case TranslationResult.NoPair:
                    return TranslateIdWithoutPair(role);
                default:
                    throw new InvalidEnumArgumentException(nameof(result), (int)result,
                        typeof(TranslationResult));
            }
        }

        /// <summary>
        /// Decides what happens to a reference to an old construction that has no pair. A binding
        /// or the view's current construction is cleared; a hidden-constructions entry or any other
        /// reference is kept as it was.
        /// </summary>
        private static ValueTranslation TranslateIdWithoutPair(ReferenceRole role)
        {
            switch (role)
            {
                case ReferenceRole.Binding:
                case ReferenceRole.ViewCurrentConstruction:
                    return ValueTranslation.Removed;
                // Reaching a mapping here is treated as an impossible state, as the exception
                // message says.
                case ReferenceRole.Mapping:
                    throw new InvalidOperationException("The mapped construction has a pair of the same product");
                case ReferenceRole.ViewHiddenConstructions:
                case ReferenceRole.Other:
                    return ValueTranslation.Unchanged;
                default:
                    throw new InvalidEnumArgumentException(nameof(role), (int)role, typeof(ReferenceRole));
            }
        }

        /// <summary>
        /// Translates each id in order. For the hidden-constructions role, translated ids are
        /// de-duplicated and ids without a pair are dropped; other roles keep both. Example: hidden
        /// [A, B, X], with A and B paired to P and X outside the tree, gives [P, X].
        /// </summary>
        private static ValueTranslation TranslateIds(IEnumerable<InstanceId> ids, ReferenceRole role,
            OldTreeTranslation translation,
            out List<InstanceId> translatedIds)
        {
            translatedIds = [];
            // Only translated ids are tracked here, so de-duplication applies to the ids produced
            // by translation.
            var hiddenIds = new HashSet<InstanceId>();
            var mayChange = false;
            foreach (var id in ids)
            {
                var result = translation.TranslateInstance(id, out var translatedId);
                switch (result)
                {
                    case TranslationResult.NotInOldTree:
                        translatedIds.Add(id);
                        break;
                    case TranslationResult.Translated:
                        if (role == ReferenceRole.ViewHiddenConstructions)
                        {
                            if (hiddenIds.Add(translatedId))
                            {
                                translatedIds.Add(translatedId);
                            }

                            mayChange = true;
                        }
                        else
                        {
                            translatedIds.Add(translatedId);
                            mayChange = true;
                        }

                        break;
                    // A hidden id without a pair is dropped, which changes the list even though
                    // nothing was translated.
                    case TranslationResult.NoPair:
                        if (role == ReferenceRole.ViewHiddenConstructions)
                        {
                            mayChange = true;
                        }
                        else
                        {
                            translatedIds.Add(id);
                        }

                        break;
                    default:
                        throw new InvalidEnumArgumentException(nameof(result), (int)result,
                            typeof(TranslationResult));
                }
            }

            // Unchanged when nothing was translated or dropped, so the caller leaves the field
            // untouched.
            return !mayChange ? ValueTranslation.Unchanged : ValueTranslation.Translated;
        }

        /// <summary>
        /// Always rebuilds the full dependency list, keeping each untranslated dependency as it
        /// was, and returns true when at least one changed.
        /// </summary>
        private static bool TryTranslateDependencies(ConstantList<InstanceFieldId> dependencies,
            OldTreeTranslation translation, out ConstantList<InstanceFieldId> translatedDependencies)
        {
            var builder = ConstantList.CreateBuilder<InstanceFieldId>(dependencies.Count);
            var mayChange = false;
            foreach (var dependency in dependencies)
            {
                var hasChanged =
                    translation.TranslateField(dependency, out var translatedDependency) ==
                    TranslationResult.Translated;
                // Added even when not translated: TranslateField leaves the output equal to the
                // input in that case, so dependency order and count are preserved.
                builder.Add(translatedDependency);
                mayChange |= hasChanged;
            }

            translatedDependencies = builder.MoveToConstant();
            return mayChange;
        }

        /// <summary>
        /// Same pattern for indirect formula parameters: only parameters with an instance whose
        /// pair is translated are changed, and the rest are kept in order.
        /// </summary>
        private static bool TryTranslateParameters(ConstantList<IndirectInstanceFieldId> parameters,
            OldTreeTranslation translation, out ConstantList<IndirectInstanceFieldId> translatedParameters)
        {
            var builder = ConstantList.CreateBuilder<IndirectInstanceFieldId>(parameters.Count);
            var mayChange = false;
            foreach (var parameter in parameters)
            {
                if (!parameter.ProductInstanceId.HasValue ||
                    translation.TranslateInstance(parameter.ProductInstanceId.Value.AsUntyped(),
                        out var translatedInstance) != TranslationResult.Translated)
                {
                    builder.Add(parameter);
                    continue;
                }

                // Copies the parameter and replaces only its instance, keeping the remaining
                // parameter data.
                var translatedParameter = parameter;
                translatedParameter.ProductInstanceId =
                    new Optional<ProductInstanceId>(new ProductInstanceId(ref translatedInstance));
                builder.Add(translatedParameter);
                mayChange = true;
            }

            translatedParameters = builder.MoveToConstant();
            return mayChange;
        }

        /// <summary>
        /// One field on one owner whose value refers into the old tree, together with the role that
        /// decides how an id without a pair is handled.
        /// </summary>
        internal readonly struct ReferencingValue
        {
            internal ReferencingValue(IRepositoryObjectReflection owner, InstanceFieldId fieldId,
                IEvaluableValue value, ReferenceRole role)
            {
                Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                Owner = owner;
                FieldId = fieldId;
                Value = value;
                Role = role;
            }

            internal IRepositoryObjectReflection Owner { get; }

            internal InstanceFieldId FieldId { get; }

            internal IEvaluableValue Value { get; }

            internal ReferenceRole Role { get; }
        }

        /// <summary>
        /// A value from the old root, keyed by its old-root field id, to be carried over to the
        /// pair of its construction.
        /// </summary>
        internal readonly struct Override
        {
            internal Override(InstanceFieldId fieldId, IEvaluableValue value, ReferenceRole role)
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                FieldId = fieldId;
                Value = value;
                Role = role;
            }

            internal InstanceFieldId FieldId { get; }

            internal IEvaluableValue Value { get; }

            internal ReferenceRole Role { get; }
        }

        /// <summary>
        /// Outcome of translating one value, consumed by the switch in RewriteInPlace.
        /// </summary>
        private enum ValueTranslation
        {
            Unchanged,
            Translated,
            Removed,
        }
    }

    /// <summary>
    /// Subtree visitor that records the old root and then each construction in visit order,
    /// ignoring the parent number. It is passed by ref to the traversal so that the caller's copy
    /// is the one that collects.
    /// </summary>
    private struct OldTreeConstructionsCollector : IConstructionSubtreeVisitor
    {
        /// <summary>
        /// An explicit parameterless constructor, so new() creates the builder; a default value of
        /// the struct would leave the builder uninitialized.
        /// </summary>
        public OldTreeConstructionsCollector()
        {
            _constructions = ConstantList.CreateBuilder<IReadOnlyProductInstance>(0);
        }

        public void VisitRoot(IReadOnlyProductInstance construction)
        {
            Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
            _constructions.Add(construction);
        }

        public void VisitChild(IReadOnlyProductInstance construction, int parentNumber)
        {
            Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
            _constructions.Add(construction);
        }

        internal ConstantList<IReadOnlyProductInstance> MoveToConstant()
        {
            return _constructions.MoveToConstant();
        }

        private ConstantList<IReadOnlyProductInstance>.Builder _constructions;
    }

    private sealed partial class OldTreePairs
    {
        /// <summary>
        /// Resolves the requested pairs against the old tree and the new root construction. Every
        /// old-tree construction gets an entry, with None when it has no pair, and the old root's
        /// placement inside the new root is kept when the old root is paired.
        /// </summary>
        internal static bool TryCreate(IReadOnlyProductInstance oldRoot, IReadOnlyProduct newRootConstruction,
            ConstantDictionary<ProductInstanceId, NewTreePlace> pairs,
            [NotNullWhen(returnValue: true)] out OldTreePairs? oldTreePairs)
        {
            Guard.ThrowIf.Argument.IsNull(oldRoot, nameof(oldRoot));
            Guard.ThrowIf.Argument.IsNull(newRootConstruction, nameof(newRootConstruction));
            Guard.ThrowIf.Argument.IsStructNotInitialized(pairs.IsValid, nameof(pairs));

            oldTreePairs = null;
            var oldTreeConstructions = SelectOldTreeConstructions(oldRoot);
            var oldConstructionPairs = ConstantDictionary.CreateBuilder<ProductInstanceId, OldConstructionPair>(
                oldTreeConstructions.Count);
            var pairsInNewRoot = 0;
            Optional<TransformationMatrix> oldRootPairPlacement = Optional<TransformationMatrix>.None;
            foreach (var oldTreeConstruction in oldTreeConstructions)
            {
                var construction = oldTreeConstruction.Id;
                if (!pairs.TryGetValue(construction, out var place))
                {
                    oldConstructionPairs.Add(construction, OldConstructionPair.None);
                    continue;
                }

                // An uninitialized place is a caller error and throws, while a place that is
                // merely not found makes the method return false.
                Guard.ThrowIf.Argument.IsStructNotInitialized(place.IsValid, nameof(pairs));
                if (!TryFindPlace(newRootConstruction, place, out var placeProduct,
                        out var placementInNewRoot))
                {
                    return false;
                }

                pairsInNewRoot++;
                // Records whether the pair holds the same product, which later selects between
                // rebasing a field directly and looking for a matching field in another product.
                var isSameProduct = placeProduct == oldTreeConstruction.Product.Id;
                oldConstructionPairs.Add(construction, new OldConstructionPair(place, isSameProduct));
                // Only the old root's placement inside the new root is kept; it drives the new
                // root placement.
                if (construction == oldRoot.Id)
                {
                    oldRootPairPlacement = placementInNewRoot;
                }
            }

            // Every pair key must be an old-tree construction. Example: 3 pairs of which 2 name
            // old-tree constructions gives pairsInNewRoot 2, which differs from 3, so the method
            // returns false.
            if (pairsInNewRoot != pairs.Count)
            {
                return false;
            }

            oldTreePairs = new OldTreePairs(oldRoot.Id, oldConstructionPairs.MoveToConstant(),
                oldRootPairPlacement);
            return true;
        }

        /// <summary>
        /// Builds the override key used by the old-root value grouping: the pair place plus the
        /// field made relative to the old root. It fails unless the field's construction has a pair
        /// of the same product.
        /// </summary>
        internal bool TryGetSameProductPairProperty(InstanceFieldId fieldId,
            out (NewTreePlace, InstanceFieldId) pairProperty)
        {
            if (!TryFindConstruction(fieldId.FamilyId.AsUntyped(), out var oldConstruction,
                    out var oldConstructionPair) ||
                !oldConstructionPair.HasPair || !oldConstructionPair.IsSameProduct)
            {
                pairProperty = default;
                return false;
            }

            pairProperty = (oldConstructionPair.Place,
                GetPropertyKey(fieldId, oldConstruction, _oldRoot));
            return true;
        }

        /// <summary>
        /// A place without an id in the new root product stands for the new root construction
        /// itself, whose product is the new root construction and whose placement is the identity.
        /// </summary>
        private static bool TryFindPlace(IReadOnlyProduct newRootConstruction, NewTreePlace place,
            out ProductId placeProduct,
            [NotNullWhen(returnValue: true)] out TransformationMatrix? placementInNewRoot)
        {
            if (!place.TryGetIdInNewRootProduct(out var newRootInstanceId))
            {
                placeProduct = newRootConstruction.Id;
                placementInNewRoot = TransformationMatrix.Identity;
                return true;
            }

            // Otherwise the construction is looked up inside the new root construction, which also
            // yields its placement there.
            if (!ConstructionNavigation.TryGetConstructionInConstructionProduct(newRootConstruction,
                    newRootInstanceId,
                    out var placeInstance,
                    out placementInNewRoot))
            {
                placeProduct = ProductId.Empty;
                placementInNewRoot = null;
                return false;
            }

            placeProduct = placeInstance.Product.Id;
            return true;
        }

        private OldTreePairs(ProductInstanceId oldRoot, ConstantDictionary<ProductInstanceId, OldConstructionPair> pairs,
            Optional<TransformationMatrix> oldRootPairPlacement)
        {
            _oldRoot = oldRoot;
            _pairs = pairs;
            _oldRootPairPlacement = oldRootPairPlacement;
        }

        private readonly ProductInstanceId _oldRoot;

        private readonly ConstantDictionary<ProductInstanceId, OldConstructionPair> _pairs;

        private readonly Optional<TransformationMatrix> _oldRootPairPlacement;

        /// <summary>
        /// Pair information for one old construction; the default value has HasPair false and
        /// serves as None.
        /// </summary>
        internal readonly struct OldConstructionPair
        {
            internal OldConstructionPair(NewTreePlace place, bool isSameProduct)
            {
                HasPair = true;
                Place = place;
                IsSameProduct = isSameProduct;
            }

            internal static OldConstructionPair None => default;

            internal bool HasPair { get; }

            internal NewTreePlace Place { get; }

            internal bool IsSameProduct { get; }
        }
    }

    private sealed partial class OldTreeReferenceClassifier
    {
        /// <summary>
        /// Classifies references into the old tree. It captures the old root's data object id and
        /// the ids of its placement, binding and mapping families, and compares every later value
        /// against these.
        /// </summary>
        internal OldTreeReferenceClassifier(IReadOnlyProductInstance oldRoot)
        {
            Guard.ThrowIf.Argument.IsNull(oldRoot, nameof(oldRoot));
            _oldRootObject = oldRoot.Id.DataObjectId;
            _oldRootPlacementFamily = oldRoot.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Id;
            _oldRootBindingFamily = oldRoot.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().Id;
            _oldRootMappingFamily = oldRoot.GetTransientFamilyEvenIfNotAttached<IConstructionMapping>().Id;
        }

        /// <summary>
        /// Returns ViewCurrentConstruction for the view's current-construction family and
        /// ViewHiddenConstructions for its visible-constructions-selection family. Any other
        /// family, or a view without these families, gives Other.
        /// </summary>
        internal static ReferenceRole GetViewFamilyRole(IReadOnlyProductView view, FamilyId family)
        {
            Guard.ThrowIf.Argument.IsNull(view, nameof(view));
            if (view.TryGetPredefinedFamily<IViewCurrentConstruction>(out var currentConstructionFamily) &&
                currentConstructionFamily.Id == family)
            {
                return ReferenceRole.ViewCurrentConstruction;
            }

            return view.TryGetPredefinedFamily<IVisibleConstructionsSelection>(out var visibleConstructionsFamily) &&
                   visibleConstructionsFamily.Id == family
                ? ReferenceRole.ViewHiddenConstructions
                : ReferenceRole.Other;
        }

        /// <summary>
        /// An iterator, so the null guard and the exception for an unknown value kind run only when
        /// the sequence is first enumerated, not at the call.
        /// </summary>
        internal static IEnumerable<InstanceId> SelectReferencedIds(IEvaluableValue value)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            switch (value)
            {
                case IConstantValue constantValue:
                    switch (constantValue.Value)
                    {
                        case InstanceId id:
                            yield return id;
                            break;
                        case IEnumerable<InstanceId> ids when IsRewritableIdList(constantValue.ValueType):
                            foreach (var id in ids)
                            {
                                yield return id;
                            }

                            break;
                    }

                    break;
                // For a value with dependencies, the family id of each dependency is yielded as an
                // untyped instance id.
                case IValueWithDependencies formula:
                    foreach (var dependency in formula.Dependencies)
                    {
                        yield return dependency.FamilyId.AsUntyped();
                    }

                    break;
                case IIndirectFormulaValue indirectFormula:
                    foreach (var parameter in indirectFormula.Parameters)
                    {
                        if (parameter.ProductInstanceId.HasValue)
                        {
                            yield return parameter.ProductInstanceId.Value.AsUntyped();
                        }
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        /// <summary>
        /// Compares data object ids only, so the context part of the id plays no role.
        /// </summary>
        internal bool IsOldRoot(ProductInstanceId topInstance)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(topInstance.IsValid, nameof(topInstance));
            return topInstance.DataObjectId.Equals(_oldRootObject);
        }

        /// <summary>
        /// True for a binding or mapping field whose value is anything other than a constant; such
        /// values cannot be translated and block the replacement.
        /// </summary>
        internal bool IsConstructionReferenceFormula(InstanceFieldId fieldId, IEvaluableValue value)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            return value is not IConstantValue &&
                   GetInstanceFieldRole(fieldId) is ReferenceRole.Binding or ReferenceRole.Mapping;
        }

        /// <summary>
        /// Identifies the old root's placement, binding and mapping families, whose values are
        /// never carried over to the new root.
        /// </summary>
        internal bool IsNotTransferredField(FamilyId familyId)
        {
            return familyId == _oldRootPlacementFamily ||
                   familyId == _oldRootBindingFamily ||
                   familyId == _oldRootMappingFamily;
        }

        /// <summary>
        /// True when any referenced id, dependency family or indirect parameter has the old root as
        /// its top object, so an object nested at any depth inside the old root counts.
        /// </summary>
        internal bool RefersToOldRootTree(IEvaluableValue value)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            switch (value)
            {
                case IConstantValue constantValue:
                    return RefersToOldRootTree(constantValue);
                case IValueWithDependencies formula:
                    foreach (var dependency in formula.Dependencies)
                    {
                        var referencedObject = dependency.FamilyId;
                        if (IsInOldRootTree(referencedObject.AsUntyped(), _oldRootObject))
                        {
                            return true;
                        }
                    }

                    return false;
                case IIndirectFormulaValue indirectFormula:
                    foreach (var parameter in indirectFormula.Parameters)
                    {
                        if (parameter.ProductInstanceId.HasValue &&
                            IsInOldRootTree(parameter.ProductInstanceId.Value.AsUntyped(), _oldRootObject))
                        {
                            return true;
                        }
                    }

                    return false;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        private static readonly DataValueFieldId ConstructionIdFieldId = new("ConstructionId");

        private static readonly DataValueFieldId HostConstructionIdFieldId = new("HostConstructionId");

        /// <summary>
        /// Top object id of the old root, compared against the top object of every referenced id.
        /// </summary>
        private readonly RepositoryObjectId _oldRootObject;

        private readonly FamilyId _oldRootPlacementFamily;

        private readonly FamilyId _oldRootBindingFamily;

        private readonly FamilyId _oldRootMappingFamily;

        /// <summary>
        /// Same rules as SelectReferencedIds for constants: a single id, or a list whose declared
        /// type can hold a List&lt;InstanceId&gt;; all other constants refer to nothing.
        /// </summary>
        private bool RefersToOldRootTree(IConstantValue constantValue)
        {
            switch (constantValue.Value)
            {
                case InstanceId id:
                    return IsInOldRootTree(id, _oldRootObject);
                case IEnumerable<InstanceId> ids when IsRewritableIdList(constantValue.ValueType):
                    foreach (var id in ids)
                    {
                        if (IsInOldRootTree(id, _oldRootObject))
                        {
                            return true;
                        }
                    }

                    return false;
                default:
                    return false;
            }
        }
    }

    private sealed partial class OldTreeTranslation
    {
        /// <summary>
        /// Maps ids and fields of the old tree onto the paired places of the new root. It needs the
        /// product, the resolved pairs and the id of the already inserted new root.
        /// </summary>
        internal OldTreeTranslation(IReadOnlyProduct product, OldTreePairs pairs, ProductInstanceId newRoot)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(pairs, nameof(pairs));
            Guard.ThrowIf.Argument.IsStructNotInitialized(newRoot.IsValid, nameof(newRoot));
            _product = product;
            _pairs = pairs;
            _newRoot = newRoot;
        }

        /// <summary>
        /// Works through the cases in order: a field outside the old tree, an old construction
        /// without a pair, a same-product pair where the field is rebased, and a pair of another
        /// product where a matching field is searched.
        /// </summary>
        internal TranslationResult TranslateField(InstanceFieldId fieldId,
            out InstanceFieldId translatedFieldId)
        {
            // The output defaults to the input, so every NoPair and NotInOldTree result returns
            // the original field.
            translatedFieldId = fieldId;
            var family = fieldId.FamilyId;
            // Finds the nearest old construction that holds the field's family, walking outward
            // from the family's instance.
            if (!_pairs.TryFindConstruction(family.AsUntyped(), out var oldConstruction,
                    out var construction))
            {
                return TranslationResult.NotInOldTree;
            }

            if (!construction.HasPair)
            {
                return TranslationResult.NoPair;
            }

            var constructionId = GetPairId(construction.Place);
            if (construction.IsSameProduct)
            {
                translatedFieldId = fieldId.Rebase(ref oldConstruction, ref constructionId);
                return TranslationResult.Translated;
            }

            // For a pair of another product, only families held directly by the old construction
            // can be matched; a field of an object nested deeper inside it is treated as having no
            // pair.
            if (family.GetBottomInstanceId() != oldConstruction)
            {
                return TranslationResult.NoPair;
            }

            if (!TryTranslateToOtherProductPair(oldConstruction, constructionId, fieldId,
                    out var pairFieldId))
            {
                return TranslationResult.NoPair;
            }

            translatedFieldId = pairFieldId;
            return TranslationResult.Translated;
        }

        /// <summary>
        /// Variant that succeeds only for a same-product pair, also returning the old construction
        /// and the place so the caller can open locks on the way to it.
        /// </summary>
        internal bool TryTranslateToSameProductPair(InstanceFieldId fieldId,
            out InstanceFieldId translatedFieldId,
            out ProductInstanceId oldConstruction,
            out NewTreePlace place)
        {
            var family = fieldId.FamilyId;
            if (!_pairs.TryFindConstruction(family.AsUntyped(), out oldConstruction, out var construction) ||
                !construction.HasPair || !construction.IsSameProduct)
            {
                translatedFieldId = fieldId;
                place = default;
                return false;
            }

            place = construction.Place;
            var constructionId = GetPairId(place);
            translatedFieldId = fieldId.Rebase(ref oldConstruction, ref constructionId);
            return true;
        }

        /// <summary>
        /// Looks the field up on the pair instance. A field in a matching pair family keeps its
        /// data field on the pair's family id; a transient family field is rebased from the old
        /// construction onto the pair.
        /// </summary>
        private bool TryTranslateToOtherProductPair(ProductInstanceId oldConstruction, ProductInstanceId pairId,
            InstanceFieldId fieldId, out InstanceFieldId pairFieldId)
        {
            pairFieldId = fieldId;
            // Both instances are fetched by id and throw when absent; the pair instance is already
            // in the product because the new root is inserted before translation.
            var pairInstance = _product.GetNestedInstanceOrThrow(pairId);
            var pairField = OtherProductPairFields.Find(_product.GetNestedInstanceOrThrow(oldConstruction),
                fieldId,
                pairInstance.Product, pairInstance.AsFamilyComposition(), out var pairFamily);
            switch (pairField)
            {
                case OtherProductPairField.Missing:
                    return false;
                case OtherProductPairField.InPairFamily:
                    pairFieldId = new InstanceFieldId(pairFamily!.Id, fieldId.DataFieldId);
                    return true;
                case OtherProductPairField.InTransientFamily:
                    pairFieldId = fieldId.Rebase(ref oldConstruction, ref pairId);
                    return true;
                default:
                    throw new InvalidEnumArgumentException(nameof(pairField), (int)pairField,
                        typeof(OtherProductPairField));
            }
        }

        private readonly IReadOnlyProduct _product;

        private readonly OldTreePairs _pairs;

        private readonly ProductInstanceId _newRoot;
    }

    private static class OtherProductPairFields
    {
        /// <summary>
        /// Finds where a field of an old construction lives on an instance of another product,
        /// checking in order the construction family, a family of the old construction's product,
        /// and a transient family. The field must also exist as a property in the found family.
        /// </summary>
        internal static OtherProductPairField Find(IReadOnlyProductInstance oldConstruction,
            InstanceFieldId fieldId,
            IReadOnlyProduct pairProduct, IReadOnlyFamilyComposition pairFamilies,
            out IReadOnlyFamily? pairFamily)
        {
            Guard.ThrowIf.Argument.IsNull(oldConstruction, nameof(oldConstruction));
            Guard.ThrowIf.Argument.IsNull(pairProduct, nameof(pairProduct));
            Guard.ThrowIf.Argument.IsNull(pairFamilies, nameof(pairFamilies));

            pairFamily = null;
            var pairFamilyId = fieldId.FamilyId;
            IReadOnlyFamily family;
            var constructionFamily = oldConstruction.GetConstructionFamily();
            // The old construction's construction family maps to the pair's construction family.
            if (constructionFamily.Id == pairFamilyId)
            {
                family = pairFamilies.GetConstructionFamily();
            }
            else if (oldConstruction.Product.AsFamilyComposition()
                     .TryGetFamily(pairFamilyId.DataObjectId, out var constructionFamilyInProduct))
            {
                // A family of the old product maps to the pair family with the same facade id;
                // TryGetSingleFamily fails when no such single family is found, which gives
                // Missing.
                if (!pairFamilies.TryGetSingleFamily(
                        constructionFamilyInProduct.FamilyDescription.FacadeId,
                        out family))
                {
                    return OtherProductPairField.Missing;
                }
            }
            else if (IsTransientFamily(oldConstruction, pairFamilyId))
            {
                // A transient family is kept only when both products are of the same construction
                // kind; the field is then rebased rather than moved to another family.
                return ConstructionKinds.GetKind(oldConstruction.Product) !=
                       ConstructionKinds.GetKind(pairProduct)
                    ? OtherProductPairField.Missing
                    : OtherProductPairField.InTransientFamily;
            }
            else
            {
                return OtherProductPairField.Missing;
            }

            // The matched family must declare the same data field, otherwise there is nothing to
            // carry the value.
            if (!family.FamilyDescription.TryGetPropertyDescription(fieldId.DataFieldId, out _))
            {
                return OtherProductPairField.Missing;
            }

            pairFamily = family;
            return OtherProductPairField.InPairFamily;
        }

        /// <summary>
        /// A family counts as transient when it is reachable from the instance and its root object
        /// is a configuration.
        /// </summary>
        private static bool IsTransientFamily(IReadOnlyProductInstance instance, FamilyId familyId)
        {
            return instance.GetObjectReflection().TryGetObject(familyId.DataObjectId, out var familyObject) &&
                   familyObject.GetObjectReflection().GetRootObject() is IReadOnlyConfiguration;
        }
    }

    /// <summary>
    /// Where a field of an old construction lives on a pair of another product, or Missing when it
    /// has no counterpart there.
    /// </summary>
    private enum OtherProductPairField
    {
        Missing,
        InPairFamily,
        InTransientFamily,
    }

    private sealed partial class ReplacementAnalyzer
    {
        /// <summary>
        /// Builds per-construction facts for the old tree. When collectsOnlyFormulaReads is true,
        /// only formula reads of Other references are collected and the old root's overrides are
        /// skipped; this mode is used for the new-tree analysis.
        /// </summary>
        private ReplacementAnalyzer(IReadOnlyProduct product, IReadOnlyProductInstance oldRoot,
            bool collectsOnlyFormulaReads)
        {
            _product = product;
            _oldRoot = oldRoot;
            _collectsOnlyFormulaReads = collectsOnlyFormulaReads;
            _classifier = new OldTreeReferenceClassifier(oldRoot);
            var collector = new ConstructionInProductCollector(null);
            // Collects every construction of the old tree with its path and placement in the
            // product; the list keeps traversal order and the dictionary gives lookup by id.
            ConstructionNavigation.TraverseConstructionSubtree(oldRoot, ref collector);
            var constructions = collector.MoveToConstant();
            var oldConstructionBuilder =
                ConstantList.CreateBuilder<OldConstructionFacts>(constructions.Count);
            var oldConstructionIndexBuilder =
                ConstantDictionary.CreateBuilder<ProductInstanceId, OldConstructionFacts>(
                    constructions.Count);
            foreach (var construction in constructions)
            {
                var oldConstruction = new OldConstructionFacts(construction);
                oldConstructionBuilder.Add(oldConstruction);
                oldConstructionIndexBuilder.Add(oldConstruction.Construction.Id, oldConstruction);
            }

            _oldConstructions = oldConstructionBuilder.MoveToConstant();
            _oldConstructionById = oldConstructionIndexBuilder.MoveToConstant();
        }

        internal static bool TryAnalyzeNewTree(IReadOnlyProduct product, IReadOnlyProductInstance oldRoot,
            IReadOnlyProduct newRootConstruction, [NotNullWhen(returnValue: true)]
            out RootReplacementNewTree? newTree, [NotNullWhen(returnValue: false)] out string? errorDescription)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(oldRoot, nameof(oldRoot));
            Guard.ThrowIf.Argument.IsNull(newRootConstruction, nameof(newRootConstruction));

            newTree = null;
            // The new-tree analysis needs only the formula reads from the old tree, so everything
            // else is skipped.
            var analyzer = new ReplacementAnalyzer(product, oldRoot, collectsOnlyFormulaReads: true);
            if (!analyzer.TryCollectProductValues(out errorDescription))
            {
                return false;
            }

            newTree = analyzer.CreateNewTree(newRootConstruction);
            return true;
        }

        /// <summary>
        /// Scans product families, view families and nested instances as TryCollect does, but
        /// records facts on the old constructions instead of collecting values to rewrite.
        /// </summary>
        private bool TryCollectProductValues([NotNullWhen(returnValue: false)] out string? errorDescription)
        {
            foreach (var family in _product.Families)
            {
                foreach (var (fieldId, value) in SelectOldTreeValues(
                             family.AsRepositoryObject().GetObjectReflection()))
                {
                    CollectReference(fieldId, value, ReferenceRole.Other);
                }
            }

            // View families go through CollectViewReference because their role can also be one of
            // the view roles.
            foreach (var view in _product.ModelViewsRead)
            {
                foreach (var family in view.Families)
                {
                    var role = OldTreeReferenceClassifier.GetViewFamilyRole(view, family.Id);
                    foreach (var (fieldId, value) in SelectOldTreeValues(
                                 family.AsRepositoryObject().GetObjectReflection()))
                    {
                        CollectViewReference(view.Id, fieldId, value, role);
                    }
                }
            }

            foreach (var instance in _product.NestedInstances)
            {
                var reflection = instance.GetObjectReflection();
                // The old root is handled by TryCollectOverrides, which still rejects its bindings
                // and mappings held as formulas.
                if (_classifier.IsOldRoot(instance.Id))
                {
                    if (!TryCollectOverrides(reflection))
                    {
                        errorDescription = Resources.Strings.ConstructionReferenceIsFormula(instance.GetProductInstanceName());
                        return false;
                    }

                    continue;
                }

                // Other instances are checked for bindings and mappings held as formulas before
                // their references into the old tree are recorded.
                foreach (var (fieldId, dataField) in reflection.GetCurrentContextInstanceValues())
                {
                    var value = (IEvaluableValue)dataField.GetValue();
                    if (_classifier.IsConstructionReferenceFormula(fieldId, value))
                    {
                        errorDescription = Resources.Strings.ConstructionReferenceIsFormula(instance.GetProductInstanceName());
                        return false;
                    }

                    if (_classifier.RefersToOldRootTree(value))
                    {
                        CollectReference(fieldId, value, _classifier.GetInstanceFieldRole(fieldId));
                    }
                }
            }

            errorDescription = null;
            return true;
        }

        private IEnumerable<(InstanceFieldId, IEvaluableValue)> SelectOldTreeValues(
            IReadOnlyRepositoryObjectReflection owner)
        {
            foreach (var (fieldId, dataField) in owner.GetCurrentContextInstanceValues())
            {
                var value = (IEvaluableValue)dataField.GetValue();
                if (_classifier.RefersToOldRootTree(value))
                {
                    yield return (fieldId, value);
                }
            }
        }

        /// <summary>
        /// Dispatches a non-view reference by role. A view role reaching this method is an invalid
        /// state and throws.
        /// </summary>
        private void CollectReference(InstanceFieldId fieldId, IEvaluableValue value,
            ReferenceRole role)
        {
            if (!Collects(role, value))
            {
                return;
            }

            switch (role)
            {
                case ReferenceRole.Binding:
                    CollectBinding(fieldId, value);
                    break;
                case ReferenceRole.Mapping:
                    // A mapping is recorded only when its value is a constant id resolving to an
                    // old construction; the mapped instance is the instance that holds the mapping
                    // family.
                    if (TryFindConstantConstruction(value, out var mappedConstruction))
                    {
                        mappedConstruction.AddMappedInstance(GetMappedInstance(fieldId));
                    }

                    break;
                case ReferenceRole.Other:
                    CollectOtherReference(fieldId, value);
                    break;
                case ReferenceRole.ViewCurrentConstruction:
                case ReferenceRole.ViewHiddenConstructions:
                    throw new InvalidOperationException(
                        "Only families of a view refer to constructions of the view");
                default:
                    throw new InvalidEnumArgumentException(nameof(role), (int)role, typeof(ReferenceRole));
            }
        }

        /// <summary>
        /// Dispatches references found in view families. Binding and mapping roles reaching this
        /// method are an invalid state and throw.
        /// </summary>
        private void CollectViewReference(ViewId viewId, InstanceFieldId fieldId, IEvaluableValue value,
            ReferenceRole role)
        {
            if (!Collects(role, value))
            {
                return;
            }

            switch (role)
            {
                case ReferenceRole.ViewCurrentConstruction:
                    AddViewReferences(viewId, RootReplacementOldTree.ViewReferenceKind.CurrentConstruction, value);
                    break;
                case ReferenceRole.ViewHiddenConstructions:
                    AddViewReferences(viewId, RootReplacementOldTree.ViewReferenceKind.HiddenConstructions, value);
                    break;
                case ReferenceRole.Other:
                    CollectOtherReference(fieldId, value);
                    break;
                case ReferenceRole.Binding:
                case ReferenceRole.Mapping:
                    throw new InvalidOperationException("Binding and mapping are written on objects only");
                default:
                    throw new InvalidEnumArgumentException(nameof(role), (int)role, typeof(ReferenceRole));
            }
        }

        /// <summary>
        /// Example: in formula-read mode a constant id with role Other is skipped, while a value
        /// with dependencies and role Other is collected; in full mode everything passes.
        /// </summary>
        private bool Collects(ReferenceRole role, IEvaluableValue value)
        {
            return !_collectsOnlyFormulaReads || (role == ReferenceRole.Other && value is IValueWithDependencies);
        }

        /// <summary>
        /// Counts a bound object only when the value is a constant id of an old construction, the
        /// binding object is not found as a bound owner in the construction tree, and the binding
        /// object is not itself inside that same construction.
        /// </summary>
        private void CollectBinding(InstanceFieldId bindingFieldId, IEvaluableValue value)
        {
            // The object that holds the binding family is the bottom instance of the family id.
            var bindingObject = bindingFieldId.FamilyId.GetBottomInstanceId();
            if (TryFindConstantConstruction(value, out var boundConstruction) &&
                !ConstructionTreeObjects.TryFindBoundOwner(_product, bindingObject, out _, out _) &&
                (!TryFindConstruction(bindingObject.AsUntyped(), out var ownerConstruction) ||
                 !ReferenceEquals(ownerConstruction, boundConstruction)))
            {
                boundConstruction.AddBoundObject();
            }
        }

        /// <summary>
        /// Adds one view reference per view family to each referenced old construction. It is
        /// marked as non-constant when the value is not a constant.
        /// </summary>
        private void AddViewReferences(ViewId viewId, RootReplacementOldTree.ViewReferenceKind kind,
            IEvaluableValue value)
        {
            var viewReference = new RootReplacementOldTree.ViewReference(viewId, kind,
                value is not IConstantValue);
            // Several ids can resolve to the same construction; the set makes sure each
            // construction receives this reference once.
            var addedConstructions = new HashSet<OldConstructionFacts>();
            foreach (var referencedId in OldTreeReferenceClassifier.SelectReferencedIds(value))
            {
                if (TryFindConstruction(referencedId, out var construction) &&
                    addedConstructions.Add(construction))
                {
                    construction.AddViewReference(viewReference);
                }
            }
        }

        /// <summary>
        /// Constants and indirect formulas are handled by their ids. For a value with dependencies,
        /// each dependency into the old tree is either a read of a known property or counted as a
        /// reference that only a same-product pair can serve.
        /// </summary>
        private void CollectOtherReference(InstanceFieldId fieldId, IEvaluableValue value)
        {
            switch (value)
            {
                case IConstantValue:
                case IIndirectFormulaValue:
                    CollectIdReferences(value);
                    break;
                case IValueWithDependencies formula:
                    foreach (var dependency in formula.Dependencies)
                    {
                        if (!TryFindConstruction(dependency.FamilyId.AsUntyped(),
                                out var referencedConstruction))
                        {
                            continue;
                        }

                        // A dependency is recorded as a property read only when its family belongs
                        // to the construction and declares the field.
                        if (TryCreatePropertyField(referencedConstruction.Construction, dependency,
                                out var readProperty))
                        {
                            var readPropertyKind = referencedConstruction.GetReadPropertyKind(
                                readProperty.FieldId);
                            referencedConstruction.AddFormulaRead(
                                new RootReplacementOldTree.FormulaRead(fieldId, readProperty,
                                    readPropertyKind));
                        }
                        else
                        {
                            // A dependency that is not a declared family property has no
                            // counterpart in another product, so it counts toward needing a
                            // same-product pair.
                            referencedConstruction.AddSameProductPairReference();
                        }
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        /// <summary>
        /// Checks the old root's transferable fields for bindings and mappings held as formulas. In
        /// full mode it also records bindings, mappings and overridden properties on the old
        /// constructions they belong to.
        /// </summary>
        private bool TryCollectOverrides(IReadOnlyRepositoryObjectReflection oldRootReflection)
        {
            foreach (var (fieldId, dataField) in oldRootReflection.GetCurrentContextInstanceValues())
            {
                if (_classifier.IsNotTransferredField(fieldId.FamilyId))
                {
                    continue;
                }

                var value = (IEvaluableValue)dataField.GetValue();
                if (_classifier.IsConstructionReferenceFormula(fieldId, value))
                {
                    return false;
                }

                // In formula-read mode only the check above matters; returning true lets the old
                // root pass without recording anything.
                if (_collectsOnlyFormulaReads)
                {
                    continue;
                }

                var role = _classifier.GetInstanceFieldRole(fieldId);
                switch (role)
                {
                    case ReferenceRole.Binding:
                    case ReferenceRole.Mapping:
                        CollectReference(fieldId, value, role);
                        break;
                    case ReferenceRole.Other:
                        if (TryFindOverriddenProperty(fieldId, out var construction,
                                out var property))
                        {
                            // The group index tells which overrides of one relative property carry
                            // equal values; 0 marks the first distinct value.
                            var equalValueIndex = _overrideValueGroups.Add(property.Key, value);
                            construction.AddOverride(
                                new RootReplacementOldTree.ValueOverride(property, value, equalValueIndex));
                        }

                        break;
                    case ReferenceRole.ViewCurrentConstruction:
                    case ReferenceRole.ViewHiddenConstructions:
                        throw new InvalidOperationException(
                            "Only families of a view refer to constructions of the view");
                    default:
                        throw new InvalidEnumArgumentException(nameof(role), (int)role, typeof(ReferenceRole));
                }
            }

            return true;
        }

        /// <summary>
        /// Succeeds only when the field's family lies in an old construction and is a declared
        /// property of that construction; both outputs are reset on failure.
        /// </summary>
        private bool TryFindOverriddenProperty(InstanceFieldId fieldId,
            [NotNullWhen(returnValue: true)] out OldConstructionFacts? construction,
            out RootReplacementOldTree.PropertyField property)
        {
            if (TryFindConstruction(fieldId.FamilyId.AsUntyped(), out construction) &&
                TryCreatePropertyField(construction.Construction, fieldId, out property))
            {
                return true;
            }

            construction = null;
            property = default;
            return false;
        }

        /// <summary>
        /// The instance that holds the mapping family; GetNestedInstanceOrThrow throws when it is
        /// not in the product.
        /// </summary>
        private IReadOnlyProductInstance GetMappedInstance(InstanceFieldId mappingFieldId)
        {
            var mappedInstance = mappingFieldId.FamilyId.GetBottomInstanceId();
            return _product.GetNestedInstanceOrThrow(mappedInstance);
        }

        /// <summary>
        /// Builds a NewPlace for the new root itself and then one for each construction inside it,
        /// in traversal order. Same-place pairs are offered only when exactly one of those places
        /// holds the old root's product.
        /// </summary>
        private RootReplacementNewTree CreateNewTree(IReadOnlyProduct newRootConstruction)
        {
            // Read fields are gathered once and then filtered separately for each new place.
            var readFields = MoveReadFields();
            var newRootOwner = ConstructionInProduct.OfConstructionProduct(newRootConstruction);
            var places = ConstructionNavigation.SelectConstructionsInConstructionProduct(newRootConstruction,
                newRootOwner.Path);
            var inProduct = new Dictionary<ProductInstanceId, IReadOnlyProduct>(places.Count);
            var newPlaces = ConstantList.CreateBuilder<RootReplacementNewTree.NewPlace>(places.Count + 1);
            // The new root place comes first and has no owning instance.
            newPlaces.Add(CreateNewPlace(newRootOwner, NewTreePlace.NewRoot, null,
                readFields));
            var pairsInOldRoot = 0;
            var oldRootPair = ProductInstanceId.Empty;
            foreach (var place in places)
            {
                // Each place found inside the new root construction must be an insertion, since
                // only insertions carry an id.
                Guard.ThrowIf.Invariant.Failed(place.TryGetConstruction(out var construction),
                    "Each place inside the new root construction is an insertion");
                var constructionId = construction.Id;
                inProduct.Add(constructionId, place.Product);
                // A top-level insertion belongs to the new root construction; a deeper one belongs
                // to the product of its enclosing construction, which must already be in inProduct
                // because parents are visited before their children.
                var instanceInOwnerProduct = GetInstanceInOwnerProduct(
                    constructionId.IsContextEmpty
                        ? newRootConstruction
                        : inProduct[constructionId.GetBottomInstanceId()],
                    construction);
                var newPlace = CreateNewPlace(place, NewTreePlace.InNewRoot(constructionId), instanceInOwnerProduct,
                    readFields);
                newPlaces.Add(newPlace);
                // Counts places of the old root's product; the last one seen is kept, which is
                // used only when there is exactly one.
                if (place.Product.Id == _oldRoot.Product.Id)
                {
                    pairsInOldRoot++;
                    oldRootPair = constructionId;
                }
            }

            // Example: one matching place P gives pairs mapping each old construction under P;
            // zero or two matching places give None.
            var pairs = pairsInOldRoot == 1
                ? new Optional<ConstantDictionary<ProductInstanceId, NewTreePlace>>(SelectSamePlacePairs(oldRootPair))
                : Optional<ConstantDictionary<ProductInstanceId, NewTreePlace>>.None;
            return new RootReplacementNewTree(newPlaces.MoveToConstant(), pairs);
        }

        /// <summary>
        /// Flattens the formula reads of all old constructions, keeping only the first read of each
        /// field in old-tree order.
        /// </summary>
        private List<(IReadOnlyProductInstance, RootReplacementOldTree.FormulaRead)> MoveReadFields()
        {
            var movedReadFields = new List<(IReadOnlyProductInstance, RootReplacementOldTree.FormulaRead)>();
            var includedFields = new HashSet<InstanceFieldId>();
            foreach (var construction in _oldConstructions)
            {
                foreach (var formulaRead in construction.MoveFormulaReadsToConstant())
                {
                    if (includedFields.Add(formulaRead.ReadProperty.FieldId))
                    {
                        movedReadFields.Add((construction.Construction, formulaRead));
                    }
                }
            }

            return movedReadFields;
        }

        /// <summary>
        /// Builds one new place, listing only the read fields that this place can provide.
        /// </summary>
        private static RootReplacementNewTree.NewPlace CreateNewPlace(ConstructionInProduct place,
            NewTreePlace newTreePlace,
            IReadOnlyProductInstance? instanceInOwnerProduct,
            List<(IReadOnlyProductInstance, RootReplacementOldTree.FormulaRead)> readFields)
        {
            var readPropertiesBuilder = ConstantList.CreateBuilder<RootReplacementNewTree.ReadField>(0);
            foreach (var (oldConstruction, formulaRead) in readFields)
            {
                var readField = formulaRead.ReadProperty.FieldId;
                // Read fields of old constructions that the place cannot provide are left out for
                // this place.
                if (!HasField(oldConstruction, readField, place))
                {
                    continue;
                }

                readPropertiesBuilder.Add(new RootReplacementNewTree.ReadField(readField,
                    formulaRead.Kind));
            }

            var product = place.Product;
            // The new root place has no construction, so its construction is null.
            var construction = place.TryGetConstruction(out var placeConstruction)
                ? placeConstruction
                : null;
            var kind = ConstructionKinds.GetKind(product);
            return new RootReplacementNewTree.NewPlace(newTreePlace, product, construction,
                instanceInOwnerProduct,
                kind, place.Path, place.Placement, readPropertiesBuilder.MoveToConstant());
        }

        /// <summary>
        /// A place of the same product provides every field. Otherwise only fields of families held
        /// directly by the old construction count, and only when a counterpart is found in the
        /// place's families.
        /// </summary>
        private static bool HasField(IReadOnlyProductInstance oldConstruction, InstanceFieldId readField,
            ConstructionInProduct place)
        {
            if (place.Product.Id == oldConstruction.Product.Id)
            {
                return true;
            }

            var fieldFamilyId = readField.FamilyId;
            if (fieldFamilyId.GetBottomInstanceId() != oldConstruction.Id)
            {
                return false;
            }

            // An insertion is searched through its own families, while the new root place uses the
            // families of its product.
            var composition = place.TryGetConstruction(out var placeConstruction)
                ? placeConstruction.AsFamilyComposition()
                : place.Product.AsFamilyComposition();
            return OtherProductPairFields.Find(oldConstruction, readField, place.Product,
                       composition, out _) !=
                   OtherProductPairField.Missing;
        }

        /// <summary>
        /// Makes a property descriptor for a field whose family is reachable from the construction
        /// and declares the field; the key is the field made relative to the old root.
        /// </summary>
        private bool TryCreatePropertyField(IReadOnlyProductInstance construction, InstanceFieldId fieldId,
            out RootReplacementOldTree.PropertyField property)
        {
            if (construction.GetObjectReflection().TryGetObject(fieldId.FamilyId.DataObjectId,
                    out var familyObject) &&
                familyObject is IReadOnlyFamily family &&
                family.FamilyDescription.TryGetPropertyDescription(fieldId.DataFieldId, out var propertyDescription))
            {
                var relativeFieldId = GetPropertyKey(fieldId, construction.Id, _oldRoot.Id);
                property = new RootReplacementOldTree.PropertyField(fieldId, relativeFieldId,
                    family.FamilyDescription.FacadeId, propertyDescription);
                return true;
            }

            property = default;
            return false;
        }

        /// <summary>
        /// Resolves only constant single-id values; a formula or a list yields no construction.
        /// </summary>
        private bool TryFindConstantConstruction(IEvaluableValue value,
            [NotNullWhen(returnValue: true)] out OldConstructionFacts? construction)
        {
            construction = null;
            return value.TryGetConstantInstanceId(out var id) && TryFindConstruction(id, out construction);
        }

        /// <summary>
        /// Walks outward from the id to the nearest old-tree construction, so an object nested
        /// inside a construction resolves to that construction.
        /// </summary>
        private bool TryFindConstruction(InstanceId id, [NotNullWhen(returnValue: true)]
            out OldConstructionFacts? construction)
        {
            return TryFindNearestOldConstruction(_oldConstructionById, _oldRoot.Id.DataObjectId, id,
                out _, out construction);
        }

        /// <summary>
        /// Groups top-level backward references by owning product, keeping first-seen order. An
        /// owner counts as a mapped insertion if any of its references is a mapping. Example: P1
        /// plain, P2 mapping, P1 mapping gives [(P1, true), (P2, true)].
        /// </summary>
        private static ConstantList<RootReplacementOldTree.InsertionOwner> SelectInsertionOwners(IReadOnlyProduct product,
            IRepositoryReadAccess readAccess, IConcurrentBackwardReferenceProvider backwardReferenceProvider)
        {
            var ownerIndexes = new Dictionary<ProductId, int>();
            var ownerDescriptions = new List<(IReadOnlyProduct Product, bool IsMappedInsertion)>();
            foreach (var backwardReference in backwardReferenceProvider.GetTopLevelBackwardReferences(product,
                         readAccess, ObjectAccessStrategy.InvisibleAllowedButNotDeleted))
            {
                var owner = readAccess.GetProduct(backwardReference.Id.TopObjectId.ModelId,
                    ObjectAccessStrategy.InvisibleAllowedButNotDeleted);
                var isMappedInsertion = ConstructionMappings.TryGetConstructionFromMapping(backwardReference,
                    out _);
                // A repeated owner keeps its first position and only ORs in the mapping flag.
                if (ownerIndexes.TryGetValue(owner.Id, out var ownerIndex))
                {
                    ownerDescriptions[ownerIndex] =
                        (owner, ownerDescriptions[ownerIndex].IsMappedInsertion || isMappedInsertion);
                }
                else
                {
                    ownerIndexes.Add(owner.Id, ownerDescriptions.Count);
                    ownerDescriptions.Add((owner, isMappedInsertion));
                }
            }

            var ownersBuilder = ConstantList.CreateBuilder<RootReplacementOldTree.InsertionOwner>(ownerDescriptions.Count);
            foreach (var (owner, isMappedInsertion) in ownerDescriptions)
            {
                ownersBuilder.Add(new RootReplacementOldTree.InsertionOwner(owner, isMappedInsertion));
            }

            return ownersBuilder.MoveToConstant();
        }

        private readonly IReadOnlyProduct _product;

        private readonly IReadOnlyProductInstance _oldRoot;

        private readonly OldTreeReferenceClassifier _classifier;

        private readonly ConstantList<OldConstructionFacts> _oldConstructions;

        private readonly ConstantDictionary<ProductInstanceId, OldConstructionFacts> _oldConstructionById;

        private readonly bool _collectsOnlyFormulaReads;

        /// <summary>
        /// Keyed by relative property field, so equal override values on different old
        /// constructions share a group index.
        /// </summary>
        private readonly EqualValueGroups<InstanceFieldId> _overrideValueGroups = new();

        private sealed class OldConstructionFacts
        {
            /// <summary>
            /// Mutable accumulator for one old construction. It remembers the family ids it
            /// classifies reads by and collects bound-object counts, mapped instances, view
            /// references, overrides and formula reads until they are moved into constant lists.
            /// </summary>
            internal OldConstructionFacts(ConstructionInProduct constructionInProduct)
            {
                Guard.ThrowIf.Invariant.Failed(constructionInProduct.TryGetConstruction(out var construction),
                    "Each construction of the old tree is an insertion");
                Construction = construction;
                _placementInProduct = constructionInProduct.Placement;
                _path = constructionInProduct.Path;
                _placementFamilyId = Construction.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Id;
                _elevationMarkFamilyId = Construction.GetTransientFamilyEvenIfNotAttached<IAdditionalNewLevelParameters>()
                    .Id;
                _constructionFamilyId = Construction.GetConstructionFamily().Id;
                _mappedInstances = ConstantList.CreateBuilder<IReadOnlyProductInstance>(0);
                _viewReferences = ConstantList.CreateBuilder<RootReplacementOldTree.ViewReference>(0);
                _overrides = ConstantList.CreateBuilder<RootReplacementOldTree.ValueOverride>(0);
                _formulaReads = ConstantList.CreateBuilder<RootReplacementOldTree.FormulaRead>(0);
            }

            internal IReadOnlyProductInstance Construction { get; }

            internal void AddBoundObject()
            {
                _boundObjectCount++;
            }

            internal void AddMappedInstance(IReadOnlyProductInstance mappedInstance)
            {
                Guard.ThrowIf.Argument.IsNull(mappedInstance, nameof(mappedInstance));
                _mappedInstances.Add(mappedInstance);
            }

            internal void AddViewReference(RootReplacementOldTree.ViewReference viewReference)
            {
                _viewReferences.Add(viewReference);
            }

            internal void AddOverride(RootReplacementOldTree.ValueOverride valueOverride)
            {
                _overrides.Add(valueOverride);
            }

            internal void AddFormulaRead(RootReplacementOldTree.FormulaRead formulaRead)
            {
                _formulaReads.Add(formulaRead);
            }

            internal void AddAnyPairReference()
            {
                _anyPairReferenceCount++;
            }

            internal void AddSameProductPairReference()
            {
                _sameProductPairReferenceCount++;
            }

            /// <summary>
            /// Classifies a read in order: placement family, elevation mark family, any family
            /// other than the construction family, and then the name or number of the construction
            /// family.
            /// </summary>
            internal RootReplacementOldTree.ReadPropertyKind GetReadPropertyKind(InstanceFieldId readField)
            {
                var family = readField.FamilyId;
                if (family == _placementFamilyId)
                {
                    return RootReplacementOldTree.ReadPropertyKind.Placement;
                }

                if (family == _elevationMarkFamilyId)
                {
                    return RootReplacementOldTree.ReadPropertyKind.ElevationMark;
                }

                if (family != _constructionFamilyId)
                {
                    return RootReplacementOldTree.ReadPropertyKind.Other;
                }

                if (readField.DataFieldId.Equals(NameFieldId))
                {
                    return RootReplacementOldTree.ReadPropertyKind.Name;
                }

                // A read of the construction family that is neither name nor number breaks the
                // stated invariant and throws.
                Guard.ThrowIf.Invariant.Failed(readField.DataFieldId.Equals(NumberFieldId),
                    "The construction family has only name and number properties");
                return RootReplacementOldTree.ReadPropertyKind.Number;
            }

            /// <summary>
            /// Moves every builder into constant lists and passes them along with the counts.
            /// </summary>
            internal RootReplacementOldTree.OldConstruction MoveToOldConstruction(
                IReadOnlyProductInstance? instanceInOwnerProduct)
            {
                var kind = ConstructionKinds.GetKind(Construction.Product);
                return new RootReplacementOldTree.OldConstruction(Construction, instanceInOwnerProduct, kind,
                    _path,
                    _placementInProduct,
                    _boundObjectCount, _mappedInstances.MoveToConstant(),
                    _viewReferences.MoveToConstant(),
                    _overrides.MoveToConstant(), _formulaReads.MoveToConstant(), _anyPairReferenceCount,
                    _sameProductPairReferenceCount);
            }

            internal ConstantList<RootReplacementOldTree.FormulaRead> MoveFormulaReadsToConstant()
            {
                return _formulaReads.MoveToConstant();
            }

            private static readonly DataValueFieldId NameFieldId = new("Name");

            private static readonly DataValueFieldId NumberFieldId = new("Number");

            private readonly TransformationMatrix _placementInProduct;

            private readonly ConstructionPath _path;

            private readonly FamilyId _placementFamilyId;

            private readonly FamilyId _elevationMarkFamilyId;

            private readonly FamilyId _constructionFamilyId;

            private ConstantList<IReadOnlyProductInstance>.Builder _mappedInstances;

            private ConstantList<RootReplacementOldTree.ViewReference>.Builder _viewReferences;

            private ConstantList<RootReplacementOldTree.ValueOverride>.Builder _overrides;

            private ConstantList<RootReplacementOldTree.FormulaRead>.Builder _formulaReads;

            private int _boundObjectCount;

            private int _anyPairReferenceCount;

            private int _sameProductPairReferenceCount;
        }
    }

    /// <summary>
    /// Succeeds only when a single root construction is found. On failure it reports several roots
    /// when the product has construction trees, and no root otherwise.
    /// </summary>
    private static bool TryGetSingleRootConstruction(IReadOnlyProduct product,
        [NotNullWhen(returnValue: true)] out IReadOnlyProductInstance? rootConstruction,
        [NotNullWhen(returnValue: false)] out string? errorDescription)
    {
        if (ConstructionNavigation.TryGetRootConstruction(product, out rootConstruction))
        {
            errorDescription = null;
            return true;
        }

        errorDescription = ConstructionNavigation.HasConstructionTrees(product)
            ? Resources.Strings.ProductHasSeveralRootConstructions
            : Resources.Strings.ProductHasNoRootConstructionToReplace;
        return false;
    }

    /// <summary>
    /// Rejects a product that cannot be inserted as a construction, giving that check's reason, and
    /// rejects the old root's own product.
    /// </summary>
    private static bool CanBecomeNewRoot(ProductId oldRootProduct, IReadOnlyProduct newRootConstruction,
        [NotNullWhen(returnValue: false)]
        out string? errorDescription)
    {
        if (!ConstructionInsertions.CanBeInsertedConstruction(newRootConstruction,
                out errorDescription))
        {
            return false;
        }

        if (newRootConstruction.Id == oldRootProduct)
        {
            errorDescription = Resources.Strings.NewRootConstructionIsCurrentRoot;
            return false;
        }

        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Four cases. With no requested placement, a paired old root gives a placement that puts the
    /// pair where the old root stands, and an unpaired old root is an error. With a requested
    /// placement, a paired old root must not move; an unpaired one takes the placement as given.
    /// </summary>
    private static bool TryGetNewRootPlacement(IReadOnlyProductInstance oldRoot, OldTreePairs oldTreePairs,
        Optional<TransformationMatrix> requestedPlacement,
        [NotNullWhen(returnValue: true)] out TransformationMatrix? placement,
        [NotNullWhen(returnValue: false)] out string? errorDescription)
    {
        var isMapped = oldTreePairs.TryGetOldRootPairPlacement(out var pairPlacement);
        if (!requestedPlacement.HasValue)
        {
            if (!isMapped)
            {
                placement = null;
                errorDescription = Resources.Strings.NewRootConstructionPlacementNotSet;
                return false;
            }

            placement = ConstructionPlacements.GetOwnerPlacementPuttingInsertionAt(pairPlacement,
                oldRoot.GetPlacement());
            errorDescription = null;
            return true;
        }

        placement = requestedPlacement.Value;
        // The new root placement combined with the pair's placement inside it must line up with
        // the old root's current placement.
        if (isMapped &&
            !ConstructionPlacements.AlignsWith(placement * pairPlacement, oldRoot.GetPlacement()))
        {
            placement = null;
            errorDescription = Resources.Strings.OldRootConstructionWouldMove;
            return false;
        }

        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Every construction of the old tree, root first, in traversal order.
    /// </summary>
    private static ConstantList<IReadOnlyProductInstance> SelectOldTreeConstructions(
        IReadOnlyProductInstance oldRoot)
    {
        var collector = new OldTreeConstructionsCollector();
        ConstructionNavigation.TraverseConstructionSubtree(oldRoot, ref collector);
        return collector.MoveToConstant();
    }

    private static NewTreePlace GetSamePlace(ProductInstanceId construction, ProductInstanceId oldRoot,
        ProductInstanceId oldRootPlace)
    {
        return NewTreePlace.InNewRoot(
            construction.Rebase(ref oldRoot, ref oldRootPlace));
    }

    /// <summary>
    /// The construction's data object id must be a direct nested instance of the owner; otherwise
    /// the invariant fails.
    /// </summary>
    private static IReadOnlyProductInstance GetInstanceInOwnerProduct(IReadOnlyProduct owner,
        IReadOnlyProductInstance construction)
    {
        Guard.ThrowIf.Invariant.Failed(owner.TryGetDirectNestedInstance(construction.Id.DataObjectId,
                out var instance),
            "The construction is inserted into the product of its owner");
        return instance;
    }

    /// <summary>
    /// Compares only the top object, so every object at any depth inside the old root belongs to
    /// the tree.
    /// </summary>
    private static bool IsInOldRootTree(InstanceId id, RepositoryObjectId oldRootObject)
    {
        return id.TopObjectId.Equals(oldRootObject);
    }

    /// <summary>
    /// Strips one level from the id at each step until an old-tree construction matches. Example:
    /// an object x in construction C in old root R tries R/C/x and then R/C, which is found.
    /// </summary>
    private static bool TryFindNearestOldConstruction<TValue>(
        ConstantDictionary<ProductInstanceId, TValue> oldConstructions,
        RepositoryObjectId oldRootObject, InstanceId id, out ProductInstanceId construction,
        [NotNullWhen(returnValue: true)] out TValue? value)
    {
        construction = ProductInstanceId.Empty;
        value = default!;
        // Ids whose top object is not the old root are rejected before the walk, so the walk
        // always starts inside the old root.
        if (!IsInOldRootTree(id, oldRootObject))
        {
            return false;
        }

        var current = id;
        while (true)
        {
            var currentConstruction = new ProductInstanceId(ref current);
            if (oldConstructions.TryGetValue(currentConstruction, out value))
            {
                construction = currentConstruction;
                return true;
            }

            // The old root is in the dictionary, so the walk must match before the context becomes
            // empty; reaching empty context breaks that invariant.
            Guard.ThrowIf.Invariant.Failed(!current.ContextId.IsEmpty(),
                "The old root is among the old tree constructions");
            current = current.GetBottomInstanceId();
        }
    }

    /// <summary>
    /// Re-expresses a field of a construction as though it lay on the old root, so fields of
    /// different constructions can share one key.
    /// </summary>
    private static InstanceFieldId GetPropertyKey(InstanceFieldId fieldId, ProductInstanceId construction,
        ProductInstanceId oldRoot)
    {
        return fieldId.Rebase(ref construction, ref oldRoot);
    }

    /// <summary>
    /// True when the declared type can hold a List&lt;InstanceId&gt;, for example
    /// List&lt;InstanceId&gt; or IEnumerable&lt;InstanceId&gt;, so a translated list can be written
    /// back into it.
    /// </summary>
    private static bool IsRewritableIdList(Type valueType)
    {
        return valueType.IsAssignableFrom(typeof(List<InstanceId>));
    }

    /// <summary>
    /// Names the product that holds the mapping instance and the old root instance.
    /// </summary>
    private static string DescribeMapping(IRepositoryReadAccess readAccess,
        IReadOnlyProductInstance mappedInstance, IReadOnlyProductInstance oldRoot)
    {
        var productInformation = readAccess.GetProduct(
            mappedInstance.Id.TopObjectId.ModelId,
            ObjectAccessStrategy.InvisibleAllowedButNotDeleted);
        return Resources.Strings.ProductMappedInInsertionOwner(productInformation.GetProductName(),
            oldRoot.GetProductInstanceName());
    }

    /// <summary>
    /// How a reference is used, which decides what happens when its target has no pair.
    /// </summary>
    private enum ReferenceRole
    {
        Binding,
        Mapping,
        ViewCurrentConstruction,
        ViewHiddenConstructions,
        Other,
    }

    /// <summary>
    /// Result of looking up an old-tree id or field among the pairs.
    /// </summary>
    private enum TranslationResult
    {
        NotInOldTree,
        Translated,
        NoPair,
    }
}
