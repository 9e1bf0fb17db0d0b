using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 038: the expression evaluator as the container the start builds hands it out; the function
/// and converter schemas (018, not in the build yet) are given by the test's lifetime.
/// </summary>
public sealed class ExpressionEvaluatorTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void The_evaluator_evaluates_a_formula_with_a_custom_function()
    {
        Assert.True(Evaluate("Twice({0}) + 1", out var result));
        Assert.Equal(6.0, result);
    }

    [Fact]
    public void The_evaluator_refuses_a_formula_with_an_unknown_name()
    {
        Assert.False(Evaluate("Thrice({0})", out _));
        Assert.True(Evaluate("Twice({0})", out _));
    }

    private bool Evaluate(string formula, out object? result)
    {
        using var application = new StartedApplication(_dataFolder);
        using var lifetime = application.CreateLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IDllMainLifetimeTag>(new Schemas())));
        var evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(lifetime);
        var parameters = new ExpressionParameters.Builder(1);
        parameters.Add(2.5, typeof(double));
        return evaluator.TryEvaluate(formula, new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null), typeof(double), out result);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class Schemas : IConcurrentCustomFunctionsSchema, IValueTypeConvertersSchema
    {
        public ConstantList<ICustomFunction> CustomFunctions { get; } = ConstantList.Create<ICustomFunction>(new TwiceFunction());

        public IReadOnlyList<IValueTypeConverter> Converters { get; } = Array.Empty<IValueTypeConverter>();
    }
}

/// <summary>
/// A custom function as 018's are: public, so the formula's generated state type may call it.
/// </summary>
public sealed class TwiceFunction : ICustomFunction<double, double>
{
    public string Name => "Twice";

    public string Description => "Twice the value.";

    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => value * 2;
}
