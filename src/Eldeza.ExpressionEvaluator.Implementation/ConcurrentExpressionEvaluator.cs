/*
 * Evaluates NCalc expressions whose {i} placeholders refer to the context's parameter values.
 * Requests are cached by expression text plus DependentTypes built from the context and target
 * type. On a miss, Compile replaces the placeholders with generated property names, generates a
 * state type that carries the custom functions and value converters, and compiles through an
 * ExpressionCompiler closed over that state type and the target type. TryCompile and TryEvaluate
 * turn any exception into false, and accept a blank expression only for a string target.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using NCalc;
using NCalc.Domain;

namespace Eldeza.ExpressionEvaluator.Implementation;

#pragma warning disable CA1812
[Localizable(false)]
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentExpressionEvaluator : IConcurrentExpressionEvaluator
{
    /// <summary>
    /// Names the conversion method both in the NCalc custom conversion table and on the generated
    /// state type, so the two always agree.
    /// </summary>
    private const string ConversionMethodName = "__Convert__";

    private readonly ValueTypeConvertersCollection _convertersCollection;
    private readonly CustomConversionTableWithFixedMethodName _conversionTable;
    private readonly ConstantList<ICustomFunction> _functions;

    private readonly IConcurrentTypeBuilder _typeBuilder;
    private readonly IConcurrentCompiledExpressionsCache _compiledExpressionsCache;
    private readonly IConcurrentPropertyNameProvider _propertyNameProvider;

    public ConcurrentExpressionEvaluator(IConcurrentCustomFunctionsSchema customFunctionsSchema,
        IValueTypeConvertersSchema valueTypeConvertersSchema, IConcurrentTypeBuilder typeBuilder,
        IConcurrentCompiledExpressionsCache compiledExpressionsCache, IConcurrentPropertyNameProvider propertyNameProvider)
    {
        ThrowIf.Argument.IsNull(valueTypeConvertersSchema);
        ThrowIf.Argument.IsNull(customFunctionsSchema);
        ThrowIf.Argument.IsNull(propertyNameProvider);
        ThrowIf.Argument.IsNull(typeBuilder);
        ThrowIf.Argument.IsNull(compiledExpressionsCache);

        _functions = customFunctionsSchema.CustomFunctions;
        _typeBuilder = typeBuilder;
        _compiledExpressionsCache = compiledExpressionsCache;
        _propertyNameProvider = propertyNameProvider;
        // The converters are read once and shared by the collection given to the type builder and
        // by the NCalc conversion table.
        var conversions = valueTypeConvertersSchema.Converters.ToReadOnly();
        _convertersCollection = new ValueTypeConvertersCollection(conversions);
        _conversionTable = new CustomConversionTableWithFixedMethodName(ConversionMethodName, conversions);
    }

    public bool TryCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        ThrowIf.Argument.IsNull(expression);
        ThrowIf.Argument.IsNull(evaluationContext);
        ThrowIf.Argument.IsNull(targetType);

        // A blank expression skips compilation and counts as compilable only when a string is
        // expected.
        if (string.IsNullOrWhiteSpace(expression))
        {
            return targetType == typeof(string);
        }

        try
        {
            GetFromCacheOrCompile(expression, evaluationContext, targetType);
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    public bool TryEvaluate(string expression, ExpressionEvaluationContext evaluationContext, Type targetType,
        [MaybeNullWhen(false)] out object result)
    {
        ThrowIf.Argument.IsNull(expression);
        ThrowIf.Argument.IsNull(evaluationContext);
        ThrowIf.Argument.IsNull(targetType);

        result = null;
        if (string.IsNullOrWhiteSpace(expression))
        {
            // The blank text itself becomes the result, but success is reported only for a string
            // target.
            result = expression;
            return targetType == typeof(string);
        }

        try
        {
            var compiled = GetFromCacheOrCompile(expression, evaluationContext, targetType);
            // Invoke builds new state from this context, so a cached compilation works with the
            // current parameter values.
            result = compiled.Invoke(evaluationContext);
        }
        catch (Exception)
        {
            return false;
        }

        // A NaN or infinite double or float counts as failure, and the result is cleared. For
        // example, a double result of infinity returns false with a null result.
        if (IsValidValue(result))
        {
            return true;
        }

        result = null;
        return false;
    }

    public bool TryGetLogicalExpression(string expression, [MaybeNullWhen(false)] out ILogicalExpression logicalExpression)
    {
        ThrowIf.Argument.IsNull(expression);

        try
        {
            LogicalExpression compiledExpression = NCalc.Expression.Compile(expression, true);
            // Only the root node is inspected: a top-level NCalc function call yields Function
            // with its name, and anything else yields UsualExpression.
            logicalExpression = compiledExpression is NCalc.Domain.Function function ? new Function(function.Identifier.Name) : new UsualExpression();
            return true;
        }
        catch (Exception)
        {
            logicalExpression = null;
            return false;
        }
    }

    private static bool IsValidValue(object value)
    {
        switch (value)
        {
            case double doubleValue:
                return !double.IsNaN(doubleValue) && !double.IsInfinity(doubleValue);
            case float floatValue:
                return !float.IsNaN(floatValue) && !float.IsInfinity(floatValue);
            default:
                return true;
        }
    }

    private ICompiledExpression GetFromCacheOrCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        DependentTypes dependentTypes = new DependentTypes(evaluationContext, targetType);

        // Checking for a finished entry first means ExpressionCompilation is allocated only on a
        // miss or while a compilation is still in progress.
        if (_compiledExpressionsCache.TryGetCompiledExpression(expression, dependentTypes, out var compiledExpression))
        {
            return compiledExpression;
        }

        ExpressionCompilation expressionCompilation = new ExpressionCompilation(this, expression, evaluationContext, targetType);

        // If the bound Compile throws, the cache evicts the entry and the exception reaches the
        // Try methods, which return false.
        return _compiledExpressionsCache.GetOrCompile(expression, dependentTypes, expressionCompilation.Compile);
    }

    private ICompiledExpression Compile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        // The conversion table sends NCalc conversions to the method named ConversionMethodName on
        // the generated state type.
        Expression nCalcExpression = new Expression(ConvertExpression(evaluationContext, expression), EvaluateOptions.AllowBitwiseShiftOperators)
        {
            CustomConversionTable = _conversionTable
        };

        // Besides the type, the builder returns the matching state factory, which is handed to the
        // compiler.
        Type dynamicType = _typeBuilder.GenerateType(evaluationContext, _functions, _convertersCollection, ConversionMethodName, out var createState);

        var compiler = CreateGenericCompiler(dynamicType, targetType);

        // A refusal becomes an exception, so the cache drops the entry and the callers report
        // false.
        if (!compiler.TryCompileExpression(createState, nCalcExpression, out var compiledExpression))
        {
            throw new InvalidOperationException("Cannot compile expression");
        }

        return compiledExpression;
    }

    private static IExpressionCompiler CreateGenericCompiler(Type stateType, Type targetType)
    {
        // The state type exists only at run time, so the generic compiler is closed by reflection;
        // the as-cast yields null if the instance is not an IExpressionCompiler.
        var compiler = Activator.CreateInstance(typeof(ExpressionCompiler<,>).MakeGenericType(stateType, targetType)) as IExpressionCompiler;

        ThrowIf.Variable.IsNull(compiler);

        return compiler;
    }

    private string ConvertExpression(ExpressionEvaluationContext evaluationContext, string expression)
    {
        // Builds one name per parameter value. For example, with names name0 and name1, "{0}+{1}"
        // becomes "name0+name1".
        int count = evaluationContext.ParameterValues.Count;
        object[] names = new object[count];
        for (int i = 0; i < count; i++)
        {
            names[i] = _propertyNameProvider.GetPropertyName(i);
        }

        // string.Format also turns {{ into {, and an index with no matching name throws
        // FormatException. Double quotes become single quotes, which NCalc uses for string
        // literals.
        return string.Format(expression, names).Replace('"', '\'');
    }

    /// <summary>
    /// Captures the compile arguments so the cache receives a parameterless Func bound to this
    /// evaluator's Compile.
    /// </summary>
    private sealed class ExpressionCompilation
    {
        private readonly ConcurrentExpressionEvaluator _evaluator;
        private readonly string _expression;
        private readonly ExpressionEvaluationContext _evaluationContext;
        private readonly Type _targetType;

        public ExpressionCompilation(ConcurrentExpressionEvaluator evaluator, string expression,
            ExpressionEvaluationContext evaluationContext, Type targetType)
        {
            ThrowIf.Argument.IsNull(evaluator);
            ThrowIf.Argument.IsNull(expression);
            ThrowIf.Argument.IsNull(evaluationContext);
            ThrowIf.Argument.IsNull(targetType);

            _evaluator = evaluator;
            _expression = expression;
            _evaluationContext = evaluationContext;
            _targetType = targetType;
        }

        public ICompiledExpression Compile()
        {
            return _evaluator.Compile(_expression, _evaluationContext, _targetType);
        }
    }
}
