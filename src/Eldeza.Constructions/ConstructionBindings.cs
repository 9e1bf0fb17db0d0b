/*
 * Binds product instances to constructions by writing a ConstructionId value into each instance's
 * IConstructionBinding family, and unbinds them by clearing that value. Binding first checks that
 * the target construction is in the host product's construction tree. TryBindObject then checks,
 * in order, the model, whether the product may be bound, and whether an owner is already bound,
 * before TryWriteBinding writes the value. The batch methods process their inputs owners first
 * through EnumerateOwnersFirst and record each failure as a SkippedBinding instead of stopping. A
 * binding counts as written here only when its field has a value in the current context; a valid
 * value that is not written here is inherited and can only be changed where it was written.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Constructions.Resources;

namespace Eldeza.Constructions;

public static class ConstructionBindings
{
    /// <summary>
    /// Identifies the binding's field among reflected instance values, and is used to read that
    /// field's editability and its current-context value.
    /// </summary>
    private static readonly DataValueFieldId ConstructionIdFieldId = new("ConstructionId");

    /// <summary>
    /// The construction is checked before the instance, so an empty or foreign target fails before
    /// any instance check runs. Returns true with a null error on success, or false with an error
    /// text.
    /// </summary>
    public static bool TryBindToConstruction(IProduct hostProduct, IProductInstance instanceToBind,
        ProductInstanceId constructionId, [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        Guard.ThrowIf.Argument.IsNull(instanceToBind);

        IReadOnlyProduct readOnlyProduct = hostProduct.AsReadOnly();

        if (!IsConstructionInHostTree(readOnlyProduct, constructionId, out errorDescription))
        {
            return false;
        }

        return TryBindObject(readOnlyProduct, instanceToBind, constructionId, out errorDescription);
    }

    /// <summary>
    /// Returns true with a null error when the id resolves in the host's construction tree, and
    /// false with a message otherwise.
    /// </summary>
    public static bool IsConstructionInHostTree(IReadOnlyProduct hostProduct, ProductInstanceId constructionId,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);

        // An invalid id, such as Empty, is reported as an empty target rather than as an id
        // missing from the tree.
        if (!constructionId.IsValid)
        {
            errorDescription = Strings.BindingTargetIsEmpty;
            return false;
        }

        if (ConstructionNavigation.TryGetConstructionInTree(hostProduct, constructionId, out _))
        {
            errorDescription = null;
            return true;
        }

        // Picks the message by telling apart a host whose trees lack this id from a host that has
        // no construction tree at all.
        errorDescription = ConstructionNavigation.HasConstructionTrees(hostProduct)
            ? Strings.BindingTargetIsNotInHostTree
            : Strings.HostProductHasNoConstructionTree;
        return false;
    }

    /// <summary>
    /// Reports a binding only when it cannot be changed at this instance's level: either it is
    /// inherited, or it is written in the current context but locked. In any other case, including
    /// every top-level instance (empty context), it returns ProductInstanceId.Empty and false.
    /// </summary>
    public static bool TryGetInheritedBinding(IReadOnlyProductInstance instance, out ProductInstanceId constructionId)
    {
        Guard.ThrowIf.Argument.IsNull(instance);

        ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding =
            instance.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>();
        ProductInstanceId boundConstructionId = binding.Facade().ConstructionId;

        if (!HasInheritedBinding(instance.Id, boundConstructionId, binding) &&
            !HasBindingHiddenByInnerContext(instance.Id, boundConstructionId, binding))
        {
            constructionId = ProductInstanceId.Empty;
            return false;
        }

        constructionId = boundConstructionId;
        return true;
    }

    /// <summary>
    /// Collects the bindings of nested instances whose value is written in topInstance's current
    /// context and is editable there. Entries whose id is invalid are left out.
    /// </summary>
    public static ConstantList<NestedConstructionBinding> SelectNestedBindingsWrittenInHost(
        IReadOnlyProductInstance topInstance)
    {
        Guard.ThrowIf.Argument.IsNull(topInstance);
        // Precondition: topInstance must be top level, meaning its id has an empty context.
        Guard.ThrowIf.Argument.IsStructNotInitialized(topInstance.Id.IsContextEmpty, nameof(topInstance));

        ConstantList<NestedConstructionBinding>.Builder bindings = ConstantList.CreateBuilder<NestedConstructionBinding>();

        // Only values written in the current context are enumerated, and the field id keeps just
        // the binding fields.
        foreach ((InstanceFieldId id, IDataField _) in topInstance.GetObjectReflection().GetCurrentContextInstanceValues())
        {
            if (id.DataFieldId != ConstructionIdFieldId)
            {
                continue;
            }

            // The value belongs to the family's bottom instance. An empty context there means
            // topInstance's own binding, which is not a nested binding and is skipped.
            ProductInstanceId ownerId = id.FamilyId.GetBottomInstanceId();
            if (ownerId.IsContextEmpty || !topInstance.TryGetNestedInstance(ownerId, out IReadOnlyProductInstance owner))
            {
                continue;
            }

            ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding =
                owner.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>();
            // The family id must match the owner's binding family, so a field with the same id in
            // some other family is ignored.
            if (binding.Id != id.FamilyId || !IsBindingEditable(binding))
            {
                continue;
            }

            var constructionId = binding.Facade().ConstructionId;
            if (!constructionId.IsValid)
            {
                continue;
            }

            bindings.Add(new NestedConstructionBinding(owner, constructionId));
        }

        return bindings.MoveToConstant();
    }

    /// <summary>
    /// Checks run in order: same model, then no bound owner. A value written here is then cleared
    /// if it is editable. Otherwise an inherited value is rejected, and anything else is reported
    /// as having no binding.
    /// </summary>
    public static bool TryUnbindFromConstruction(IReadOnlyProduct hostProduct, IProductInstance instanceToUnbind,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        Guard.ThrowIf.Argument.IsNull(instanceToUnbind);

        if (instanceToUnbind.Id.TopObjectId.ModelId != hostProduct.Id.ModelId)
        {
            errorDescription = Strings.ObjectBelongsToAnotherProduct;
            return false;
        }

        // While any owner of the instance is bound, its own binding cannot be changed.
        if (IsOwnerBound(hostProduct, instanceToUnbind.Id, out errorDescription))
        {
            return false;
        }

        ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding = GetBinding(instanceToUnbind);

        if (HasBindingWrittenInCurrentContext(binding))
        {
            if (!IsBindingEditable(binding))
            {
                errorDescription = Strings.BindingLockedInInnerComponent;
                return false;
            }

            instanceToUnbind
                .GetTransientFamilyEvenIfNotAttached<IConstructionBinding>()
                .EditableFacade()
                .ClearValue(family => family.ConstructionId);

            errorDescription = null;
            return true;
        }

        if (HasInheritedBinding(instanceToUnbind.Id, binding.Facade().ConstructionId, binding))
        {
            errorDescription = Strings.BindingChangeAllowedOnlyWhereWritten;
            return false;
        }

        errorDescription = Strings.ObjectHasNoBinding;
        return false;
    }

    /// <summary>
    /// Quiet variant of unbinding: it clears the value only when it is written here and editable,
    /// and does nothing otherwise. It makes no model or owner checks.
    /// </summary>
    public static void ClearBindingWrittenInCurrentContext(IProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance);

        ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding = GetBinding(instance);
        if (!HasBindingWrittenInCurrentContext(binding) || !IsBindingEditable(binding))
        {
            return;
        }

        instance
            .GetTransientFamilyEvenIfNotAttached<IConstructionBinding>()
            .EditableFacade()
            .ClearValue(family => family.ConstructionId);
    }

    /// <summary>
    /// The construction is checked once. If that check fails, the method returns false and
    /// skippedBindings stays empty. Otherwise it returns true even when every instance was skipped,
    /// and each failure appears in skippedBindings.
    /// </summary>
    public static bool TryBindObjectsToConstruction(IProduct hostProduct,
        ReadOnlyList<IProductInstance> instancesToBind, ProductInstanceId constructionId,
        out ConstantList<SkippedBinding> skippedBindings, [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancesToBind.IsValid, nameof(instancesToBind));

        skippedBindings = ConstantList<SkippedBinding>.Empty;

        IReadOnlyProduct readOnlyProduct = hostProduct.AsReadOnly();
        if (!IsConstructionInHostTree(readOnlyProduct, constructionId, out errorDescription))
        {
            return false;
        }

        ConstantList<SkippedBinding>.Builder bindingsSkipped = ConstantList.CreateBuilder<SkippedBinding>();

        // Ordering by context depth means every owner in the list is handled before its nested
        // instances, so their owner-bound checks run after the owners in this batch have been
        // written.
        foreach (IProductInstance instanceToBind in EnumerateOwnersFirst(instancesToBind.AsReadOnly(),
                     instance => instance))
        {
            if (!TryBindObject(readOnlyProduct, instanceToBind, constructionId, out string instanceError))
            {
                bindingsSkipped.Add(new SkippedBinding(instanceToBind.AsReadOnly(), instanceError));
            }
        }

        skippedBindings = bindingsSkipped.MoveToConstant();
        return true;
    }

    /// <summary>
    /// Each item names its own construction. Returns the skipped items; an item whose construction
    /// fails the tree check is skipped with that construction's error and is never written.
    /// </summary>
    public static ConstantList<SkippedBinding> BindObjectsToConstructions(IProduct product,
        ReadOnlyList<ObjectToBind> objectsToBind)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectsToBind.IsValid, nameof(objectsToBind));

        IReadOnlyProduct readOnlyProduct = product.AsReadOnly();
        // Caches the tree-check result per construction id, so each distinct id is looked up once
        // per call.
        var errorByConstruction = new Dictionary<ProductInstanceId, string?>();
        ConstantList<SkippedBinding>.Builder bindingsSkipped = ConstantList.CreateBuilder<SkippedBinding>();

        foreach (ObjectToBind objectToBind in EnumerateOwnersFirst(objectsToBind.AsReadOnly(),
                     objectToBind => objectToBind.Instance))
        {
            string? constructionError = GetOrAddConstructionNotInTreeError(
                readOnlyProduct, objectToBind.ConstructionId, errorByConstruction);
            if (constructionError is not null)
            {
                bindingsSkipped.Add(new SkippedBinding(objectToBind.Instance.AsReadOnly(), constructionError));
            }
            else if (!TryBindObject(readOnlyProduct, objectToBind.Instance, objectToBind.ConstructionId,
                         out string instanceError))
            {
                bindingsSkipped.Add(new SkippedBinding(objectToBind.Instance.AsReadOnly(), instanceError));
            }
        }

        return bindingsSkipped.MoveToConstant();
    }

    /// <summary>
    /// Unbinds each instance owners first through TryUnbindFromConstruction and returns those that
    /// failed, together with their messages.
    /// </summary>
    public static ConstantList<SkippedBinding> UnbindObjectsFromConstructions(IProduct product,
        ReadOnlyList<IProductInstance> instancesToUnbind)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancesToUnbind.IsValid, nameof(instancesToUnbind));

        IReadOnlyProduct readOnlyProduct = product.AsReadOnly();
        ConstantList<SkippedBinding>.Builder bindingsSkipped = ConstantList.CreateBuilder<SkippedBinding>();

        foreach (IProductInstance instanceToUnbind in EnumerateOwnersFirst(instancesToUnbind.AsReadOnly(),
                     instance => instance))
        {
            if (!TryUnbindFromConstruction(readOnlyProduct, instanceToUnbind, out string instanceError))
            {
                bindingsSkipped.Add(new SkippedBinding(instanceToUnbind.AsReadOnly(), instanceError));
            }
        }

        return bindingsSkipped.MoveToConstant();
    }

    /// <summary>
    /// Yields items by increasing ContextId.Length. Each pass yields the items at the current depth
    /// in input order and records the smallest larger depth, and the method stops when no larger
    /// depth is left. Example with depths A=2, B=0, C=1, D=0: the first pass yields B and D and
    /// records 1, the next yields C and records 2, and the last yields A and stops. An empty list
    /// ends after one pass.
    /// </summary>
    private static IEnumerable<T> EnumerateOwnersFirst<T>(IReadOnlyList<T> items,
        Func<T, IProductInstance> getInstance)
    {
        var depth = 0;
        while (true)
        {
            var nextDepth = int.MaxValue;
            foreach (T item in items)
            {
                var itemDepth = getInstance(item).Id.ContextId.Length;
                if (itemDepth == depth)
                {
                    yield return item;
                }
                else if (itemDepth > depth && itemDepth < nextDepth)
                {
                    nextDepth = itemDepth;
                }
            }

            if (nextDepth == int.MaxValue)
            {
                yield break;
            }

            depth = nextDepth;
        }
    }

    /// <summary>
    /// Valid constructions are cached as null, and TryGetValue is what tells a cached null apart
    /// from an id not yet seen.
    /// </summary>
    private static string? GetOrAddConstructionNotInTreeError(IReadOnlyProduct product,
        ProductInstanceId constructionId, Dictionary<ProductInstanceId, string?> errorByConstruction)
    {
        if (!errorByConstruction.TryGetValue(constructionId, out string? errorDescription))
        {
            // The boolean result can be ignored: IsConstructionInHostTree sets a null error
            // exactly when it returns true.
            IsConstructionInHostTree(product, constructionId, out errorDescription);
            errorByConstruction.Add(constructionId, errorDescription);
        }

        return errorDescription;
    }

    /// <summary>
    /// The order of the checks decides which error is reported when several apply: model, product
    /// kind, bound owner, then the state of the binding itself.
    /// </summary>
    private static bool TryBindObject(IReadOnlyProduct hostProduct, IProductInstance instanceToBind,
        ProductInstanceId constructionId, [MaybeNullWhen(true)] out string errorDescription)
    {
        if (instanceToBind.Id.TopObjectId.ModelId != hostProduct.Id.ModelId)
        {
            errorDescription = Strings.ObjectBelongsToAnotherProduct;
            return false;
        }

        if (!IsBindableObject(instanceToBind, out errorDescription))
        {
            return false;
        }

        if (IsOwnerBound(hostProduct, instanceToBind.Id, out errorDescription))
        {
            return false;
        }

        return TryWriteBinding(instanceToBind, constructionId, out errorDescription);
    }

    /// <summary>
    /// Returns true with a message when TryFindBoundOwner finds an owner of objectId that holds a
    /// binding. The message names the owner and its construction, or says the construction was
    /// removed if the bound id no longer resolves in the host.
    /// </summary>
    private static bool IsOwnerBound(IReadOnlyProduct hostProduct, ProductInstanceId objectId,
        [MaybeNullWhen(false)] out string errorDescription)
    {
        if (!ConstructionTreeObjects.TryFindBoundOwner(hostProduct, objectId, out IReadOnlyProductInstance ownerInstance,
                out ProductInstanceId boundConstructionId))
        {
            errorDescription = null;
            return false;
        }

        string ownerName = ownerInstance.GetProductInstanceName();
        errorDescription = ConstructionNavigation.TryFindConstruction(hostProduct, boundConstructionId,
            out IReadOnlyProductInstance constructionInstance)
            ? Strings.OwnerIsBound(ownerName, constructionInstance.GetProductInstanceName())
            : Strings.OwnerIsBoundToRemovedConstruction(ownerName);
        return true;
    }

    /// <summary>
    /// Permission depends on the instance's product definition. When binding is refused, products
    /// that contain an IConstruction family get their own message, separate from other refused
    /// products.
    /// </summary>
    private static bool IsBindableObject(IProductInstance instanceToBind,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        IReadOnlyProduct productDefinition = instanceToBind.Product.AsReadOnly();
        if (ConstructionNavigation.IsBindableProduct(productDefinition))
        {
            errorDescription = null;
            return true;
        }

        errorDescription = productDefinition.ContainsPredefinedFamilies<IConstruction>()
            ? Strings.BindingNotAllowedOnConstruction
            : Strings.BindingNotAllowedOnInstanceWithTree;
        return false;
    }

    /// <summary>
    /// The inherited check comes first, so a value that is both inherited and locked is reported as
    /// changeable only where it was written.
    /// </summary>
    private static bool TryWriteBinding(IProductInstance instanceToBind, ProductInstanceId constructionId,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding = GetBinding(instanceToBind);

        if (HasInheritedBinding(instanceToBind.Id, binding.Facade().ConstructionId, binding))
        {
            errorDescription = Strings.BindingChangeAllowedOnlyWhereWritten;
            return false;
        }

        if (!IsBindingEditable(binding))
        {
            errorDescription = Strings.BindingLockedInInnerComponent;
            return false;
        }

        WriteBinding(instanceToBind, constructionId);
        errorDescription = null;
        return true;
    }

    private static void WriteBinding(IProductInstance instance, ProductInstanceId constructionId)
    {
        instance
            .GetTransientFamilyEvenIfNotAttached<IConstructionBinding>()
            .EditableFacade()
            .SetProperty(family => family.ConstructionId, constructionId);
    }

    private static ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> GetBinding(IProductInstance instance)
    {
        return instance.AsReadOnly().GetTransientFamilyEvenIfNotAttached<IConstructionBinding>();
    }

    /// <summary>
    /// When the instance is not top level, editability comes from the ConstructionId property of
    /// the binding's repository object.
    /// </summary>
    private static bool IsBindingEditable(ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding)
    {
        // A top-level object holds its binding in its own context: no inner component can lock it.
        return binding.Id.GetBottomInstanceId().IsContextEmpty
            || binding.AsRepositoryObject().GetProperty(ConstructionIdFieldId).IsEditable;
    }

    /// <summary>
    /// Inherited means a nested instance whose binding has a valid value that is not written in the
    /// current context. Top-level instances never inherit.
    /// </summary>
    private static bool HasInheritedBinding(ProductInstanceId instanceId, ProductInstanceId boundConstructionId,
        ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding)
    {
        return !instanceId.IsContextEmpty && boundConstructionId.IsValid &&
               !HasBindingWrittenInCurrentContext(binding);
    }

    /// <summary>
    /// Counterpart of HasInheritedBinding: the value is written in the current context, but an
    /// inner component has made it non-editable.
    /// </summary>
    private static bool HasBindingHiddenByInnerContext(ProductInstanceId instanceId, ProductInstanceId boundConstructionId,
        ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding)
    {
        return !instanceId.IsContextEmpty && boundConstructionId.IsValid &&
               HasBindingWrittenInCurrentContext(binding) && !IsBindingEditable(binding);
    }

    /// <summary>
    /// A value counts as written here only when the property holds a current-context instance value
    /// of type IEvaluableValue; values coming from other contexts do not count.
    /// </summary>
    private static bool HasBindingWrittenInCurrentContext(
        ReadOnlyProductInstancePredefinedFamily<IConstructionBinding> binding)
    {
        return binding.AsRepositoryObject().GetProperty(ConstructionIdFieldId)
            .TryGetCurrentContextInstanceValue<IEvaluableValue>(out _);
    }
}
