using System;
using System.Collections.Generic;
using Eldeza.Core.Container.RegistrationValidation;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.Implementation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// 038: the rules the evaluator's formulas rest on.
/// </summary>
public sealed class ExpressionEvaluatorTests
{
    private static readonly ConcurrentPropertyNameProvider Names = new();
    private readonly ConcurrentExpressionEvaluator _evaluator = new(new Schemas(), new Schemas(), new ConcurrentTypeBuilder(Names), new ConcurrentCompiledExpressionsCache(), Names);

    [Fact]
    public void A_custom_function_takes_a_primitive_argument_of_another_type()
    {
        Assert.True(_evaluator.TryEvaluate("Half(1) + {0}", Context(3.0), typeof(double), out var result));
        Assert.Equal(3.5, result);
    }

    [Fact]
    public void A_built_in_function_is_evaluated()
    {
        Assert.True(_evaluator.TryEvaluate("if({0} > 1, \"big\", \"small\")", Context(3.0), typeof(string), out var result));
        Assert.Equal("big", result);
    }

    [Fact]
    public void One_formula_compiles_for_each_set_of_parameter_types()
    {
        Assert.True(_evaluator.TryEvaluate("{0} * 2", Context(3), typeof(double), out var fromInt));
        Assert.True(_evaluator.TryEvaluate("{0} * 2", Context(2.5), typeof(double), out var fromDouble));
        Assert.Equal((6.0, 5.0), (fromInt, fromDouble));
    }

    [Fact]
    public void A_result_not_of_the_target_type_is_refused()
    {
        Assert.False(_evaluator.TryCompile("'text'", Context(), typeof(double)));
        Assert.True(_evaluator.TryCompile(" ", Context(), typeof(string)));
        Assert.False(_evaluator.TryCompile(" ", Context(), typeof(double)));
    }

    [Fact]
    public void An_infinite_result_and_a_placeholder_past_the_values_are_refused()
    {
        Assert.False(_evaluator.TryEvaluate("{0} / 0", Context(3.0), typeof(double), out var result));
        Assert.Null(result);
        Assert.False(_evaluator.TryEvaluate("{1}", Context(3.0), typeof(double), out _));
    }

    [Fact]
    public void A_function_call_at_the_root_is_reported_with_its_name()
    {
        Assert.True(_evaluator.TryGetLogicalExpression("Half(1)", out var function));
        Assert.Equal("Half", Assert.IsAssignableFrom<IFunction>(function).Identifier);
        Assert.True(_evaluator.TryGetLogicalExpression("1 + 2", out var usual));
        Assert.IsAssignableFrom<IUsualExpression>(usual);
        Assert.False(_evaluator.TryGetLogicalExpression("1 +", out _));
    }

    [Fact]
    public void Unused_dependencies_are_dropped_and_the_rest_renumbered()
    {
        var expression = new ConcurrentDependencyRemover().CleanupDependencies("{2}+{0}+{2}", ConstantList.Create("a", "b", "c"), out var cleaned);
        Assert.Equal("{0}+{1}+{0}", expression);
        Assert.Equal(new[] { "c", "a" }, cleaned.AsReadOnly());
    }

    [Fact]
    public void A_registered_custom_function_class_that_is_not_public_is_refused()
    {
        new CustomFunctionValidator().Validate(new Map(typeof(HalfFunction)));
        Assert.Throws<InvalidOperationException>(() => new CustomFunctionValidator().Validate(new Map(typeof(HiddenFunction))));
    }

    private static ExpressionEvaluationContext Context(params object[] values)
    {
        var parameters = new ExpressionParameters.Builder(values.Length);
        foreach (var value in values)
        {
            parameters.Add(value, value.GetType());
        }

        return new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null);
    }

    private sealed class Schemas : IConcurrentCustomFunctionsSchema, IValueTypeConvertersSchema
    {
        public ConstantList<ICustomFunction> CustomFunctions { get; } = ConstantList.Create<ICustomFunction>(new HalfFunction());

        public IReadOnlyList<IValueTypeConverter> Converters { get; } = Array.Empty<IValueTypeConverter>();
    }

    [CustomFunction]
    private sealed class HiddenFunction;

    private sealed class Map(Type componentType) : IRegistrationMap, IRegistrationInfo
    {
        public IReadOnlyList<IRegistrationInfo> RegistrationInfos => [this];

        public IReadOnlyDictionary<Type, IReadOnlyList<Type>> DerivedTypesMap => new Dictionary<Type, IReadOnlyList<Type>>();

        public Type ComponentType => componentType;

        public bool IsSingleInstance => false;

        public IReadOnlyList<IDependency> Dependencies => [];

        public bool TryGetRegistrationFor(Type type, out IRegistrationInfo registrationInfo) => throw new NotSupportedException();
    }
}

/// <summary>
/// A public custom function, as the generated state type calls it.
/// </summary>
[CustomFunction]
public sealed class HalfFunction : ICustomFunction<double, double>
{
    public string Name => "Half";

    public string Description => "Half the value.";

    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => value / 2;
}
