/*
 * Wraps one property of one object instance, identified by an InstanceFieldId, as a typed handle
 * that reads and writes that field's value through a repository connection. Queries such as
 * Evaluate, IsDefined, IsEditable and the lock states go through the value provider or the
 * connection's read and transient read accesses. Writes go either to the persistent layer through
 * write access or to the transient layer through transient write access. Each value setter wraps
 * its input as a constant, formula, indirect formula or delegate value and runs CheckState before
 * storing it. Persistent setters also require IsEditable and, for an auto-unlockable field, unlock
 * the field across its context chain first.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ExpressionEvaluator;
using Eldeza.Functional;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

/// <inheritdoc cref="IPropertyInstance" />
/// <typeparam name="T">
///     Property type.
/// </typeparam>
public sealed class PropertyInstance<T> : IPropertyInstance<T>, IReadOnlyPropertyInstance<T>
{
    private readonly IRepositoryConnectionDataAccess _connectionDataAccess;

    /// <summary>
    /// Evaluates the field, answers lock questions and computes the state a candidate value would
    /// produce for the field.
    /// </summary>
    private readonly IConcurrentPropertyInstanceValueProvider _propertyInstanceValueProvider;

    private readonly IConcurrentDependencyRemover _dependencyRemover;

    /// <summary>
    /// Only the four reference arguments are checked for null; instanceFieldId is stored exactly as
    /// given.
    /// </summary>
    public PropertyInstance(InstanceFieldId instanceFieldId, IRepositoryConnectionDataAccess connectionDataAccess,
        IPropertyDescription propertyDescription,
        IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
        IConcurrentDependencyRemover dependencyRemover)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
        Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider, nameof(propertyInstanceValueProvider));
        Guard.ThrowIf.Argument.IsNull(dependencyRemover, nameof(dependencyRemover));

        FieldId = instanceFieldId;
        _connectionDataAccess = connectionDataAccess;
        _propertyInstanceValueProvider = propertyInstanceValueProvider;
        PropertyDescription = propertyDescription;
        _dependencyRemover = dependencyRemover;
    }

    /// <inheritdoc />
    public InstanceFieldId FieldId { get; }

    /// <inheritdoc />
    public Type ValueType => typeof(T);

    /// <inheritdoc />
    public IPropertyDescription PropertyDescription { get; }

    /// <inheritdoc />
    public bool IsUnlockEditable
    {
        get
        {
            // With no context only a property whose lock the description leaves to the repository
            // (LockDefault) can be switched; inside a context it follows IsEditable.
            if (FieldId.FamilyId.ContextId.IsEmpty())
            {
                return PropertyDescription.LockState == LockState.LockDefault;
            }

            return IsEditable;
        }
    }

    /// <inheritdoc />
    public bool IsUnlocked
    {
        get
        {
            // Only the boolean result matters here; the index of the unlocking context is
            // discarded.
            return _propertyInstanceValueProvider.IsInstanceValueOpened(_connectionDataAccess, PropertyDescription,
                FieldId, out _);
        }
    }

    /// <inheritdoc />
    public IPropertyInstanceValue<T> Evaluate()
    {
        // Each call evaluates the field again through the provider and bundles the resulting
        // state, dependencies and value, so nothing is cached on this object.
        var evaluationResult = _propertyInstanceValueProvider.TryEvaluate<T>(_connectionDataAccess, FieldId,
            PropertyDescription, out var evaluatedValue, out var evaluationDependencies);
        return new PropertyInstanceValue<T>(evaluationResult, evaluationDependencies, evaluatedValue);
    }

    /// <inheritdoc />
    public bool TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value)
        where TValue : IEvaluableValue
    {
        return _propertyInstanceValueProvider.TryGetCurrentContextInstanceValue(_connectionDataAccess, FieldId,
            out value);
    }

    /// <inheritdoc />
    public bool IsDefined
    {
        get
        {
            // Asks the provider's TryGetInstanceValue, which also receives the description,
            // whereas IsDefault only looks at the current-context value on read access.
            return _propertyInstanceValueProvider.TryGetInstanceValue<IEvaluableValue<T>>(_connectionDataAccess,
                FieldId, PropertyDescription, out _, out _);
        }
    }

    /// <inheritdoc />
    public bool IsDefault
    {
        get
        {
            // True when read access holds no IEvaluableValue<T> for this field in the current
            // context.
            return !ReadAccess().TryGetCurrentContextInstanceValue<IEvaluableValue<T>>(FieldId, out _);
        }
    }

    /// <inheritdoc />
    public bool IsEditable
    {
        get
        {
            // The checks run in order, and the first match decides: an auto-unlockable field is
            // always editable, even when it already holds a value.
            if (_connectionDataAccess.TransientReadAccess().IsAutoUnlockable(FieldId))
            {
                return true;
            }

            // This check uses the transient layer, so a transient current-context value blocks
            // editing, while a persistent one does not matter here.
            var hasCurrentContextValue = _connectionDataAccess.TransientReadAccess()
                .TryGetCurrentContextInstanceValue<IEvaluableValue<T>>(FieldId, out _);

            if (hasCurrentContextValue)
            {
                return false;
            }

            // With no context there is no chain of parent contexts to check against, so the field
            // is editable.
            if (FieldId.FamilyId.ContextId.IsEmpty())
            {
                return true;
            }

            // Only the out index matters; the boolean result is discarded.
            _ = _propertyInstanceValueProvider.IsInstanceValueOpened(_connectionDataAccess, PropertyDescription,
                FieldId, out var unlockingContextIndex);

            // For example, with a root path of length 3 the field is editable only when the
            // provider reports an unlocking index of 3 or more.
            return unlockingContextIndex >= FieldId.FamilyId.ContextId.RootPathId.Length;
        }
    }

    /// <inheritdoc />
    public bool IsConstantAllowed
    {
        get
        {
            var hasValue = ReadAccess().TryGetCurrentContextInstanceValue<IEvaluableValue<T>>(FieldId, out var value);
            // Because a stored formula or delegate value makes this false, SetValue refuses a
            // constant until that value is cleared.
            return !hasValue || value is IConstantValue;
        }
    }

    /// <inheritdoc />
    IReadOnlyPropertyInstance<TValue> IReadOnlyPropertyInstance.AsProperty<TValue>()
    {
        // The explicit interface members route to the private generic AsProperty and TryCast
        // methods. These succeed only when this object itself implements the requested interface,
        // so PropertyInstance<int> asked for IPropertyInstance<string> fails, and AsProperty
        // throws.
        return AsProperty<IReadOnlyPropertyInstance<TValue>>();
    }

    /// <inheritdoc />
    bool IReadOnlyPropertyInstance.TryCast<TValue>([MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property)
    {
        return TryCast(out property);
    }

    /// <inheritdoc />
    IPropertyInstance<TValue> IPropertyInstance.AsProperty<TValue>()
    {
        return AsProperty<IPropertyInstance<TValue>>();
    }

    /// <inheritdoc />
    bool IPropertyInstance.TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property)
    {
        return TryCast(out property);
    }

    /// <inheritdoc />
    IReadOnlyPropertyInstance IPropertyInstance.ToReadOnly()
    {
        // Returns the same object rather than a copy, so later writes through the writable view
        // remain visible.
        return this;
    }

    /// <inheritdoc />
    public IReadOnlyPropertyInstance<T> ToReadOnly()
    {
        return this;
    }

    /// <summary>
    /// On failure the thrown InvalidCastException names both this runtime type and the requested
    /// type.
    /// </summary>
    private TProperty AsProperty<TProperty>() where TProperty : class, IPropertyInstanceBase
    {
        if (TryCast<TProperty>(out var property))
        {
            return property;
        }

        throw new InvalidCastException("Try cast " + GetType().FullName + " to " + typeof(TProperty).FullName);
    }

    private bool TryCast<TProperty>([MaybeNullWhen(false)] out TProperty propertyInstance)
        where TProperty : class, IPropertyInstanceBase
    {
        if (this is TProperty propInstance)
        {
            propertyInstance = propInstance;
            return true;
        }

        // On failure the out value is null even though it is declared non-null; callers must
        // respect the false result.
        propertyInstance = null!;
        return false;
    }

    /// <summary>
    /// The accessor is obtained from the connection on each call and is not held in a field.
    /// </summary>
    private IDataProviderReadAccess ReadAccess()
    {
        return _connectionDataAccess.ReadAccess();
    }

    private IDataProviderWriteAccess WriteAccess()
    {
        return _connectionDataAccess.WriteAccess();
    }

    /// <inheritdoc />
    IPropertyInstanceValue IReadOnlyPropertyInstance.Evaluate()
    {
        return Evaluate();
    }

    /// <inheritdoc />
    public bool TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value)
    {
        // The second out value from the provider is discarded.
        return _propertyInstanceValueProvider.TryGetInstanceValue(_connectionDataAccess, FieldId, PropertyDescription,
            out value, out _);
    }

    /// <inheritdoc />
    public void SetUntypedValue(object value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // The cast throws InvalidCastException when value is not a T. Routing through SetValue
        // keeps the null, constant-allowed, editability and state checks.
        SetValue((T)value);
    }

    /// <inheritdoc />
    public void SetValueFormula(ConstantList<InstanceFieldId> variables, string expression)
    {
        // Variables must be an initialized list, and expression must not be null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

        // The dependency remover returns a rewritten expression together with the dependencies it
        // keeps; only these kept ones are validated and stored.
        var cleanExpression = _dependencyRemover.CleanupDependencies(expression, variables, out var cleanDependencies);
        foreach (var instanceFieldId in cleanDependencies)
        {
            // A dependency from another model throws before anything is written.
            ValidateBelongToSameModel(instanceFieldId);
        }

        SetValueInternal(new FormulaValue<T>(cleanDependencies, cleanExpression));
    }

    /// <inheritdoc />
    public void SetValueIndirectFormula(ConstantList<IndirectInstanceFieldId> variables,
        string expression)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

        var cleanExpression = _dependencyRemover.CleanupDependencies(expression, variables, out var cleanDependencies);
        foreach (var indirectInstanceFieldId in cleanDependencies)
        {
            // Indirect dependencies without a ProductInstanceId pass; only those that have one are
            // compared by model.
            ValidateBelongToSameModelOrNotSet(indirectInstanceFieldId);
        }

        SetValueInternal(new IndirectFormulaValue<T>(cleanDependencies, cleanExpression));
    }

    /// <inheritdoc />
    public void SetTransientValueFormula(ConstantList<InstanceFieldId> variables, string expression)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

        var cleanExpression = _dependencyRemover.CleanupDependencies(expression, variables, out var cleanDependencies);
        foreach (var instanceFieldId in cleanDependencies)
        {
            ValidateBelongToSameModel(instanceFieldId);
        }

        // This uses the same cleanup and model checks as SetValueFormula but writes to the
        // transient layer, with no editability check and no unlocking.
        SetTransientValueInternal(new FormulaValue<T>(cleanDependencies, cleanExpression));
    }

    /// <inheritdoc />
    public void SetValueDependent(InstanceFieldId valueSource)
    {
        // The source must be in the same model and readable as IEvaluableValue<T>; both checks run
        // before the delegate value is stored.
        ValidateBelongToSameModel(valueSource);
        ValidateTypeCompatibility(valueSource);
        SetValueInternal(new DelegateValue<T>(valueSource));
    }

    /// <inheritdoc />
    public void SetTransientValueDependent(InstanceFieldId valueSource)
    {
        ValidateBelongToSameModel(valueSource);
        ValidateTypeCompatibility(valueSource);
        SetTransientValueInternal(new DelegateValue<T>(valueSource));
    }

    /// <inheritdoc />
    public void SetValue(T newValue)
    {
        Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

        // A constant is refused while the current context already holds a formula or delegate
        // value.
        if (!IsConstantAllowed)
        {
            throw new ValueCannotBeSetException(
                Resources.Strings.CannotSetAConstantValueToAPropertySetByAFunction(PropertyDescription.Name));
        }

        SetValueInternal(new ConstantValue<T>(newValue));
    }

    /// <inheritdoc />
    public void SetTransientValue(T newValue)
    {
        Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));
        // Unlike SetValue, this path skips both IsConstantAllowed and IsEditable; only CheckState
        // guards the transient write.
        SetTransientValueInternal(new ConstantValue<T>(newValue));
    }

    /// <inheritdoc />
    public void SetUnlock(bool isOpened)
    {
        // The lock can be changed only when IsUnlockEditable holds; otherwise an ArgumentException
        // names the property.
        if (!IsUnlockEditable)
        {
            throw new ArgumentException("Lock state of property " + PropertyDescription.Name + " not editable");
        }

        WriteAccess().SetInstanceValueOpened(FieldId, isOpened);
    }

    /// <inheritdoc />
    public void ClearInstanceValue()
    {
        if (!IsEditable)
        {
            throw new ArgumentException("Property " + PropertyDescription.Name + " not editable");
        }

        // Clears the persistent value only after the IsEditable check passes.
        WriteAccess().ClearInstanceValue(FieldId);
    }

    /// <inheritdoc />
    public void ClearInstanceValueIgnoringLock()
    {
        // Clears the persistent value with no editability check at all.
        WriteAccess().ClearInstanceValue(FieldId);
    }

    /// <inheritdoc />
    public void ClearTransientValue()
    {
        // Writes to the transient layer only, and runs no checks.
        _connectionDataAccess.TransientWriteAccess().ClearInstanceValue(FieldId);
    }

    /// <inheritdoc />
    public void MakeAutoUnlockable()
    {
        _connectionDataAccess.TransientWriteAccess().MakeAutoUnlockable(FieldId);
    }

    /// <inheritdoc />
    public void UnlockAcrossAllPreviousContexts()
    {
        // The first unlock uses a family id built from the data object alone, which is the
        // context-free field.
        var familyId = FieldId.FamilyId;
        var contextId = familyId.ContextId;
        var fieldId = new InstanceFieldId(new FamilyId(familyId.DataObjectId), FieldId.DataFieldId);
        UnlockProperty(fieldId);

        if (contextId.IsEmpty())
        {
            // there are no previous contexts
            return;
        }

        var updatedPath = default(ContextPath);
        // Prefix paths are built one object at a time, and the field is unlocked under each of
        // them. For example, with a context of length 3, Take yields 2 ids, so the paths hold one
        // and then two objects, which makes three unlock writes in total together with the
        // context-free one.
        foreach (var fieldObjectId in contextId.RootPathId.Backward().Take(contextId.Length - 1))
        {
            // top object has already been unlocked above
            updatedPath = updatedPath.AppendToTop(fieldObjectId);
            var updatedContextId = InstanceContextId.FromPath(in updatedPath);
            var updatedFamilyId = new FamilyId(familyId.DataObjectId, updatedContextId);
            fieldId = new InstanceFieldId(updatedFamilyId, FieldId.DataFieldId);
            UnlockProperty(fieldId);
        }
    }

    private void ValidateBelongToSameModel(InstanceFieldId instanceFieldId)
    {
        // Models are compared through the ModelId of each family's TopObjectId.
        var foreignModelId = instanceFieldId.FamilyId.TopObjectId.ModelId;
        var thisModelId = FieldId.FamilyId.TopObjectId.ModelId;
        if (foreignModelId != thisModelId)
        {
            throw new InvalidOperationException("Value can depend on each other only inside one model");
        }
    }

    private void ValidateBelongToSameModelOrNotSet(IndirectInstanceFieldId instanceFieldId)
    {
        if (instanceFieldId.ProductInstanceId.HasValue)
        {
            var foreignModelId = instanceFieldId.ProductInstanceId.Value.TopObjectId.ModelId;
            var thisModelId = FieldId.FamilyId.TopObjectId.ModelId;
            if (foreignModelId != thisModelId)
            {
                throw new InvalidOperationException("Value can depend on each other only inside one model");
            }
        }
    }

    /// <summary>
    /// Only an InvalidCastException counts as incompatible, and it is reported as
    /// InvalidOperationException. A false result, meaning the source has no value yet, passes.
    /// </summary>
    private void ValidateTypeCompatibility(InstanceFieldId instanceFieldId)
    {
        try
        {
            _propertyInstanceValueProvider.TryGetInstanceValue<IEvaluableValue<T>>(_connectionDataAccess,
                instanceFieldId,
                PropertyDescription, out _, out _);
        }
        catch (InvalidCastException)
        {
            throw new InvalidOperationException("Incompatible property type");
        }
    }

    private void SetValueInternal<TFieldType>(TFieldType value) where TFieldType : IEvaluableValue<T>
    {
        // An auto-unlockable field passes this check because IsEditable returns true for it.
        if (!IsEditable)
        {
            throw new ArgumentException("Property " + PropertyDescription.Name + " not editable");
        }

        // The field is unlocked across its context chain before the state check and the persistent
        // write.
        if (_connectionDataAccess.TransientReadAccess().IsAutoUnlockable(FieldId))
        {
            UnlockAcrossAllPreviousContexts();
        }

        // CheckState runs before the write, so a rejected value is never stored.
        CheckState(value);
        WriteAccess().SetInstanceValue(FieldId, value);
    }

    private void UnlockProperty(InstanceFieldId instanceFieldId)
    {
        WriteAccess().SetInstanceValueOpened(instanceFieldId, true);
    }

    private void SetTransientValueInternal<TFieldType>(TFieldType value) where TFieldType : IEvaluableValue<T>
    {
        // Transient writes are gated by CheckState alone.
        CheckState(value);
        _connectionDataAccess.TransientWriteAccess().SetInstanceValue(FieldId, value);
    }

    private void CheckState(IEvaluableValue newValue)
    {
        // The provider computes the state the field would have if the candidate value were stored,
        // without storing it.
        var evaluationResult = _propertyInstanceValueProvider.CalculateEvaluationStateForCandidateValue<T>(
            _connectionDataAccess, FieldId, PropertyDescription, newValue);
        switch (evaluationResult)
        {
            // Cyclic or missing dependencies always reject the value with
            // ValueCannotBeSetException.
            case PropertyEvaluationState.CyclicDependency:
                throw new ValueCannotBeSetException(
                    Resources.Strings.CyclicDependenceInPropertyDetected(PropertyDescription.Name));
            case PropertyEvaluationState.DependenciesMissing:
                throw new ValueCannotBeSetException(
                    Resources.Strings.DependenciesAreMissing(PropertyDescription.Name));
            case PropertyEvaluationState.CalculationError:
                // A calculation error is tolerated for values that are not formulas and for
                // formulas that compile; only a formula that fails to compile throws
                // ArgumentException.
                if (newValue is not IFormulaValue || _propertyInstanceValueProvider.TryCompileFormula((IFormulaValue)newValue, _connectionDataAccess))
                {
                    break;
                }

                throw new ArgumentException(Resources.Strings.ErrorInFormula(PropertyDescription.Name));

            // These states accept the value unchanged.
            case PropertyEvaluationState.Constant:
            case PropertyEvaluationState.Function:
            case PropertyEvaluationState.ConstantInherit:
            case PropertyEvaluationState.FunctionInherit:
            case PropertyEvaluationState.TransientlyCalculated:
                return;
            default:
                // Any state not listed above throws ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException(nameof(evaluationResult), evaluationResult, null);
        }
    }
}
