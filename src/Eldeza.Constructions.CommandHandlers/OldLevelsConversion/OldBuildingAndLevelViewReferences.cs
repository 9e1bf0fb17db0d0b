/*
 * Moves references that a product's model views hold to old instances onto the constructions that
 * replaced them, and records in the conversion summary what could not be moved. For each model
 * view, user-defined layers are retargeted to the matching construction, view template exclusions
 * for leaders and graphic symbols are retargeted or dropped as duplicates, and leaders, template
 * leaders and graphic symbols that still point at a replaced instance are only reported. Layer
 * transfer needs the full list of old instances per construction, which a private helper builds
 * lazily, per model and instance context, from the converted constructions. Each summary entry
 * names the product and the view.
 */
#nullable enable

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

/// <summary>
/// Works on the product in place: layer and exclusion families are edited or removed directly in
/// each view.
/// </summary>
internal static class OldBuildingAndLevelViewReferences
{
    internal static void TransferReferencesAndReportNotTransferred(
        IProduct product,
        ConvertedConstructions constructions,
        ConversionSummary summary)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(constructions);
        Guard.ThrowIf.Argument.IsNull(summary);

        // With no replacements no view can reference a replaced instance, so the views are not
        // walked at all.
        if (constructions.OldInstanceReplacements.Count == 0)
            return;

        var readOnlyProduct
            = product.AsReadOnly();
        // Created once and shared by all views, so the construction index it builds lazily is
        // reused across views.
        var replaceInstancesByConstruction
            = new InstancesReplacedByConstruction(
                readOnlyProduct, constructions);

