/*
 * Computes the value and evaluation state of an instance property. The value may be stored at the
 * field's own context level, inherited from an enclosing level of its root path, held transiently,
 * or produced by a formula or delegate over other fields. TryEvaluateInternal works with an
 * explicit stack held in a pooled EvaluationContext. TryGetInstanceValue finds the nearest stored
 * value along the root path, indirect formulas are converted to direct ones, and dependencies are
 * pushed and resolved before the field that needs them. Resolved values collect in the context's
 * EvaluatedValues, which then serve as formula parameters and as the basis for cycle checks.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.CommonValueObjects;
using Eldeza.Functional;
using Eldeza.ModelsRepository.Utils;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;
using Microsoft.Extensions.ObjectPool;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyInstanceValueProvider : IConcurrentPropertyInstanceValueProvider
{
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    private readonly IConcurrentFormulaValueConverter _formulaValueConverter;
    private readonly IConcurrentTransientFamilyIdentificationService _transientFamilyIdentificationService;

    /// <summary>
    /// Each evaluation borrows one EvaluationContext (stack, visited set, evaluated values,
    /// converted-formula cache) and returns it in a finally block, so parallel calls on this
    /// instance work on separate contexts; what a returned context is reset to is left to
    /// EvaluationContextPooledObjectPolicy.
    /// </summary>
    private readonly ObjectPool<EvaluationContext> _objectPool = new DefaultObjectPoolProvider().Create(new EvaluationContextPooledObjectPolicy());

    /// <summary>
    /// All four services are required; a null one throws at construction.
    /// </summary>
    public ConcurrentPropertyInstanceValueProvider(IConcurrentExpressionEvaluator expressionEvaluator,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema, IConcurrentFormulaValueConverter formulaValueConverter,
        IConcurrentTransientFamilyIdentificationService transientFamilyIdentificationService)
    {
        Guard.ThrowIf.Argument.IsNull(formulaValueConverter);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);
        Guard.ThrowIf.Argument.IsNull(transientFamilyIdentificationService);

        _expressionEvaluator = expressionEvaluator;
        _typeDefinitionSchema = typeDefinitionSchema;
        _formulaValueConverter = formulaValueConverter;
        _transientFamilyIdentificationService = transientFamilyIdentificationService;
    }

    /// <summary>
    /// Evaluates the field from whatever value is stored, inherited or transient for it.
    /// evaluationDependencies is filled only when a formula, a delegate or an unresolvable indirect
    /// formula was met, and stays null for plain constants.
    /// </summary>
    public PropertyEvaluationState TryEvaluate<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, IPropertyDescription description,
        out T value, out EvaluationDependencies? evaluationDependencies)
    {
        Guard.ThrowIf.Argument.IsNull(description);
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);

        return TryEvaluateInternal(connectionDataAccess, fieldId, description, null, out value, out evaluationDependencies);
    }

    /// <summary>
    /// Runs the same evaluation as TryEvaluate but treats evaluableValue as the field's own stored
    /// value, so the state a candidate would produce is known before it is stored; the computed
    /// value and dependencies are discarded.
    /// </summary>
    public PropertyEvaluationState CalculateEvaluationStateForCandidateValue<T>(IRepositoryConnectionDataAccess connectionDataAccess,
        InstanceFieldId fieldId, IPropertyDescription description, IEvaluableValue evaluableValue)
    {
        Guard.ThrowIf.Argument.IsNull(evaluableValue);
        Guard.ThrowIf.Argument.IsNull(description);
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);

        return TryEvaluateInternal<T>(connectionDataAccess, fieldId, description, evaluableValue, out _, out _);
    }

    /// <summary>
    /// Evaluation is iterative: the stack holds (field, description) pairs still to resolve, and a
    /// field with dependencies stays on the stack while they are pushed above it, so it finishes
    /// after them. The root is pushed first and so finishes last; for a root with a formula, the
    /// state and evaluationDependencies written when it finishes are the ones returned.
    /// </summary>
    private PropertyEvaluationState TryEvaluateInternal<T>(IRepositoryConnectionDataAccess connectionDataAccess,
        in InstanceFieldId fieldId, IPropertyDescription description, IEvaluableValue? currentEvaluableValue, out T value,
        out EvaluationDependencies? evaluationDependencies)
    {
        evaluationDependencies = null;

        var evaluationContext = _objectPool.Get();
        try
        {
            // FieldId marks the root so TryAddInstanceFieldId can recognise a dependency leading
            // back to it.
            evaluationContext.FieldId = fieldId;
            PropertyEvaluationState? result = null;
            evaluationContext.Stack.Push((fieldId, description));
            while (evaluationContext.Stack.Count > 0)
            {
                var (currentFieldId, currentDescription) = evaluationContext.Stack.Peek();
                // A field already in EvaluatedValues, such as one reached through two formulas or
                // given a default to break an inner cycle, is dropped from the stack without
                // further work.
                if (evaluationContext.EvaluatedValues.ContainsKey(currentFieldId))
                    evaluationContext.Stack.Pop();
                else
                {
                    // The field's own level equals the length of its context's root path id; a
                    // value found at a lower level is inherited from an enclosing context.
                    var familyId = currentFieldId.FamilyId;
                    var contextRootPathId = familyId.ContextId.RootPathId;
                    var depth = contextRootPathId.Length;
                    IEvaluableValue valueFromFormula;
                    int valueDepth;
                    // The candidate replaces only the root field's lookup and sits at the root's
                    // own level, so it never counts as inherited.
                    if (currentEvaluableValue != null && currentFieldId == fieldId)
                    {
                        valueFromFormula = currentEvaluableValue;
                        valueDepth = depth;
                    }
                    else if (!TryGetInstanceValue(connectionDataAccess, currentFieldId, currentDescription, out valueFromFormula,
                             out valueDepth))
                    {
                        // The first state recorded wins through ??=, so the state reported
                        // describes the outermost field that produced one. A field nested below
                        // the root (depth above zero) with no stored value is reported as
                        // ConstantInherit rather than Constant.
                        result ??= depth > 0
                            ? PropertyEvaluationState.ConstantInherit
                            : PropertyEvaluationState.Constant;
                        SetFieldDefaultValue(evaluationContext, currentFieldId, currentDescription);
                        continue;
                    }

                    // isValueFromFormula is true when the value came from an enclosing level and
                    // selects the Inherit variants, e.g. a constant found at depth 1 for a field
                    // at depth 2 gives ConstantInherit.
                    bool isValueFromFormula;
                    // A negative depth comes only from TryGetInstanceValue returning a transient
                    // value; it is then treated as belonging to the field's own level and reported
                    // as TransientlyCalculated.
                    if (valueDepth < 0)
                    {
                        isValueFromFormula = false;
                        valueDepth = depth;
                        result ??= PropertyEvaluationState.TransientlyCalculated;
                    }
                    else
                        isValueFromFormula = valueDepth < depth;

                    // The indirect parameters are kept so they can be reported next to the
                    // resolved direct dependencies.
                    Optional<ConstantList<IndirectInstanceFieldId>> indirectDependencies = Optional<ConstantList<IndirectInstanceFieldId>>.None;
                    if (valueFromFormula is IIndirectFormulaValue indirectFormula)
                    {
                        indirectDependencies = indirectFormula.Parameters;
                        if (!TryGetCachedOrConvertIndirectFormula(currentFieldId, indirectFormula, evaluationContext, connectionDataAccess,
                                out var convertedFormula))
                        {
                            // Plain assignment, not ??=, so this state replaces any state recorded
                            // earlier in the walk.
                            result = PropertyEvaluationState.IndirectDependenciesMissing;
                            evaluationDependencies = new EvaluationDependencies(indirectFormula.Expression, new(indirectDependencies.Value));
                            SetFieldDefaultValue(evaluationContext, currentFieldId, currentDescription);
                            continue;
                        }

                        valueFromFormula = convertedFormula;
                    }

                    // This range is stored with constant results and with the cyclic-dependency
                    // default.
                    var rangeValues = new RangeValues(currentDescription.RangeValidValues, false);
                    switch (valueFromFormula)
                    {
                        // An instance id stored at an enclosing level is relative to that level,
                        // so the part of this field's own context above valueDepth is
                        // re-attached to make it absolute.
                        case ConstantValue<InstanceId> instanceIdValue:
                            evaluationContext.Stack.Pop();
                            result ??= isValueFromFormula ? PropertyEvaluationState.ConstantInherit : PropertyEvaluationState.Constant;
                            var instanceId = instanceIdValue.TypedValue.AppendToTop(currentFieldId.FamilyId.ContextId.TrimTail(valueDepth));
                            evaluationContext.EvaluatedValues.Add(currentFieldId, new(instanceId, instanceIdValue.ValueType, rangeValues));
                            continue;
                        // Any other constant is stored as is, with no context adjustment.
                        case IConstantValue constantValue:
                            evaluationContext.Stack.Pop();
                            result ??= isValueFromFormula ? PropertyEvaluationState.ConstantInherit : PropertyEvaluationState.Constant;
                            evaluationContext.EvaluatedValues.Add(currentFieldId, new(constantValue.Value, constantValue.ValueType, rangeValues));
                            continue;
                        // A field with dependencies takes two passes: on the first visit it is
                        // marked visited and its dependencies are pushed while it stays on the
                        // stack; when it is peeked again its reachable dependencies are resolved,
                        // so it is popped and evaluated.
                        case IValueWithDependencies valueWithDependencies:
                        {
                            if (evaluationContext.Visited.Contains(currentFieldId))
                            {
                                evaluationContext.Stack.Pop();
                                result = ValueWithDependenciesEvaluate(valueWithDependencies, currentFieldId, evaluationContext,
                                    valueFromFormula.ValueType, valueDepth, indirectDependencies, out evaluationDependencies);
                            }
                            else if (!TryAddDependencyInstanceFieldIds(connectionDataAccess, evaluationContext, currentFieldId,
                                         valueWithDependencies, valueDepth))
                            {
                                // TryAddInstanceFieldId has already cleared the stack, so the loop
                                // ends; the root gets the connection's default value for T instead
                                // of an evaluated one.
                                result = PropertyEvaluationState.CyclicDependency;
                                var defaultValue = connectionDataAccess.ReadAccess().GetFieldDefaultValue<T>();
                                evaluationContext.EvaluatedValues.Add(fieldId, new(defaultValue, typeof(T), rangeValues));
                            }

                            // Any state already produced by an inner step is kept; otherwise the
                            // outer field reports Function, or FunctionInherit when its formula
                            // was inherited.
                            if (result.HasValue)
                                continue;

                            result = isValueFromFormula ? PropertyEvaluationState.FunctionInherit : PropertyEvaluationState.Function;
                            continue;
                        }
                        // Values that are neither constants nor carry dependencies are rejected.
                        default:
                            throw new InvalidOperationException($"Unknown value {valueFromFormula}");
                    }
                }
            }

            // Throws if the walk ended without recording any state.
            Guard.ThrowIf.Variable.IsNull(result, "evaluationState");
            // Only a plain Function result is checked: when the product forbids component-level
            // cycles and other fields of the same model were evaluated, the default value and
            // CyclicDependency are returned.
            if (result.HasValue && result.Value == PropertyEvaluationState.Function && NeedToCheckCyclicDependenciesAtComponentLevel(connectionDataAccess, fieldId) &&
                HasCyclicDependenciesAtComponentLevel(fieldId, evaluationContext))
            {
                value = connectionDataAccess.ReadAccess().GetFieldDefaultValue<T>();
                return PropertyEvaluationState.CyclicDependency;
            }

            // Every branch of the loop that finishes the root stores a value for it in
            // EvaluatedValues, which is read here.
            if (!evaluationContext.EvaluatedValues.TryGetValue(fieldId, out var evaluatedValue))
                throw new InvalidOperationException($"Instance field id {fieldId} was not evaluated");

            // The stored object is cast to T; an object of another type throws
            // InvalidCastException.
            value = (T)evaluatedValue.Value;
            return result.Value;
        }
        finally
        {
            // Returning in finally hands the context back to the pool even when evaluation throws.
            _objectPool.Return(evaluationContext);
        }
    }

    /// <summary>
    /// Walks the root path from the outermost level to the field's own level; openedDepth is the
    /// number of leading levels that are opened. Example: with three levels where the second is
    /// closed, it returns false with openedDepth 1.
    /// </summary>
    public bool IsInstanceValueOpened(IRepositoryConnectionDataAccess dataAccess, IPropertyDescription propertyDescription, InstanceFieldId fieldId,
        out int openedDepth)
    {
        Guard.ThrowIf.Argument.IsNull(dataAccess);
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        // Transient families use a looser rule in which levels before the first stored value are
        // not checked.
        if (_transientFamilyIdentificationService.IsTransientFamily(fieldId.FamilyId))
            return IsTransientInstanceValueOpened(dataAccess, propertyDescription, fieldId, out openedDepth);

        var depth = 0;
        foreach (var pathField in fieldId.GetRootPath())
        {
            if (!IsInstanceValueOpenedInCurrentContext(dataAccess, propertyDescription, pathField))
            {
                openedDepth = depth;
                return false;
            }

            depth++;
        }

        openedDepth = depth;
        return true;
    }

    /// <summary>
    /// Finds the value that applies to the field by walking its root path outermost first and
    /// keeping the deepest stored value up to and including the first closed level; depth is the
    /// level where it was found, or -1 for a transient value.
    /// </summary>
    public bool TryGetInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, IPropertyDescription description,
        [MaybeNullWhen(false)] out T value, out int depth) where T : IEvaluableValue
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(description);
        // -1 means no stored value has been found yet.
        var nearestOpenedInstanceFieldIdDepth = -1;
        var valueAtNearestOpenedInstanceFieldIdDepth = default(T);

        var isTransientFamily = _transientFamilyIdentificationService.IsTransientFamily(fieldId.FamilyId);
        var readAccess = connectionDataAccess.ReadAccess();
        var instanceFieldIdDepth = 0;
        var visited = false;
        foreach (var currentFieldId in fieldId.GetRootPath())
        {
            // The value is recorded before the opened check, so a value at the first closed level
            // still counts while deeper levels are never read. Example: levels 0 to 2, values at 0
            // and 2, level 0 closed: the result is the value at depth 0.
            var found = readAccess.TryGetCurrentContextInstanceValue<T>(currentFieldId, out var currentValue);
            if (found)
            {
                nearestOpenedInstanceFieldIdDepth = instanceFieldIdDepth;
                valueAtNearestOpenedInstanceFieldIdDepth = currentValue;
            }

            // For transient families the opened check starts only once a stored value appears at a
            // level beyond the outermost; until then every level is passed through.
            visited |= (instanceFieldIdDepth > 0) & found;
            if ((!isTransientFamily || visited) && !IsInstanceValueOpenedInCurrentContext(connectionDataAccess, description, currentFieldId))
                break;

            instanceFieldIdDepth++;
        }

        var effectiveDepth = nearestOpenedInstanceFieldIdDepth;
        // A transient value is preferred only when no stored value was found at the field's own
        // level; it is marked with depth -1, which TryEvaluateInternal reports as TransientlyCalculated.
        if (effectiveDepth != fieldId.FamilyId.ContextId.RootPathId.Length &&
            connectionDataAccess.TransientReadAccess().TryGetCurrentContextInstanceValue<T>(fieldId, out var trueTransientValue))
        {
            // A transient value thus wins both over a value inherited from an enclosing level and
            // over no value at all.
            value = trueTransientValue;
            depth = -1;
            return true;
        }

        if (nearestOpenedInstanceFieldIdDepth >= 0)
        {
            depth = nearestOpenedInstanceFieldIdDepth;
            value = valueAtNearestOpenedInstanceFieldIdDepth;
            return true;
        }

        // With no value at any level the method reports false and depth 0, which
        // TryEvaluateInternal turns into the field's default.
        value = default;
        depth = 0;
        return false;
    }

    /// <summary>
    /// Checks that the formula compiles by feeding it the default value of each dependency's type;
    /// a dependency whose family or property description cannot be found fails the check before
    /// compiling.
    /// </summary>
    public bool TryCompileFormula(IFormulaValue formulaValue, IRepositoryConnectionDataAccess connectionDataAccess)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(formulaValue);

        var dependencies = formulaValue.Dependencies;
        var expressionParameterBuilder = new ExpressionParameters.Builder(dependencies.Count);
        foreach (var dependency in formulaValue.Dependencies)
        {
            if (!TryGetPropertyDescription(connectionDataAccess, dependency, out var propertyDescription))
                return false;

            var value = GetFieldDefaultValue(propertyDescription);
            // Parameters follow the dependency order; a range is attached only when the
            // description lists valid values.
            expressionParameterBuilder.Add(value, propertyDescription.ValueType, GetRangeValidValues(propertyDescription));
        }

        // The context gets null as its second argument, unlike evaluation, which passes the
        // generated id of a root path element and the family.
        var context = new ExpressionEvaluationContext(expressionParameterBuilder.MoveToExpressionParameters(), null);
        return _expressionEvaluator.TryCompile(formulaValue.Expression, context, formulaValue.ValueType);
    }

    public bool TryGetCurrentContextInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId instanceFieldId,
        [MaybeNullWhen(false)] out T value) where T : IEvaluableValue
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        return connectionDataAccess.ReadAccess().TryGetCurrentContextInstanceValue(instanceFieldId, out value);
    }

    /// <summary>
    /// Converted formulas are cached per field in the evaluation context, so a field revisited in
    /// the same walk is converted once; a failed conversion is not cached.
    /// </summary>
    private bool TryGetCachedOrConvertIndirectFormula(InstanceFieldId fieldId, IIndirectFormulaValue indirectFormulaValue,
        EvaluationContext evaluationContext, IRepositoryConnectionDataAccess connectionDataAccess,
        [MaybeNullWhen(false)] out IFormulaValue convertedFormulaValue)
    {
        if (evaluationContext.ConvertedIndirectFormulaValues.TryGetValue(fieldId, out convertedFormulaValue))
            return true;

        // Conversion is done against the product of the field's top instance.
        if (_formulaValueConverter.TryConvertToFormulaWithDirectDependencies(connectionDataAccess,
                fieldId.FamilyId.ProductOfTopInstance(),
                indirectFormulaValue, out convertedFormulaValue))
        {
            evaluationContext.ConvertedIndirectFormulaValues.Add(fieldId, convertedFormulaValue);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds formula parameters in dependency order from already evaluated values and fails at the
    /// first dependency without a value, e.g. one skipped for lacking a property description.
    /// </summary>
    private static bool TryEvaluateParametersByEvaluationContext(ConstantList<InstanceFieldId> dependencies,
        EvaluationContext evaluationContext, [MaybeNullWhen(false)] out ExpressionParameters parameters)
    {
        var builder = new ExpressionParameters.Builder(dependencies.Count);
        foreach (var dependency in dependencies)
        {
            if (!evaluationContext.EvaluatedValues.TryGetValue(dependency, out var value))
            {
                parameters = null;
                return false;
            }

            builder.Add(value.Value, value.RealType, value.RangeValues);
        }

        parameters = builder.MoveToExpressionParameters();
        return true;
    }

    /// <summary>
    /// Computes a delegate or formula field after its dependencies were processed, stores the value
    /// in EvaluatedValues and describes the dependencies used. It returns null on success,
    /// otherwise DependenciesMissing or CalculationError with the type's default value stored.
    /// </summary>
    private PropertyEvaluationState? ValueWithDependenciesEvaluate(IValueWithDependencies valueWithDependencies, InstanceFieldId fieldId,
        EvaluationContext evaluationContext, Type targetType, int depth, Optional<ConstantList<IndirectInstanceFieldId>> indirectDependencies,
        out EvaluationDependencies? evaluationDependencies)
    {
        PropertyEvaluationState? result = default;
        var evaluationDependenciesExpression = string.Empty;
        // Dependencies are rebased onto the level where the value was found, matching the ids
        // TryAddDependencyInstanceFieldIds pushed.
        var dependenciesWithRootContext = GetDependenciesWithAdditionalContext(fieldId, valueWithDependencies, depth);
        object? value = default;
        Optional<RangeValues> rangeValues = Optional<RangeValues>.None;
        switch (valueWithDependencies)
        {
            // A delegate forwards one other field: Single throws unless there is exactly one
            // dependency, and the source's range is carried along.
            case IDelegateValue:
                evaluationDependenciesExpression = "{0}";
                if (evaluationContext.EvaluatedValues.TryGetValue(dependenciesWithRootContext.Single(), out var valueForDelegate))
                {
                    value = valueForDelegate.Value;
                    rangeValues = valueForDelegate.RangeValues;
                }
                else
                {
                    result = PropertyEvaluationState.DependenciesMissing;
                    value = GetFieldDefaultValue(targetType);
                }

                break;
            case IFormulaValue formulaValue:
                evaluationDependenciesExpression = formulaValue.Expression;
                if (!TryEvaluateParametersByEvaluationContext(dependenciesWithRootContext, evaluationContext, out var parameters))
                {
                    result = PropertyEvaluationState.DependenciesMissing;
                    value = GetFieldDefaultValue(targetType);
                }
                else
                {
                    // The evaluation context gets the generated id of the root path element at the
                    // level where the formula was found, and the family the field belongs to.
                    var parameter = new ExpressionEvaluationContext(parameters, fieldId.FamilyId.GetRootPathElement(depth).GeneratedId, fieldId.FamilyId);
                    if (!_expressionEvaluator.TryEvaluate(formulaValue.Expression, parameter, targetType, out value))
                    {
                        value = GetFieldDefaultValue(targetType);
                        result = PropertyEvaluationState.CalculationError;
                    }
                }

                break;
        }

        // A value that is neither delegate nor formula leaves value null and throws here.
        Guard.ThrowIf.Variable.IsNull(value, "result");
        evaluationContext.EvaluatedValues.Add(fieldId, new(value, targetType, rangeValues));
        // For an indirect formula both the original indirect parameters and the resolved direct
        // ids are reported.
        evaluationDependencies = new(evaluationDependenciesExpression,
            indirectDependencies.HasValue ? new(indirectDependencies.Value, dependenciesWithRootContext) : new(dependenciesWithRootContext));
        return result;
    }

    /// <summary>
    /// Applies when the model's root product has at least one family that disallows such cycles;
    /// without a root product the check is skipped.
    /// </summary>
    private static bool NeedToCheckCyclicDependenciesAtComponentLevel(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId)
    {
        if (!connectionDataAccess.TryGetRootObject<IReadOnlyProduct>(fieldId.FamilyId.ModelId, out var instance))
            return false;

        return instance.Families.Any(family => family.FamilyDescription.DisallowCyclicDependenciesAtComponentLevel);
    }

    /// <summary>
    /// Any evaluated field of the same model other than the target counts as a cycle.
    /// </summary>
    private static bool HasCyclicDependenciesAtComponentLevel(in InstanceFieldId targetFieldId, EvaluationContext evaluationContext)
    {
        var modelId = targetFieldId.FamilyId.ModelId;
        foreach (var (fieldId, _) in evaluationContext.EvaluatedValues)
        {
            if (fieldId.FamilyId.ModelId.Equals(modelId) && !fieldId.Equals(targetFieldId))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Pops the top of the stack, so it must be called only while this field is on top.
    /// </summary>
    private void SetFieldDefaultValue(EvaluationContext evaluationContext, InstanceFieldId fieldId, IPropertyDescription description)
    {
        evaluationContext.Stack.Pop();
        var value = GetFieldDefaultValue(description);
        var rangeValues = new RangeValues(description.RangeValidValues, false);
        evaluationContext.EvaluatedValues.Add(fieldId, new(value, description.ValueType, rangeValues));
    }

    /// <summary>
    /// An empty valid-value list becomes None rather than an empty range.
    /// </summary>
    private static Optional<RangeValues> GetRangeValidValues(IPropertyDescription description)
    {
        return description.RangeValidValues.IsEmpty()
            ? Optional<RangeValues>.None
            : new RangeValues(description.RangeValidValues, false);
    }

    /// <summary>
    /// Both overloads take the default from the type definition schema, one by the description's
    /// type definition id and one by CLR type.
    /// </summary>
    private object GetFieldDefaultValue(IPropertyDescription description)
    {
        return _typeDefinitionSchema.GetTypeDefinition(description.ValueTypeDefinitionId).GetDefaultValue()!;
    }

    private object GetFieldDefaultValue(Type type)
    {
        return _typeDefinitionSchema.GetTypeDefinition(type).GetDefaultValue()!;
    }

    /// <summary>
    /// Fails when the field's family object is missing or its description has no property for the
    /// data field.
    /// </summary>
    private static bool TryGetPropertyDescription(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId id,
        [MaybeNullWhen(false)] out IPropertyDescription description)
    {
        if (connectionDataAccess.TryGetObject<IReadOnlyFamily>(id.FamilyId.AsUntyped(), out var family))
            return family.FamilyDescription.TryGetPropertyDescription(id.DataFieldId, out description);

        description = null;
        return false;
    }

    /// <summary>
    /// Marks the field visited before pushing its dependencies, so its next appearance on top of
    /// the stack triggers evaluation; stops at the first dependency that closes a cycle through the
    /// root.
    /// </summary>
    private bool TryAddDependencyInstanceFieldIds(IRepositoryConnectionDataAccess connectionDataAccess, EvaluationContext evaluationContext,
        InstanceFieldId currentFieldId, IValueWithDependencies valueWithDependencies, int depth)
    {
        evaluationContext.Visited.Add(currentFieldId);
        foreach (var dependencyFieldId in GetDependenciesWithAdditionalContext(currentFieldId, valueWithDependencies, depth))
        {
            if (!TryAddInstanceFieldId(connectionDataAccess, evaluationContext, dependencyFieldId))
                return false;
        }

        return true;
    }

    private bool TryAddInstanceFieldId(IRepositoryConnectionDataAccess connectionDataAccess, EvaluationContext evaluationContext,
        InstanceFieldId dependencyFieldId)
    {
        // A dependency equal to the root closes a cycle; the whole stack is cleared so the walk
        // ends at once.
        if (evaluationContext.FieldId.Equals(dependencyFieldId))
        {
            evaluationContext.Stack.Clear();
            return false;
        }

        if (evaluationContext.EvaluatedValues.ContainsKey(dependencyFieldId))
            return true;

        // A dependency without a property description is skipped here; it gets no value, and the
        // formula using it later reports DependenciesMissing.
        if (!TryGetPropertyDescription(connectionDataAccess, dependencyFieldId, out var description))
            return true;

        // A visited dependency is still waiting lower on the stack, so reaching it again is a
        // cycle among inner fields; storing its default now breaks the cycle and makes the later
        // peek pop it without evaluation.
        if (evaluationContext.Visited.Contains(dependencyFieldId))
        {
            var value = GetFieldDefaultValue(description);
            var rangeValues = new RangeValues(description.RangeValidValues, false);
            evaluationContext.EvaluatedValues.Add(dependencyFieldId, new(value, description.ValueType, rangeValues));
        }
        else
            evaluationContext.Stack.Push((dependencyFieldId, description));

        return true;
    }

    /// <summary>
    /// At the field's own level the dependency ids are already correct; otherwise each dependency
    /// family is prefixed with the part of the field's context given by TrimTail(depth), the level
    /// where the formula was stored.
    /// </summary>
    private static ConstantList<InstanceFieldId> GetDependenciesWithAdditionalContext(in InstanceFieldId fieldId,
        IValueWithDependencies valueWithDependencies, int depth)
    {
        if (depth == fieldId.FamilyId.ContextId.RootPathId.Length)
            return valueWithDependencies.Dependencies;

        var instanceContextId = fieldId.FamilyId.ContextId.TrimTail(depth);
        var builder = ConstantList.CreateBuilder<InstanceFieldId>(valueWithDependencies.Dependencies.Count);
        foreach (var dependency in valueWithDependencies.Dependencies)
            builder.Add(new(dependency.FamilyId.AppendToTop(instanceContextId), dependency.DataFieldId));

        return builder.MoveToConstant();
    }

    private static bool IsTransientInstanceValueOpened(IRepositoryConnectionDataAccess dataAccess, IPropertyDescription propertyDescription,
        InstanceFieldId fieldId, out int openedDepth)
    {
        // AlwaysLock closes a transient field outright, at depth 0.
        if (propertyDescription.LockState == LockState.AlwaysLock)
        {
            openedDepth = 0;
            return false;
        }

        var readAccess = dataAccess.ReadAccess();
        var depth = 0;
        var visited = false;
        foreach (var currentFieldId in fieldId.GetRootPath())
        {
            // Once a stored value is seen at a level beyond the outermost, that level and every
            // deeper one must be opened; earlier levels count as opened without checking.
            if (!visited)
                visited = depth > 0 && readAccess.TryGetCurrentContextInstanceValue<IEvaluableValue>(currentFieldId, out _);

            if (visited && !IsInstanceValueOpenedInCurrentContext(dataAccess, propertyDescription, currentFieldId))
            {
                openedDepth = depth;
                return false;
            }

            depth++;
        }

        openedDepth = depth;
        return true;
    }

    /// <summary>
    /// On an empty context the lock state alone can decide: AlwaysUnlockOnEmptyContext opens and
    /// AlwaysLock closes; in every other case the stored opened flag of the field is read.
    /// </summary>
    private static bool IsInstanceValueOpenedInCurrentContext(IRepositoryConnectionDataAccess readAccess, IPropertyDescription propertyDescription,
        in InstanceFieldId instanceFieldId)
    {
        if (instanceFieldId.FamilyId.ContextId.IsEmpty())
        {
            if (propertyDescription.LockState == LockState.AlwaysUnlockOnEmptyContext)
                return true;

            if (propertyDescription.LockState == LockState.AlwaysLock)
                return false;
        }

        return readAccess.ReadAccess().IsInstanceValueOpened(instanceFieldId);
    }
}
