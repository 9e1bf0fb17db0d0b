using System;
using System.IO;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEvaluator.Implementation's evaluator with Eldeza.ExpressionEvaluator.CommonFunctions's functions and value type converters, as the start registers them: a custom function takes
/// the formula's values a converter turns into its parameter types (the linear volume's end point formula calls
/// "Minimum" over a Length and a Distance), and refuses values no converter serves.
/// </summary>
public sealed class CustomFunctionConversionTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_custom_function_takes_values_a_converter_turns_into_its_parameter_types_and_refuses_others()
    {
        using var application = new StartedApplication(_dataFolder);
        var evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime);
        var parameters = new ExpressionParameters.Builder(3);
        parameters.Add(Length.CreateOrThrow(new Meter(3.0)), typeof(Length));
        parameters.Add(Distance.CreateOrThrow(new Meter(2.0)), typeof(Distance));
        parameters.Add("text", typeof(string));
        var context = new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null);

        Assert.True(evaluator.TryEvaluate("Minimum({0}, {1})", context, typeof(Meter), out var minimum));
        Assert.Equal(new Meter(2.0), minimum);
        Assert.False(evaluator.TryEvaluate("Minimum({0}, {2})", context, typeof(Meter), out _));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