        foreach (var view in product.ModelViews)
        {
            TransferUserDefinedLayersAndReport(
                view, readOnlyProduct, constructions,
                replaceInstancesByConstruction, summary);
            // Runs after the layer transfer and before the exclusion transfer; it only reads the
            // view and writes summary entries.
            ReportNotTransferredReferences(
                view.AsReadOnly(), readOnlyProduct, constructions, summary);
            TransferViewTemplateExclusionsAndReport(
                view, readOnlyProduct, constructions, summary);
        }
    }

    /// <summary>
    /// Adds at most one summary entry of each kind per view, even when several layers are affected.
    /// </summary>
    private static void TransferUserDefinedLayersAndReport(
        IProductView view,
        IReadOnlyProduct product,
        ConvertedConstructions constructions,
        InstancesReplacedByConstruction replacedInstancesByConstruction,
        ConversionSummary summary)
    {
        // Returns null when no layer on this view points at an instance that has a construction in
        // its place.
        var replacedInstancesOnLayers
            = SelectReplacedInstancesOnLayers(
                view, product, constructions,
                out var haveLayersNotTransferred);
        var haveLayersDiffered = false;
        var hasLayerOverNestedConstructions = false;

        // Layers are only touched when at least one sits on an instance with a construction in its
        // place.
        if (replacedInstancesOnLayers != null)
        {
            TransferLayersToConstructions(
                view, replacedInstancesOnLayers.ToReadOnly(),
                product, replacedInstancesByConstruction,
                out haveLayersDiffered, out hasLayerOverNestedConstructions);
        }

        var viewName = view.AsReadOnly().GetViewName();

        if (haveLayersDiffered)
        {
            summary.Add(
                Strings.UserDefinedLayersDifferFromReplacedOldBuildingsAndLevels,
                product, viewName);
        }
        if (haveLayersNotTransferred)
        {
            summary.Add(
                Strings.UserDefinedLayersOfOldBuildingsAndLevelsNotTransferred,
                product, viewName);
        }
        if (hasLayerOverNestedConstructions)
        {
            summary.Add(
                Strings.UserDefinedLayerOfOldBuildingOrLevelCoversNestedConstructions,
                product, viewName);
        }
    }

    /// <summary>
    /// Pairs each layer's old instance with its construction; layers on replaced instances that
    /// have no construction only raise the out flag.
    /// </summary>
    private static List<(ProductInstanceId OldInstance, ProductInstanceId Construction)>?
        SelectReplacedInstancesOnLayers(
        IProductView view,
        IReadOnlyProduct product,
        ConvertedConstructions constructions,
        out bool haveLayersNotTransferred)
    {
        haveLayersNotTransferred = false;
        // Allocated on first match, so null tells the caller that nothing needs transferring.
        List<(ProductInstanceId OldInstance, ProductInstanceId Construction)>? replacedInstancesOnLayers = null;

        foreach (var layer in view.GetPredefinedFacades<IProductInstanceUserDefinedLayer>())
        {
            if (constructions.TryFindConstructionInPlaceOf(
                product, layer.ProductInstanceId, out var construction))
            {
                if (replacedInstancesOnLayers == null)
                    replacedInstancesOnLayers = [];

                replacedInstancesOnLayers.Add(
                    (layer.ProductInstanceId, construction));
            }
            else if (constructions.IsReplacedInstanceOf(
                product, layer.ProductInstanceId))
            {
                haveLayersNotTransferred = true;
            }
        }
        return replacedInstancesOnLayers;
    }

    /// <summary>
    /// Handles each construction once, comparing layer names across every old instance it replaced,
    /// not just the one found on a layer.
    /// </summary>
    private static void TransferLayersToConstructions(
        IProductView view,
        ReadOnlyList<(ProductInstanceId OldInstance, ProductInstanceId Construction)> replacedInstancesOnLayers,
        IReadOnlyProduct product,
        InstancesReplacedByConstruction replacedInstancesByConstruction,
        out bool haveLayersDiffered,
        out bool hasLayerOverNestedConstructions)
    {
        haveLayersDiffered = false;
        hasLayerOverNestedConstructions = false;

        // Maps instance id to its layer family; TryAdd keeps the first layer when an instance has
        // several, and later ones are ignored.
        var layerByInstance
            = new Dictionary<ProductInstanceId, ViewPredefinedFamily<IProductInstanceUserDefinedLayer>>();

        foreach (var predefinedLayer
            in view.GetPredefinedFamilies<IProductInstanceUserDefinedLayer>())
        {
            layerByInstance.TryAdd(
                predefinedLayer.Facade().ProductInstanceId, predefinedLayer);
        }

        var constructionsOfTransferredLayers
            = new HashSet<ProductInstanceId>();

        foreach (var (oldInstanceId, constructionId)
            in replacedInstancesOnLayers)
        {
            // Several old instances on layers can map to one construction; only the first pair
            // reaches the transfer, because the index already yields every old instance of that
            // construction.
            if (constructionsOfTransferredLayers.Add(constructionId))
            {
                // Passes the layer's old instance so the index can be built in that instance's
                // model and context if needed.
                var existingInstancesWithOldInstanceId
                    = replacedInstancesByConstruction.Get(
                    constructionId, oldInstanceId);
                TransferLayerToConstruction(
                    constructionId, existingInstancesWithOldInstanceId, layerByInstance,
                    out var layerDiffered, out var overNestedConstructions);

                haveLayersDiffered |= layerDiffered;
                // The second out value is true only when a layer was moved onto the construction,
                // so this flags a moved layer that now also spans the construction's nested
                // instances.
                hasLayerOverNestedConstructions |=
                    overNestedConstructions && HasNestedConstructions(
                        product, constructionId);
            }
        }
    }

    /// <summary>
    /// Moves at most one layer and reports whether the old instances and the construction disagree
    /// on a layer name. Needs a non-empty list; the index orders it so the instance to take values
    /// from comes first.
    /// </summary>
    private static void TransferLayerToConstruction(
        ProductInstanceId constructionId,
        ReadOnlyList<ProductInstanceId> replacedInstances,
        ReadOnlyDictionary<ProductInstanceId, ViewPredefinedFamily<IProductInstanceUserDefinedLayer>> layerByInstance,
        out bool haveLayersDiffered,
        out bool isLayerTransferred)
    {
        var hasConstructionLayer
            = layerByInstance.TryGetValue(
                constructionId, out var constructionLayer);
        // The first replaced instance is the one whose layer is moved when the construction has
        // none of its own.
        var hasFirstReplacedInstanceLayer
            = layerByInstance.TryGetValue(
                replacedInstances[0], out var replacedInstanceLayer);
        // Reference name: the construction's own layer wins; otherwise the first old instance's
        // layer; null when neither has one.
        string? layerName = null;

        if (hasConstructionLayer)
        {
            layerName = constructionLayer.Facade().LayerName;
        }
        else if (hasFirstReplacedInstanceLayer)
        {
            layerName = replacedInstanceLayer.Facade().LayerName;
        }

        haveLayersDiffered = false;

        foreach (var instance in replacedInstances)
        {
            var hasLayer = layerByInstance.TryGetValue(
                instance, out var layer);

            // An old instance without a layer is fine when the construction has a layer; otherwise
            // names are compared case-insensitively, with null equal to null. Example:
            // construction without a layer, old instances A on "Walls" and B on none; the
            // reference is "Walls", A matches, B compares null to "Walls" and sets the flag.
            if ((!hasLayer && hasConstructionLayer) ||
                string.Equals(
                hasLayer ? layer.Facade().LayerName : null,
                layerName, StringComparison.OrdinalIgnoreCase))
                continue;

            haveLayersDiffered = true;
            // One mismatch is enough to report; the rest are not checked.
            break;
        }

        // A construction that already has a layer keeps it; the old instances' layers stay where
        // they are.
        isLayerTransferred
            = !hasConstructionLayer && hasFirstReplacedInstanceLayer;

        if (isLayerTransferred)
        {
            // Retargets the existing layer family instead of creating a new one, so the layer
            // keeps its settings.
            replacedInstanceLayer.EditableFacade().SetProperty(
                layer => layer.ProductInstanceId, constructionId);
        }
    }

    /// <summary>
    /// True when the construction's own product holds at least one nested instance; only the first
    /// element is read.
    /// </summary>
    private static bool HasNestedConstructions(
        IReadOnlyProduct product,
        ProductInstanceId constructionId)
    {
        // Throws if the construction id cannot be resolved in the product, since a construction
        // found for an old instance is expected to be nested there.
        Guard.ThrowIf.Invariant.Failed(
            product.TryGetNestedInstance(constructionId, out var construction),
            "The construction in place of an old instance is nested in the product");

        using var nestedInstancesEnumerator
            = construction!.Product.NestedInstances.GetEnumerator();

        return nestedInstancesEnumerator.MoveNext();
    }

    private static void TransferViewTemplateExclusionsAndReport(
        IProductView view,
        IReadOnlyProduct product,
        ConvertedConstructions constructions,
        ConversionSummary summary)
    {
        // The non-short-circuit `|` makes both exclusion kinds transfer even when the first
        // reports a failure.
        if (TransferViewTemplateExclusions<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>(
            view, product, constructions)
            |
            TransferViewTemplateExclusions<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>(
            view, product, constructions))
        {
            summary.Add(
                Strings.ViewTemplateExclusionsOfOldBuildingsAndLevelsNotTransferred,
                product, view.AsReadOnly().GetViewName());
        }
    }

    /// <summary>
    /// Returns true when an exclusion sits on a replaced instance that has no construction in its
    /// place; such exclusions are left unchanged.
    /// </summary>
    private static bool TransferViewTemplateExclusions<TExclusion>(
        IProductView view,
        IReadOnlyProduct product,
        ConvertedConstructions constructions)
        where TExclusion : class,
        IProductInstanceExcludeFromApplyingFamilyByViewTemplate
    {
        List<(
            ViewPredefinedFamily<TExclusion> ExclusionFamily, ProductInstanceId ConstructionId
        )>?
        familiesExcludingInstancesReplacedByConstructions = null;
        var haveExclusionsOnInstancesNotReplacedByConstructions = false;

        // First pass only reads: it collects exclusions to retarget so the view is not changed
        // while its families are enumerated.
        foreach (var exclusion in view.GetPredefinedFamilies<TExclusion>())
        {
            var excludedInstanceId = exclusion.Facade().ProductInstanceId;

            if (constructions.TryFindConstructionInPlaceOf(
                product, excludedInstanceId, out var constructionId))
            {
                if (familiesExcludingInstancesReplacedByConstructions == null)
                    familiesExcludingInstancesReplacedByConstructions = [];

                familiesExcludingInstancesReplacedByConstructions.Add(
                    (exclusion, constructionId));
            }
            else if (constructions.IsReplacedInstanceOf(
                product, excludedInstanceId))
            {
                haveExclusionsOnInstancesNotReplacedByConstructions = true;
            }
        }

        // Nothing to retarget, so the view stays untouched and only the flag is returned.
        if (familiesExcludingInstancesReplacedByConstructions == null)
            return haveExclusionsOnInstancesNotReplacedByConstructions;

        // Starts with every instance the view already excludes, so a construction that already has
        // an exclusion gets no second one.
        var constructionsExcludedFromApplying = new HashSet<ProductInstanceId>();

        foreach (var exclusions in view.GetPredefinedFacades<TExclusion>())
        {
            constructionsExcludedFromApplying.Add(exclusions.ProductInstanceId);
        }

        foreach (var (exclusions, constructionId)
            in familiesExcludingInstancesReplacedByConstructions)
        {
            // Example: old instances A and B both replaced by C, each excluded. A's exclusion
            // becomes C's; B's finds C already in the set and is removed. If C was excluded
            // beforehand, both are removed.
            if (constructionsExcludedFromApplying.Add(constructionId))
            {
                exclusions.EditableFacade().SetProperty(
                    family => family.ProductInstanceId, constructionId);
            }
            else
            {
                view.RemoveFamily(exclusions.Id);
            }
        }

        return haveExclusionsOnInstancesNotReplacedByConstructions;
    }

    /// <summary>
    /// These reference kinds are never moved; each kind found on a replaced instance adds one
    /// summary entry for the view.
    /// </summary>
    private static void ReportNotTransferredReferences(
        IReadOnlyProductView view,
        IReadOnlyProduct product,
        ConvertedConstructions constructions,
        ConversionSummary summary)
    {
        if (RefersToReplacedInstance<ILeaderBase>(
            view, leader => leader.IdOfBoundProductInstance, product, constructions))
        {
            summary.Add(
                Strings.LeadersOfOldBuildingsAndLevelsNotTransferred,
                product, view.GetViewName());
        }

        if (RefersToReplacedInstance<ITemplateLeaderReference>(
            view, template => template.ProductInstanceId, product, constructions))
        {
            summary.Add(
                Strings.TemplateLeadersOfOldBuildingsAndLevelsNotTransferred,
                product, view.GetViewName());
        }

        if (RefersToReplacedInstance<IGraphicSymbol>(
            view, item => item.HiddenObjectId, product, constructions))
        {
            summary.Add(
                Strings.GraphicSymbolsOfOldBuildingsAndLevelsNotTransferred,
                product, view.GetViewName());
        }
    }

    /// <summary>
    /// Stops at the first facade whose id, read through the given selector, names a replaced
    /// instance.
    /// </summary>
    private static bool RefersToReplacedInstance<TFamily>(
        IReadOnlyProductView view,
        Func<TFamily, ProductInstanceId> readInstanceId,
        IReadOnlyProduct product,
        ConvertedConstructions constructions)
        where TFamily : class, IPredefinedFamilyFacade
    {
        foreach (var family in view.GetPredefinedFacades<TFamily>())
        {
            if (constructions.IsReplacedInstanceOf(
                product, readInstanceId(family)))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Lazy index from construction id to the old instance ids it replaced, in the context of the
    /// instance that triggered indexing.
    /// </summary>
    private sealed class InstancesReplacedByConstruction
    {
        private readonly IReadOnlyProduct _product;
        private readonly ConvertedConstructions _constructions;
        /// <summary>
        /// Each list is filled in order: the instances to take values from first, then the rest.
        /// </summary>
        private readonly Dictionary<ProductInstanceId, List<ProductInstanceId>> _replacedInstancesByConstruction = [];

        internal InstancesReplacedByConstruction(
            IReadOnlyProduct product,
            ConvertedConstructions constructions)
        {
            Guard.ThrowIf.Argument.IsNull(product);
            Guard.ThrowIf.Argument.IsNull(constructions);

            _product = product;
            _constructions = constructions;
        }

        /// <summary>
        /// Returns every old instance that the construction replaced; the list is not empty, since
        /// it is created only together with its first entry.
        /// </summary>
        internal ReadOnlyList<ProductInstanceId> Get(
            ProductInstanceId constructionId,
            ProductInstanceId replacedInstanceOnLayer)
        {
            if (!_replacedInstancesByConstruction.TryGetValue(
                constructionId, out var replacedInstances))
            {
                // Builds the index for the whole model and context of this instance, so later
                // constructions from the same context are found without rebuilding.
                IndexInContextOf(replacedInstanceOnLayer);

                // The replacement that maps the given instance to this construction is in that
                // model and context, so the construction must be indexed now; otherwise this
                // throws.
                Guard.ThrowIf.Invariant.Failed(
                    _replacedInstancesByConstruction.TryGetValue(
                        constructionId, out replacedInstances),
                    "The construction is indexed with its replaced instance");
            }

            return replacedInstances!.ToReadOnly();
        }

        /// <summary>
        /// Two passes over the same replacements keep instances to take values from ahead of the
        /// others in each construction's list, so they are the ones read at position zero by the
        /// layer transfer.
        /// </summary>
        private void IndexInContextOf(ProductInstanceId replacedInstance)
        {
            // Only replacements owned by the same model as the replaced instance are indexed.
            var modelId = replacedInstance.DataObjectId.ModelId;

            foreach (var replacement in _constructions.OldInstanceReplacements)
            {
                if (replacement.Owner.Id.ModelId != modelId
                    || !_constructions.IsOldInstanceToTakeValuesFrom(
                    replacement.OldInstance.Id))
                    continue;

                Add(replacement, replacedInstance.ContextId);
            }
            // Second pass: the complement of the first filter, so every replacement of the model
            // is visited once.
            foreach (var replacement in _constructions.OldInstanceReplacements)
            {
                if (replacement.Owner.Id.ModelId != modelId
                    || _constructions.IsOldInstanceToTakeValuesFrom(
                    replacement.OldInstance.Id))
                    continue;

                Add(replacement, replacedInstance.ContextId);
            }
        }

        /// <summary>
        /// Skips replacements with no construction in place of the old instance in this context.
        /// </summary>
        private void Add(
            ConvertedConstructions.OldInstanceReplacement replacement,
            InstanceContextId context)
        {
            var oldInstanceProp
                = replacement.OldInstance.Id;
            // Puts the old instance into the context of the instance on the layer; an empty
            // context leaves the id as is.
            var oldInstance
                = context.IsEmpty() ? oldInstanceProp : oldInstanceProp.AppendToTop(context);

            if (!_constructions.TryFindConstructionInPlaceOf(
                _product, oldInstance, out var construction))
                return;

            // Creates the list on first use for a construction and appends to it afterwards.
            if (!_replacedInstancesByConstruction.TryGetValue(
                construction, out var replacedInstances))
            {
                replacedInstances = [];
                _replacedInstancesByConstruction.Add(construction, replacedInstances);
            }
            replacedInstances.Add(oldInstance);
        }
    }
}
