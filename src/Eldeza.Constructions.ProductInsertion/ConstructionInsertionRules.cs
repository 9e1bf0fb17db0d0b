/*
 * Holds the construction rules shared by insertion validation, clone checks and post-insertion
 * changes. An instance whose product has a root construction is mapped to a host construction,
 * while other instances are bound to one. The checks report failure as false plus an error or
 * warning text. The mutating path throws InvalidOperationException instead, so a failure that
 * validation did not catch surfaces as an exception.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.StringFormatUtils;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.CloningPreprocessing;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ProductInsertion.Resources;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.Constructions.ProductInsertion;

internal static class ConstructionInsertionRules
{
    internal static bool CanInsert(
        IReadOnlyProduct destinationProduct,
        IReadOnlyProduct productToInsert,
        InsertionDetails details,
        [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(productToInsert);
        Guard.ThrowIf.Argument.IsNull(details);

        // A product containing construction families counts as a construction and goes through its
        // own rule set.
        if (((IReadOnlyProductInstanceComposition)productToInsert).ContainsPredefinedFamilies<IConstruction>())
        {
            return CanInsertConstruction(destinationProduct, productToInsert, details, out errorDescription);
        }

        if (!details.TryGet<ConstructionInsertionTarget>(out var target))
        {
            errorDescription = null;
            return true;
        }

        // A product with its own root construction must be mappable to the target within the host.
        // Any other product only needs the target to lie in the destination's construction tree.
        if (ConstructionNavigation.TryGetRootConstruction(
                productToInsert,
                out _))
        {
            return ConstructionMappings.CanMapToHostConstruction(
                destinationProduct,
                productToInsert,
                target.ConstructionId,
                out errorDescription);
        }

        return ConstructionBindings.IsConstructionInHostTree(
            destinationProduct,
            target.ConstructionId,
            out errorDescription);
    }

    internal static bool CanClone(
        IReadOnlyProductInstance cloneSource,
        InsertionDetails details,
        IRepositoryReadAccess readAccess,
        ICloneCandidates cloneCandidates,
        [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(cloneSource);
        Guard.ThrowIf.Argument.IsNull(details);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(cloneCandidates);

        // A clone source whose product has no root construction always passes here. A binding it
        // would lose is reported by TryDescribeBindingLostInCopy instead.
        if (!ConstructionNavigation.TryGetRootConstruction(
                cloneSource.Product,
                out _))
        {
            errorDescription = null;
            return true;
        }

        // When the mapped root construction is not part of the same clone command, the copy needs
        // an explicit insertion target.
        if (!TryGetRootConstructionInCommand(
                cloneSource,
                readAccess,
                cloneCandidates,
                out var rootConstruction))
        {
            return RequireInsertionTarget(details, out errorDescription);
        }

        // From here on, the root construction is itself a clone candidate, so an explicit target
        // would conflict with the mapping carried in the copy. The root must also be clonable,
        // otherwise the error names both instances.
        if (details.TryGet<ConstructionInsertionTarget>(out _))
        {
            errorDescription = Strings.InsertionTargetConflictsWithMappingWithinCopy;
            return false;
        }

        if (cloneCandidates.CanBeCloned(rootConstruction))
        {
            errorDescription = null;
            return true;
        }

        errorDescription = Strings.InstanceWithTreeRequiresCopiedRootConstruction(
            cloneSource.GetProductInstanceName(),
            rootConstruction.GetProductInstanceName());
        return false;
    }

    internal static void BindOrMapToConstruction(
        IProduct destinationProduct,
        IProductInstance insertedInstance,
        ProductInstanceId constructionId)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(insertedInstance);

        // The choice between map and bind uses the same test as CanInsert: whether the inserted
        // product has a root construction.
        if (ConstructionNavigation.TryGetRootConstruction(
                insertedInstance.Product.AsReadOnly(),
                out _))
        {
            Map(destinationProduct, insertedInstance, constructionId);
        }
        else
        {
            Bind(destinationProduct, insertedInstance, constructionId);
        }
    }

    /// <summary>
    /// A construction itself cannot be given a target. Only the destination's general acceptance of
    /// the construction is checked.
    /// </summary>
    private static bool CanInsertConstruction(
        IReadOnlyProduct destinationProduct,
        IReadOnlyProduct constructionToInsert,
        InsertionDetails details,
        [NotNullWhen(false)] out string? errorDescription)
    {
        if (details.TryGet<ConstructionInsertionTarget>(out _))
        {
            errorDescription = Strings.ConstructionCannotHaveInsertionTarget;
            return false;
        }

        return ConstructionInsertions.CanAddConstruction(
            destinationProduct,
            constructionToInsert,
            out errorDescription);
    }

    private static bool RequireInsertionTarget(
        InsertionDetails details,
        [NotNullWhen(false)] out string? errorDescription)
    {
        if (details.TryGet<ConstructionInsertionTarget>(out _))
        {
            errorDescription = null;
            return true;
        }

        errorDescription = Strings.InsertionRequiresMapping;
        return false;
    }

    /// <summary>
    /// Returns true with a warning only for a source that has no root construction and no target,
    /// and whose bound construction's top instance exists, is among the candidates, but cannot be
    /// cloned. Every other case yields false with a null warning. Example: source bound to C, C is
    /// a candidate, and CanBeCloned(C) is false, so the warning names the source and C.
    /// </summary>
    internal static bool TryDescribeBindingLostInCopy(
        IReadOnlyProductInstance cloneSource,
        InsertionDetails details,
        IRepositoryReadAccess readAccess,
        ICloneCandidates cloneCandidates,
        [NotNullWhen(true)] out string? warning)
    {
        Guard.ThrowIf.Argument.IsNull(cloneSource);
        Guard.ThrowIf.Argument.IsNull(details);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(cloneCandidates);

        warning = null;

        if (ConstructionNavigation.TryGetRootConstruction(
                cloneSource.Product,
                out _))
        {
            return false;
        }

        if (details.TryGet<ConstructionInsertionTarget>(out _))
        {
            return false;
        }

        if (!ConstructionTreeObjects.TryGetConstructionFromBinding(
                cloneSource,
                out var constructionId))
        {
            return false;
        }

        if (!readAccess.TryGetProductInstance(constructionId.GetTopInstanceId(), out var boundInstance))
        {
            return false;
        }

        if (!cloneCandidates.Contains(boundInstance) ||
            cloneCandidates.CanBeCloned(boundInstance))
        {
            return false;
        }

        warning = Strings.NestedObjectCopiedWithoutBinding(
            cloneSource.GetProductInstanceName(),
            Strings.BoundConstructionNotCopied(boundInstance.GetProductInstanceName()));
        return true;
    }

    /// <summary>
    /// Succeeds only when the source is mapped, the mapped construction's top instance exists, and
    /// that instance is among the clone candidates.
    /// </summary>
    private static bool TryGetRootConstructionInCommand(
        IReadOnlyProductInstance cloneSource,
        IRepositoryReadAccess readAccess,
        ICloneCandidates cloneCandidates,
        [NotNullWhen(true)] out IReadOnlyProductInstance? rootConstruction)
    {
        if (!ConstructionMappings.TryGetConstructionFromMapping(
                cloneSource,
                out var constructionId))
        {
            rootConstruction = null;
            return false;
        }

        if (!readAccess.TryGetProductInstance(constructionId.GetTopInstanceId(), out rootConstruction))
        {
            return false;
        }

        return cloneCandidates.Contains(rootConstruction);
    }

    private static void Map(
        IProduct destinationProduct,
        IProductInstance instance,
        ProductInstanceId constructionId)
    {
        if (!ConstructionMappings.TryMapToHostConstruction(
                destinationProduct,
                instance,
                constructionId,
                out var error))
        {
            throw new InvalidOperationException(error);
        }
    }

    private static void Bind(
        IProduct destinationProduct,
        IProductInstance instance,
        ProductInstanceId constructionId)
    {
        if (!ConstructionBindings.TryBindToConstruction(
                destinationProduct,
                instance,
                constructionId,
                out var error))
        {
            throw new InvalidOperationException(error);
        }

        // Runs only after a successful bind, since a failed bind has already thrown. Map has no
        // matching step.
        ClearNestedBindingsWrittenInHost(instance);
    }

    private static void ClearNestedBindingsWrittenInHost(IProductInstance boundInstance)
    {
        // Host-written nested bindings are cleared only for an instance whose id has an empty
        // context. A nested binding whose instance is not found under the bound instance is
        // skipped.
        if (!boundInstance.Id.IsContextEmpty)
        {
            return;
        }

        foreach (var nested in ConstructionBindings.SelectNestedBindingsWrittenInHost(
                     boundInstance.AsReadOnly()))
        {
            if (boundInstance.TryGetNestedInstance(
                    nested.BoundInstance.Id,
                    out var nestedInstance))
            {
                ConstructionBindings.ClearBindingWrittenInCurrentContext(nestedInstance);
            }
        }
    }
}
