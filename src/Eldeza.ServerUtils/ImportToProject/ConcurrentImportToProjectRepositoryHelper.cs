/*
 * Imports root objects from an external read-only repository into a destination repository, reads
 * data from such a repository, and checks for import conflicts. The overloads that take a path
 * first open the repository under a nested lifetime created for that call, then hand the resulting
 * descriptor to the descriptor overloads. The nested lifetime is disposed when the call returns.
 * The descriptor overloads resolve the repository through the shared storage, open a read
 * connection, run the caller's selector, and then, for imports, apply the chosen ImportStrategy to
 * each selected object through the cloner. Conflict checking walks each selected object's
 * references and builds product-only trees, with each product marked by whether a live copy of it,
 * a deprecated copy, or no copy exists in the destination.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Cloning.Data;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ImportToProject;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentImportToProjectRepositoryHelper : IConcurrentImportToProjectRepositoryHelper
{
    /// <summary>
    /// Parent lifetime from which each path-based call creates a nested lifetime to open the
    /// repository in.
    /// </summary>
    private readonly ILifetime _lifetime;
    private readonly ICloner _cloner;
    /// <summary>
    /// Opens repositories by path and resolves descriptors to read-access repositories; every read
    /// and import below goes through it.
    /// </summary>
    private readonly IConcurrentExternalRepositoryStorage _repositoryStorage;
    /// <summary>
    /// Used only by TryCheckForImportConflicts to walk each source object's references.
    /// </summary>
    private readonly IConcurrentRepositoryObjectReferencesTraverser _referencesTraverser;

    public ConcurrentImportToProjectRepositoryHelper(
        ILifetime lifetime,
        ICloner cloner,
        IConcurrentExternalRepositoryStorage repositoryStorage,
        IConcurrentRepositoryObjectReferencesTraverser referencesTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(repositoryStorage);
        Guard.ThrowIf.Argument.IsNull(cloner);
        Guard.ThrowIf.Argument.IsNull(referencesTraverser);
        _lifetime = lifetime;
        _cloner = cloner;
        _repositoryStorage = repositoryStorage;
        _referencesTraverser = referencesTraverser;
    }

    /// <summary>
    /// Returns false with an empty list when the path cannot be opened or the resulting descriptor
    /// does not resolve; otherwise it returns whatever the descriptor overload gives.
    /// </summary>
    public bool TryGetObjectsFromRepository<T>(
        string repositoryPath,
        Func<IRepositoryReadConnection, ConstantList<T>> selector,
        out ConstantList<T> output)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryPath);
        Guard.ThrowIf.Argument.IsNull(selector);

        // The nested lifetime is handed to OpenExistingRepositoryForRead and disposed at the end
        // of this block, after the selector has already run.
        using (var requestLifetime = _lifetime.CreateLifetime())
        {
            if (TryCreateRepository(requestLifetime, repositoryPath, out var cloneSource))
            {
                return TryGetObjectsFromRepository(cloneSource, selector, out output);
            }
            else
            {
                output = ConstantList<T>.Empty;
                return false;
            }
        }
    }

    public bool TryGetObjectsFromRepository<T>(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        Func<IRepositoryReadConnection, ConstantList<T>> selector,
        out ConstantList<T> output)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);
        Guard.ThrowIf.Argument.IsNull(selector);

        // False only when the storage cannot resolve the descriptor; exceptions from the selector
        // are not caught and propagate to the caller.
        if (_repositoryStorage.TryGetReadAccessRepository(repositoryDescriptor, out var repository))
        {
            using (var connection = repository.ReadConnection())
            {
                // The selector runs while the connection is open, and true is returned even if the
                // list it produces is empty.
                output = selector(connection);
                return true;
            }
        }
        else
        {
            output = ConstantList<T>.Empty;
            return false;
        }
    }

    /// <summary>
    /// True only when the path opens and at least one selected object ends up with a destination
    /// object, whether cloned, restored or already present.
    /// </summary>
    public bool TryImportFrom(
        string repositoryPath,
        Func<ICloningRepositoryReadAccess, IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector,
        ICloningRepositoryAccess destinationRepositoryAccess,
        CloningParameters cloningParameters,
        ImportStrategy importStrategy,
        out ConstantList<IReadOnlyRepositoryRootObject> importResult)
    {
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryAccess);
        Guard.ThrowIf.Argument.IsNull(repositoryPath);
        Guard.ThrowIf.Argument.IsNull(sourceObjectsSelector);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        using (var requestLifetime = _lifetime.CreateLifetime())
        {
            // The && makes the import run only after the repository opened; if either step fails,
            // importResult is reset to empty below.
            if (TryCreateRepository(requestLifetime, repositoryPath, out var cloneSource) &&
                TryImportFrom(cloneSource, sourceObjectsSelector, destinationRepositoryAccess, cloningParameters, importStrategy, out importResult))
            {
                return true;
            }
            else
            {
                importResult = ConstantList<IReadOnlyRepositoryRootObject>.Empty;
                return false;
            }
        }
    }

    /// <summary>
    /// Collects one destination object per source object whose import yields one. For example, with
    /// SkipObjectIfExist and three selected objects, two already live in the destination and one
    /// newly cloned, the result holds three objects and the method returns true. A selector that
    /// yields nothing returns false.
    /// </summary>
    private bool TryImportFrom(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        Func<ICloningRepositoryReadAccess, IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector,
        ICloningRepositoryAccess destinationRepositoryAccess,
        CloningParameters cloningParameters,
        ImportStrategy importStrategy,
        out ConstantList<IReadOnlyRepositoryRootObject> importResult)
    {
        if (_repositoryStorage.TryGetReadAccessRepository(repositoryDescriptor, out var repository))
        {
            using (var connection = repository.ReadConnection())
            {
                var sourceRepositoryAccess = connection.GetCloningRepositoryReadAccess();
                var resultBuilder = ConstantList.CreateBuilder<IReadOnlyRepositoryRootObject>();
                // The selector's sequence is enumerated here, inside the open connection, so a
                // lazily built sequence can still read from the source.
                foreach (var sourceObject in sourceObjectsSelector(sourceRepositoryAccess))
                {
                    // Source objects for which no destination object is found are dropped from the
                    // result without error.
                    if (TryImportObject(sourceObject, destinationRepositoryAccess, importStrategy, cloningParameters, out var destinationObject))
                    {
                        resultBuilder.Add(destinationObject);
                    }
                }

                var result = resultBuilder.MoveToConstant();
                // An empty result counts as failure and falls through to the empty return at the
                // end.
                if (result.Any())
                {
                    importResult = result;
                    return true;
                }
            }
        }

        importResult = ConstantList<IReadOnlyRepositoryRootObject>.Empty;
        return false;
    }

    /// <summary>
    /// Does nothing when the path cannot be opened, and reports no result or failure.
    /// </summary>
    public void ImportFrom(
        string repositoryPath,
        Func<ICloningRepositoryReadAccess, IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector,
        ICloningRepositoryAccess destinationRepositoryAccess,
        CloningParameters cloningParameters,
        ImportStrategy importStrategy)
    {
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryAccess);
        Guard.ThrowIf.Argument.IsNull(repositoryPath);
        Guard.ThrowIf.Argument.IsNull(sourceObjectsSelector);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        using (var requestLifetime = _lifetime.CreateLifetime())
        {
            if (TryCreateRepository(requestLifetime, repositoryPath, out var cloneSource))
            {
                ImportFrom(cloneSource, sourceObjectsSelector, destinationRepositoryAccess, cloningParameters, importStrategy);
            }
        }
    }

    /// <summary>
    /// A descriptor that does not resolve makes this a silent no-op; otherwise every selected
    /// object goes through ImportObject.
    /// </summary>
    public void ImportFrom(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        Func<ICloningRepositoryReadAccess, IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector,
        ICloningRepositoryAccess destinationRepositoryAccess,
        CloningParameters cloningParameters,
        ImportStrategy importStrategy)
    {
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryAccess);
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);
        Guard.ThrowIf.Argument.IsNull(sourceObjectsSelector);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        if (_repositoryStorage.TryGetReadAccessRepository(repositoryDescriptor, out var repository))
        {
            using (var connection = repository.ReadConnection())
            {
                var sourceRepositoryAccess = connection.GetCloningRepositoryReadAccess();
                foreach (var sourceObject in sourceObjectsSelector(sourceRepositoryAccess))
                {
                    ImportObject(sourceObject, destinationRepositoryAccess, importStrategy, cloningParameters);
                }
            }
        }
    }

    /// <summary>
    /// Builds one conflict tree per selected source object, with only products as nodes; other
    /// objects are passed through, so their product children attach to the nearest product
    /// ancestor. The names of the tree's products that productsToName picks are given too, each once.
    /// </summary>
    public bool TryCheckForImportConflicts<T>(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        Func<ICloningRepositoryReadAccess, IEnumerable<T>> sourceObjectsSelector,
        IRepositoryReadAccess destinationRepositoryAccess,
        Func<IReadOnlyProduct, bool> productsToName,
        out ConstantList<ImportedObjectRelationsTreeNodeWithConflicts> roots,
        out ConstantList<string> productNames)
        where T : IReadOnlyRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);
        Guard.ThrowIf.Argument.IsNull(sourceObjectsSelector);
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryAccess);
        Guard.ThrowIf.Argument.IsNull(productsToName);

        // productNames is set before the early return, so it is always assigned; roots is left at
        // its default on failure.
        productNames = ConstantList<string>.Empty;
        if (!_repositoryStorage.TryGetReadAccessRepository(repositoryDescriptor, out var repository))
        {
            roots = default;
            return false;
        }

        // The list keeps names in the order in which they are first met; duplicates are filtered
        // by a linear Contains check.
        var names = new List<string>();

        using var connection = repository.ReadConnection();
        var sourceRepositoryAccess = connection.GetCloningRepositoryReadAccess();
        var sourceObjects = sourceObjectsSelector(sourceRepositoryAccess);
        var resultBuilder = ConstantList.CreateBuilder<ImportedObjectRelationsTreeNodeWithConflicts>();
        foreach (var sourceObject in sourceObjects)
        {
            // The root call passes null as the parent tree node. Each callback result sets the
            // data that nested nodes receive as their parent.
            _referencesTraverser.Traverse(sourceObject, (ImportedObjectRelationsTreeNodeWithConflicts)null, (node, parent) =>
            {
                // Nodes with no object are pruned together with everything beneath them.
                if (node.Object == null)
                {
                    return TraverseFlowControllerResultBuilder<ImportedObjectRelationsTreeNodeWithConflicts>.SkipCurrentWithNestedNodes();
                }

                if (node.Object is not IReadOnlyProduct product)
                {
                    return TraverseFlowControllerResultBuilder<ImportedObjectRelationsTreeNodeWithConflicts>.SetAdditionalDataToCurrentAndVisitNestedNodes(parent);
                }

                if (productsToName(product) && !names.Contains(product.GetProductName()))
                {
                    names.Add(product.GetProductName());
                }

                // Exists when a live translated copy is found in the destination, Deleted when
                // that copy is deprecated, and NotExists when there is no translation.
                var conflict = ImportConflict.NotExists;
                if (_cloner.TryGetTranslatedObject(destinationRepositoryAccess.GetCloningRepositoryReadAccess(), product, out var destObject))
                {
                    conflict = destObject.IsDeprecated() ? ImportConflict.Deleted : ImportConflict.Exists;
                }

                ImportedObjectRelationsTreeNodeWithConflicts parentNode;
                // A null parent reaches a product only when it is the selected object itself or
                // lies under non-product ancestors up to the root, because those ancestors pass
                // the null along. For example, a non-product selected object with a product child
                // makes that child arrive here with a null parent; it is not equal to
                // sourceObject, so this throws.
                if (parent == null)
                {
                    if (!sourceObject.Equals(product))
                    {
                        throw new InvalidOperationException("Only input object can has null parent");
                    }

                    // The root node goes into the result list; nodes further down are attached to
                    // their parent node instead.
                    parentNode = new(product.Id.AsUntyped(), product.GetProductName(), conflict);
                    resultBuilder.Add(parentNode);
                }
                else
                {
                    parentNode = new(product.Id.AsUntyped(), product.GetProductName(), conflict);
                    parent.AddChild(parentNode);
                }

                // The new node becomes the parent passed to this product's nested nodes.
                return TraverseFlowControllerResultBuilder<ImportedObjectRelationsTreeNodeWithConflicts>.SetAdditionalDataToCurrentAndVisitNestedNodes(parentNode);
            });
        }

        roots = resultBuilder.MoveToConstant();
        productNames = names.ToConstantList();
        return true;
    }

    /// <summary>
    /// Opens an existing repository for reading inside the given lifetime. On success TryGetData
    /// yields the descriptor; the failure details are discarded, so callers see only false.
    /// </summary>
    private bool TryCreateRepository(
        INestedLifetime lifetime,
        string repositoryPath,
        [MaybeNullWhen(false)] out ExternalReadAccessRepositoryDescriptor repositoryDescriptor)
    {
        return _repositoryStorage.OpenExistingRepositoryForRead(lifetime, repositoryPath).TryGetData(out repositoryDescriptor, out _);
    }

    /// <summary>
    /// Applies the strategy without reporting the destination object.
    /// </summary>
    private void ImportObject(
        IReadOnlyRepositoryRootObject sourceObject,
        ICloningRepositoryAccess destinationRepositoryAccess,
        ImportStrategy importStrategy,
        CloningParameters cloningParameters)
    {
        switch (importStrategy)
        {
            // Clones unconditionally, even when a live copy already exists in the destination.
            case ImportStrategy.ForceCloneObject:
                _cloner.CloneModel(destinationRepositoryAccess, sourceObject, cloningParameters);
                break;
            // A deprecated copy in the destination does not count as existing, so it falls through
            // to restore with forceGeneratingNewId false.
            case ImportStrategy.SkipObjectIfExist:
                if (ObjectAlreadyExists(destinationRepositoryAccess, sourceObject, out _))
                {
                    return;
                }

                _cloner.RestoreOrCloneModel(
                    destinationRepositoryAccess,
                    sourceObject,
                    forceGeneratingNewId: false,
                    cloningParameters);
                break;
            // forceGeneratingNewId true lets the cloner make a fresh copy when the existing one is
            // deleted.
            case ImportStrategy.RestoreOrCloneObject:
                _cloner.RestoreOrCloneModel(
                    destinationRepositoryAccess,
                    sourceObject,
                    forceGeneratingNewId: true,
                    cloningParameters);
                break;
            // Any value outside the three handled strategies throws.
            default:
                throw new ArgumentOutOfRangeException(nameof(importStrategy), importStrategy, null);
        }
    }

    /// <summary>
    /// Uses the same strategies as ImportObject but also reports the destination object. Under
    /// SkipObjectIfExist, a live existing copy is returned as is and nothing is cloned.
    /// </summary>
    private bool TryImportObject(
        IReadOnlyRepositoryRootObject sourceObject,
        ICloningRepositoryAccess destinationRepositoryAccess,
        ImportStrategy importStrategy,
        CloningParameters cloningParameters,
        [MaybeNullWhen(false)] out IReadOnlyRepositoryRootObject destObject)
    {
        switch (importStrategy)
        {
            case ImportStrategy.ForceCloneObject:
                // Succeeds only if the returned clone map contains a clone of this source object.
                return TryGetClone(_cloner.CloneModel(destinationRepositoryAccess, sourceObject, cloningParameters), sourceObject, out destObject);
            case ImportStrategy.SkipObjectIfExist:
                if (ObjectAlreadyExists(destinationRepositoryAccess, sourceObject, out destObject))
                {
                    return true;
                }

                return TryGetClone(
                    _cloner.RestoreOrCloneModel(
                        destinationRepositoryAccess,
                        sourceObject,
                        forceGeneratingNewId: false,
                        cloningParameters),
                    sourceObject,
                    out destObject);
            case ImportStrategy.RestoreOrCloneObject:
                return TryGetClone(
                    _cloner.RestoreOrCloneModel(
                        destinationRepositoryAccess,
                        sourceObject,
                        forceGeneratingNewId: true,
                        cloningParameters),
                    sourceObject,
                    out destObject);
            default:
                throw new ArgumentOutOfRangeException(nameof(importStrategy), importStrategy, null);
        }
    }

    /// <summary>
    /// A deprecated translation still fills destinationObject, but the method returns false, so
    /// callers that ignore the out value on false go on to restore or clone.
    /// </summary>
    private bool ObjectAlreadyExists(
        ICloningRepositoryAccess destinationRepositoryAccess,
        IReadOnlyRepositoryRootObject sourceObject,
        [MaybeNullWhen(false)] out IReadOnlyRepositoryRootObject destinationObject) =>
        _cloner.TryTranslateModel(destinationRepositoryAccess, sourceObject, out destinationObject) && !destinationObject.IsDeprecated();

    /// <summary>
    /// Looks the source up in the clone map as a read-write root object and returns its read-only
    /// view; on a miss the out value is null.
    /// </summary>
    private static bool TryGetClone(
        ICloneMap cloneMap,
        IReadOnlyRepositoryRootObject sourceObject,
        [MaybeNullWhen(false)] out IReadOnlyRepositoryRootObject clone)
    {
        if (cloneMap.TryGetClone<IReadWriteRepositoryRootObject>(sourceObject, out var destObjRO))
        {
            clone = destObjRO.AsReadOnly();
            return true;
        }

        clone = null;
        return false;
    }
}
