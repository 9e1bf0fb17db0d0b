/*
 * Computes, for each instance met while walking a product's instance tree top-down, the
 * construction-related state that its children inherit: the accumulated placement, the binding
 * owner, a chain of instance-with-tree mappings and the name of the top-level instance. A caller
 * starts from ForTopLevelInstances and passes the current context to ForInstance for each child,
 * which returns a new immutable context. ForInstance sorts each instance into one of three cases:
 * it is itself a construction, it is an instance with its own construction tree, or it is neither.
 * Construction ids written inside nested instances with trees are first translated outward through
 * the mapping chain by TranslateToHostTree. Only then are they looked up in the ConstructionIndex
 * to build display values.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Descriptions;
using Eldeza.Constructions.Reactors.Resources;
using Eldeza.Constructions.RouterProviders;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using InstanceWithConstructionBinding = Eldeza.ModelsRepository.BasicData.Constructions.IConstructionBinding;
using InstanceWithConstructionMapping = Eldeza.ModelsRepository.BasicData.Constructions.IConstructionMapping;
using TransformationMatrix = Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct;

namespace Eldeza.Constructions.Reactors;

// RU: Состояние обхода дерева построений, которое получает каждый ребёнок по наследству от родителя.
#nullable enable
internal sealed record InheritedConstructionContext
{
    // RU: Начальное состояние обхода — все top-level instances графа.
    public static readonly InheritedConstructionContext ForTopLevelInstances = new(
        displayValues: ConstructionDisplayValues.None,
        owner: null,
        innermostMapping: null,
        placement: TransformationMatrix.Identity,
        topInstanceName: string.Empty
    );

    private readonly ConstructionDisplayValues displayValues;
    /// <summary>
    /// Set by the nearest ancestor that has its own binding; that ancestor's binding takes
    /// precedence over every descendant's own binding.
    /// </summary>
    private readonly BoundOwner? owner;
    /// <summary>
    /// Head of a linked list of mappings that starts at the innermost enclosing instance with tree
    /// and continues outward through OwnerMapping.
    /// </summary>
    private readonly InstanceWithTreeMapping? innermostMapping;
    /// <summary>
    /// Accumulated transform from the top-level frame down to this instance.
    /// </summary>
    private readonly TransformationMatrix placement;
    private readonly string topInstanceName;

    private InheritedConstructionContext(
        ConstructionDisplayValues displayValues,
        BoundOwner? owner,
        InstanceWithTreeMapping? innermostMapping,
        TransformationMatrix placement,
        string topInstanceName)
    {
        this.displayValues = displayValues;
        this.owner = owner;
        this.innermostMapping = innermostMapping;
        this.placement = placement;
        this.topInstanceName = topInstanceName;
    }

    public ConstructionDisplayValues DisplayValues => displayValues;

    private BoundOwner? Owner => owner;
    private InstanceWithTreeMapping? InnermostMapping => innermostMapping;
    private TransformationMatrix Placement => placement;
    // RU: Имя самого высокоуровневого instance.
    private string TopInstanceName => topInstanceName;

    // RU: Возвращает контекст текущего instance.
    public InheritedConstructionContext ForInstance(
        ConstructionIndex constructionIndex,
        INamedInstanceWithTransformationDescription instance,
        InstanceWithConstructionBinding binding,
        InstanceWithConstructionMapping mapping)
    {
        Guard.ThrowIf.Argument.IsNull(constructionIndex, nameof(constructionIndex));
        Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
        Guard.ThrowIf.Argument.IsNull(binding, nameof(binding));
        Guard.ThrowIf.Argument.IsNull(mapping, nameof(mapping));

        ProductInstanceId instanceId = instance.Id;
        TransformationMatrix thisPlacement = PlaceInComponent(instance.SpaceGraphicModel);
        // An id with an empty context belongs to a top-level instance, so its own product name
        // becomes the top name for its descendants; deeper instances keep the inherited name.
        string topInstanceName = instanceId.IsContextEmpty ? instance.ProductName.Name : TopInstanceName;

        // The checks run in this order, so an instance that is itself a construction wins over the
        // tree case and the plain case.
        if (constructionIndex.TryGetConstruction(instanceId, out ConstructionIndex.ConstructionEntry ownConstruction))
        {
            return ForConstruction(constructionIndex, instanceId, ownConstruction, thisPlacement, topInstanceName);
        }

        if (constructionIndex.IsInstanceWithTree(instanceId))
        {
            var name = instance.ProductName.Name;
            return ForInstanceWithTree(
                constructionIndex,
                instanceId,
                name,
                mapping.HostConstructionId,
                thisPlacement,
                topInstanceName);
        }

        return ForInstanceWithoutTree(constructionIndex, instance, binding.ConstructionId, thisPlacement, topInstanceName);
    }

    /// <summary>
    /// The parent placement is multiplied by the local transformation; the operand order matters
    /// because matrix products do not commute.
    /// </summary>
    private TransformationMatrix PlaceInComponent(ISpaceGraphicModel spaceGraphicModel) => Placement * spaceGraphicModel.Transformation;

    private InheritedConstructionContext ForConstruction(
        ConstructionIndex constructionIndex,
        ProductInstanceId id,
        ConstructionIndex.ConstructionEntry construction,
        TransformationMatrix placement,
        string topInstanceName)
    {
        ConstructionMappingDisplayValues hostConstructionDisplay;

        // Constructions already in the product construction tree, or whose host cannot be resolved
        // through the mappings, get no display values; the owner and mappings pass through
        // unchanged in both branches.
        if (!construction.IsInProductConstructionTree && TryDescribeHostConstruction(constructionIndex, id, out hostConstructionDisplay))
        {
            return new InheritedConstructionContext(
                ConstructionDisplayValues.ForInstanceWithTree(hostConstructionDisplay),
                Owner,
                InnermostMapping,
                placement,
                topInstanceName);
        }

        return new InheritedConstructionContext(ConstructionDisplayValues.None, Owner, InnermostMapping, placement, topInstanceName);
    }

    private bool TryDescribeHostConstruction(
        ConstructionIndex constructionIndex,
        ProductInstanceId id,
        [MaybeNullWhen(false)] out ConstructionMappingDisplayValues hostConstructionDisplay)
    {
        hostConstructionDisplay = null;

        TranslatedConstruction translated = TranslateToHostTree(constructionIndex, id);

        if (translated.Outcome != TranslationOutcome.Translated)
        {
            return false;
        }

        (ConstructionPath? constructionPath, ProductInstanceId constructionId, _) = DescribeConstruction(constructionIndex, translated);

        // A null path means the translated id is missing from the index; an empty id means the
        // entry lies outside the product construction tree, as DescribeConstruction reports it.
        if (constructionPath is null || constructionId.IsEmpty())
        {
            return false;
        }

        hostConstructionDisplay = ConstructionMappingDisplayValues.Mapped(constructionPath, constructionId);

        return true;
    }

    private InheritedConstructionContext ForInstanceWithTree(
        ConstructionIndex constructionIndex,
        ProductInstanceId id,
        string name,
        ProductInstanceId mappingTarget,
        TransformationMatrix placement,
        string topInstanceName)
    {
        ConstructionMappingDisplayValues targetDisplay = ConstructionMappingDisplayValues.NotMapped;
        ProductInstanceId mappedToId = ProductInstanceId.Empty;

        // With an empty host id or a failed translation, the display stays NotMapped and the
        // replacement id stays empty, which later makes Translate report this instance as
        // unmapped.
        if (!mappingTarget.IsEmpty()
            && TranslateToHostTree(constructionIndex, mappingTarget) is { Outcome: TranslationOutcome.Translated } translated)
        {
            mappedToId = translated.ConstructionId;

            (ConstructionPath? constructionPath, ProductInstanceId constructionId, _) = DescribeConstruction(constructionIndex, translated);

            // A translated id that is missing from the index still produces a mapping, shown as
            // mapped to a removed construction.
            targetDisplay = constructionPath is null
                ? ConstructionMappingDisplayValues.MappedToRemoved()
                : ConstructionMappingDisplayValues.Mapped(constructionPath, constructionId);
        }

        // Pushes this instance onto the mapping chain, so ids written inside it are translated
        // through it before any outer mapping.
        var innermostMapping = new InstanceWithTreeMapping(
            InstanceWithTreeId: id,
            InstanceWithTreeName: name,
            RootReplacementId: mappedToId,
            OwnerMapping: InnermostMapping);

        return new InheritedConstructionContext(
            ConstructionDisplayValues.ForInstanceWithTree(targetDisplay),
            Owner,
            innermostMapping,
            placement,
            topInstanceName);
    }

    private InheritedConstructionContext ForInstanceWithoutTree(
        ConstructionIndex constructionIndex,
        INamedInstanceWithTransformationDescription instance,
        ProductInstanceId ownBinding,
        TransformationMatrix placement,
        string topInstanceName)
    {
        string ownBindingSource;

        // An owner's binding beats the instance's own; the source text only records whether the
        // own binding was absent or overridden, and the level height uses the owner's level plane
        // at this instance's placement.
        if (Owner is not null)
        {
            ownBindingSource = ownBinding.IsEmpty()
                ? Strings.BindingByOwner(Owner.Name)
                : Strings.BindingOverriddenByOwner(Owner.Name);

            ConstructionBindingDisplayValues boundByOwner = DescribeBinding(Owner, ownBindingSource);

            var levelHeight = MeasureLevelHeight(Owner.LevelPlane, placement);

            return new InheritedConstructionContext(
                ConstructionDisplayValues.ForInstanceWithoutTree(boundByOwner, levelHeight, false),
                Owner,
                InnermostMapping,
                placement,
                topInstanceName);
        }

        // With neither an owner nor an own binding, the instance is shown as unbound and its
        // descendants inherit no owner.
        if (ownBinding.IsEmpty())
        {
            return new InheritedConstructionContext(
                ConstructionDisplayValues.NotBound,
                owner: null,
                InnermostMapping,
                placement,
                topInstanceName);
        }

        TranslatedConstruction boundConstruction = TranslateToHostTree(constructionIndex, ownBinding);

        (ConstructionPath? constructionPath, ProductInstanceId constructionId, LevelPlane? levelPlane)
            = DescribeConstruction(constructionIndex, boundConstruction);

        // This instance becomes the owner that its descendants inherit, so their own bindings are
        // overridden by it.
        var constructionOwner = new BoundOwner(
            Name: instance.ProductName.Name,
            ConstructionPath: constructionPath,
            ConstructionId: constructionId,
            LevelPlane: levelPlane);

        bool isWrittenInThisProduct = IsWrittenInThisProduct(constructionIndex, instance.Id, boundConstruction);

        ownBindingSource = GetOwnBindingSource(boundConstruction, isWrittenInThisProduct, topInstanceName);

        ConstructionBindingDisplayValues boundDisplay = DescribeBinding(constructionOwner, ownBindingSource);

        var ownLevelHeight = MeasureLevelHeight(levelPlane, placement);

        // Flags a binding written in this product that targets a construction outside the product
        // construction tree or missing from the index.
        bool pointsToOwnConstructionTree = isWrittenInThisProduct && !IsInProductConstructionTree(constructionIndex, ownBinding);

        return new InheritedConstructionContext(
            ConstructionDisplayValues.ForInstanceWithoutTree(boundDisplay, ownLevelHeight, pointsToOwnConstructionTree),
            constructionOwner,
            InnermostMapping,
            placement,
            topInstanceName);
    }

    private static bool IsWrittenInThisProduct(
        ConstructionIndex constructionIndex,
        ProductInstanceId instanceId,
        TranslatedConstruction boundConstruction)
    {
        // A top-level instance, whose context is empty, always counts as written here.
        if (instanceId.IsContextEmpty)
        {
            return true;
        }

        // A binding that passed through a mapping was written inside an instance with tree.
        if (boundConstruction.SourceMapping is not null)
        {
            return false;
        }

        ProductInstanceId topInstanceId = instanceId.GetTopInstanceId();

        // Otherwise the binding counts as written here if it points outside the top instance, or
        // if the top instance is itself a construction.
        return !boundConstruction.ConstructionId.IsInnerOf(topInstanceId)
               || constructionIndex.TryGetConstruction(topInstanceId, out _);
    }

    private static bool IsInProductConstructionTree(ConstructionIndex constructionIndex, ProductInstanceId constructionId)
    {
        return constructionIndex.TryGetConstruction(constructionId, out ConstructionIndex.ConstructionEntry entry)
            && entry.IsInProductConstructionTree;
    }

    private static Meter? MeasureLevelHeight(LevelPlane? levelPlane, TransformationMatrix placement)
    {
        // The height is measured at the translation part of the accumulated placement; a missing
        // level plane gives null.
        return levelPlane is null ? null : levelPlane.HeightOf(placement.Translation);
    }

    private TranslatedConstruction TranslateToHostTree(ConstructionIndex constructionIndex, ProductInstanceId writtenConstructionId)
    {
        ProductInstanceId constructionId = writtenConstructionId;
        InstanceWithTreeMapping? sourceMapping = null;

        // Walks from the innermost mapping outward; a mapping applies only if the current id lies
        // inside its instance with tree, and an id translated by an inner mapping is the one
        // tested against the outer ones.
        for (InstanceWithTreeMapping? mapping = InnermostMapping; mapping is not null; mapping = mapping.OwnerMapping)
        {
            if (!constructionId.IsInnerOf(mapping.InstanceWithTreeId))
            {
                continue;
            }

            TranslationOutcome outcome = mapping.Translate(constructionIndex, constructionId, out ProductInstanceId translatedId);

            if (outcome != TranslationOutcome.Translated)
            {
                // The first failed step ends the walk and returns the id as it stood before that
                // step, together with the failing mapping.
                return new TranslatedConstruction(constructionId, mapping, outcome);
            }

            constructionId = translatedId;
            // Keeps the innermost mapping that translated; if no mapping applied, the result is
            // Translated with a null source and the id unchanged.
            sourceMapping ??= mapping;
        }

        return new TranslatedConstruction(constructionId, sourceMapping, TranslationOutcome.Translated);
    }

    private static (ConstructionPath?, ProductInstanceId, LevelPlane?) DescribeConstruction(
        ConstructionIndex constructionIndex,
        TranslatedConstruction construction)
    {
        if (!constructionIndex.TryGetConstruction(construction.ConstructionId, out ConstructionIndex.ConstructionEntry entry))
        {
            return (null, ProductInstanceId.Empty, null);
        }

        // The id is kept only for entries in the product construction tree; callers treat an empty
        // id as meaning the entry lies outside it.
        ProductInstanceId constructionId = entry.IsInProductConstructionTree ? construction.ConstructionId : ProductInstanceId.Empty;
        LevelPlane? levelPlane = entry.TryGetLevelPlane(out var foundLevelPlane) ? foundLevelPlane : null;

        return (entry.Path, constructionId, levelPlane);
    }

    private static ConstructionBindingDisplayValues DescribeBinding(
        BoundOwner boundOwner,
        string bindingSource)
    {
        // A null path, which DescribeConstruction returns for ids missing from the index, is shown
        // as bound to a removed construction.
        if (boundOwner.ConstructionPath is not null)
        {
            return ConstructionBindingDisplayValues.Bound(
                boundOwner.ConstructionPath,
                bindingSource,
                boundOwner.ConstructionId);
        }

        return ConstructionBindingDisplayValues.BoundToRemoved(bindingSource);
    }

    private static string GetOwnBindingSource(
        TranslatedConstruction boundConstruction,
        bool isWrittenInThisProduct,
        string topInstanceName)
    {
        if (isWrittenInThisProduct)
        {
            return Strings.BindingWrittenInThisProduct;
        }

        if (boundConstruction.SourceMapping is null)
        {
            return Strings.BindingWrittenInInsertedProduct(topInstanceName);
        }

        string mappedInstanceName = boundConstruction.SourceMapping.InstanceWithTreeName;

        // StoppedAtRemovedConstruction shares the mapped-instance text; any other outcome value
        // throws.
        return boundConstruction.Outcome switch
        {
            TranslationOutcome.Translated or TranslationOutcome.StoppedAtRemovedConstruction
                => Strings.BindingWrittenInMappedInstance(mappedInstanceName),
            TranslationOutcome.StoppedAtUnmappedInstance
                => Strings.BindingWrittenInUnmappedInstance(mappedInstanceName),
            _ => throw new InvalidEnumArgumentException(
                nameof(boundConstruction),
                (int)boundConstruction.Outcome,
                typeof(TranslationOutcome))
        };
    }

    // RU: Результат трансляции построения.
    private enum TranslationOutcome
    {
        Translated,

        /// <summary>
        /// Returned when the enclosing instance with tree has no replacement, or when its
        /// replacement root comes from another product.
        /// </summary>
        StoppedAtUnmappedInstance,

        /// <summary>
        /// Returned when the root construction inside the instance with tree is missing from the
        /// index.
        /// </summary>
        StoppedAtRemovedConstruction
    }

    /// <summary>
    /// Node of the mapping chain; OwnerMapping links to the next enclosing instance with tree, or
    /// is null at the outermost one.
    /// </summary>
    private sealed record InstanceWithTreeMapping(
        ProductInstanceId InstanceWithTreeId,
        string InstanceWithTreeName,
        ProductInstanceId RootReplacementId,
        InstanceWithTreeMapping? OwnerMapping)
    {
        public TranslationOutcome Translate(
            ConstructionIndex constructionIndex,
            ProductInstanceId constructionId,
            out ProductInstanceId translatedId)
        {
            Guard.ThrowIf.Argument.IsNull(constructionIndex, nameof(constructionIndex));

            translatedId = constructionId;

            // An instance with tree whose host id was empty or untranslatable has no replacement,
            // so ids inside it cannot be translated.
            if (RootReplacementId.IsEmpty())
            {
                return TranslationOutcome.StoppedAtUnmappedInstance;
            }

            // When the replacement is not in the index, the whole id is replaced by the
            // replacement id without rebasing.
            if (!constructionIndex.TryGetConstruction(RootReplacementId, out ConstructionIndex.ConstructionEntry replacementRoot))
            {
                translatedId = RootReplacementId;
                return TranslationOutcome.Translated;
            }

            ProductInstanceId rootConstructionId = GetRootConstructionInInstance(constructionId);

            if (!constructionIndex.TryGetConstruction(rootConstructionId, out ConstructionIndex.ConstructionEntry rootConstruction))
            {
                return TranslationOutcome.StoppedAtRemovedConstruction;
            }

            // Rebasing is attempted only when the replacement root and the original root belong to
            // the same product.
            if (replacementRoot.Product != rootConstruction.Product)
            {
                return TranslationOutcome.StoppedAtUnmappedInstance;
            }

            translatedId = constructionId.Rebase(rootConstructionId, RootReplacementId);

            return TranslationOutcome.Translated;
        }

        private ProductInstanceId GetRootConstructionInInstance(ProductInstanceId constructionId)
        {
            // The construction's context length minus the instance's context length minus one; for
            // example, context lengths 5 and 2 give 2.
            int rootLocalIdLength = constructionId.ContextId.Length - InstanceWithTreeId.ContextId.Length - 1;

            // Combines that root path element with the instance's own id as its context, naming
            // the root construction inside the instance.
            return new ProductInstanceId(
                constructionId.AsUntyped().GetRootPathElement(rootLocalIdLength),
                InstanceWithTreeId.ToContextId());
        }
    }

    /// <summary>
    /// ConstructionId is the id reached so far; SourceMapping is the innermost mapping that
    /// translated it or the one that failed, and it is null when no mapping applied.
    /// </summary>
    private readonly record struct TranslatedConstruction(
        ProductInstanceId ConstructionId,
        InstanceWithTreeMapping? SourceMapping,
        TranslationOutcome Outcome);

    private sealed record BoundOwner(
        string Name,
        ConstructionPath? ConstructionPath,
        ProductInstanceId ConstructionId,
        LevelPlane? LevelPlane);
}
